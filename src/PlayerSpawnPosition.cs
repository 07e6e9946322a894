using UnityEngine;

public class PlayerSpawnPosition : MonoBehaviour {

    public bool isUpdateOnAwake;

    //if this scene requires player to rotate in Y axis
    public bool isPlayerWantToRotate;

    //denote the point that player should be roatte according to OVRInputMap for touchpad
    public GameObject CentreObj;


    /// <summary>
    /// Runs in Start rather than Awake so the persistent Player has already set its instance.
    /// </summary>
    void Start() {

        if (Player.instance != null && isUpdateOnAwake) {
            UpdatePlayerPosition();
        }
    }


    #region API

    public void UpdatePlayerPosition() {
        Player.instance.UpdatePosition(transform);

        // Orbiting is only ever switched on here, never off, so it stays on in later scenes until
        // another caller changes it.
        if (isPlayerWantToRotate) {
            Player.instance.SetPlayerRotation(isPlayerWantToRotate, CentreObj);
        }
    }

    #endregion


}
