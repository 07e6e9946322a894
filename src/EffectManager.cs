using UnityEngine;

/// <summary>
/// Scene singleton. A duplicate destroys its own GameObject and leaves the first instance in place.
/// </summary>
public class EffectManager : MonoBehaviour
{
    private static EffectManager _instance;

    public static EffectManager Instance { get { return _instance; } }

    public GameObject[] effects;

    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(this.gameObject);
        }
        else _instance = this;
    }

    public void ShowEffect(Transform spawnPos, int index)
    {
        // index must be within effects. The copy is parented to spawnPos, so it moves with that
        // object and is destroyed with it.
        Instantiate(effects[index], spawnPos.position, spawnPos.rotation, spawnPos);
    }
}
