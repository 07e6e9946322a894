/*
 * Keeps a single persistent instance that orbits its transform around the lobby table each frame,
 * turning at up to 20 degrees per second with the right thumbstick's horizontal axis.
 */
using UnityEngine;

/**
 * Singleton - Persistence
 */
public class PlayerManager : MonoBehaviour {

    public static PlayerManager instance;

    //Lobby table
    public Transform table;

    private Vector3 touchPos;


    private void Awake() {

        if (instance == null) {
            instance = this;
        }
        else if (instance != this) {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(this);
    }

    private void Update() {

        touchPos = OVRInput.Get(OVRInput.Axis2D.SecondaryThumbstick);
        transform.RotateAround(table.position, new Vector3(0, -1, 0), touchPos.x * Time.deltaTime * 20);
    }
}
