using UnityEngine;

/// <summary>
/// Shooting's electron: shown while it is loaded, and trailing particles while it flies.
/// </summary>
public class Bullet : MonoBehaviour
{
    public GameObject trailParticles;

    public void OnLoadBullet(bool isLoaded)
    {
        GetComponent<MeshRenderer>().enabled = isLoaded;
    }

    public void OnParticlesEnable()
    {
        trailParticles.SetActive(true);
    }

    public void OnDestinationReached()
    {
        trailParticles.SetActive(false);
    }
}
