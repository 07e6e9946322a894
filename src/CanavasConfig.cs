using UnityEngine;
using UnityEngine.UI;

// Assigns the player's eye camera to the canvas and switches the scene's laser pointer on
public class CanavasConfig : MonoBehaviour
{
    private LaserPointer lp = null;
    public LaserPointer.LaserBeamBehavior laserBeamBehavior = LaserPointer.LaserBeamBehavior.On;

    void Start()
    {
        if (GetComponent<Canvas>() != null)
        {
            // Player.instance must exist by Start. A world-space canvas needs this camera for
            // pointer raycasts.
            GetComponent<Canvas>().worldCamera = Player.instance.centerEyeCamera;
        }

        lp = FindObjectOfType<LaserPointer>();
        // Unity's null check also treats destroyed objects as missing.
        if (!lp)
        {
            Debug.LogError(
                "Debug UI requires use of a LaserPointer and will not function without it. Add one to your scene, or assign the UIHelpers prefab to the DebugUIBuilder in the inspector.");
            return;
        }

        lp.laserBeamBehavior = LaserPointer.LaserBeamBehavior.On;
    }
}
