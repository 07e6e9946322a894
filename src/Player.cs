/*
 * Keeps one player rig alive across scene loads and moves it onto a given transform, refreshing
 * the debug camera when a DebugLogger exists. Each frame it can orbit the rig around a center
 * object with the right thumbstick, once SetPlayerRotation or SetRotateAroudObject has supplied
 * that center. Button Two or the X key asks the platform to confirm quitting.
 */
using UnityEngine;

/// <summary>
/// Player
/// </summary>
public class Player : MonoBehaviour {

    public static Player instance;

    [SerializeField]
    private float rotatioSpeed = 5;
    private Vector2   touchPadPos;

    // by default rotatie off
    [SerializeField]
    private bool isRotateAround   = false;
    private Transform centerObject;

    public Camera centerEyeCamera;


    private void Awake() {

        // The first instance claims the static slot, and a later duplicate destroys its own
        // GameObject.
        if (instance == null) {
            instance = this;
        }
        else if (instance != this) {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Update player transform 
    /// </summary>
    /// <param name="_transform">Player position and rotation</param>
    public void UpdatePosition(Transform _transform) {

        transform.position = _transform.position;
        transform.rotation = _transform.rotation;
        
        if (DebugLogger.instance != null) {
            DebugLogger.instance.UpdateDebugCamera(centerEyeCamera,transform);
        }
    }


    private void Update() {

        if (isRotateAround && centerObject != null) {
            touchPadPos = OVRInput.Get(OVRInput.Axis2D.SecondaryThumbstick);
            // The stick's x value runs from -1 to 1, so with rotatioSpeed 5 and full deflection
            // the rig turns 5 degrees per second about the downward axis.
            transform.RotateAround(centerObject.position, new Vector3(0, -1, 0), touchPadPos.x * Time.deltaTime * rotatioSpeed);
        }

        if (OVRInput.GetDown(OVRInput.Button.Two) || Input.GetKeyDown(KeyCode.X)) {
            OVRManager.PlatformUIConfirmQuit();           
        }
    }

    public void SetRotateAroudObject(Transform _centerObj) {
        centerObject = _centerObj;
    }

    public void SetPlayerRotation(bool value,GameObject obj) {
        isRotateAround = value;
        centerObject   = obj.transform;
    }
}
