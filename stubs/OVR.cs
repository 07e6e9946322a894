// Stand-in for the headset SDK (OVRInput, OVRManager, OVRPlugin, OVRInputModule, LaserPointer): the
// controller's buttons and thumbstick as the host sets them, the dominant hand and the quit dialog.
using System.Collections.Generic;
using UnityEngine;

public static class OVRInput {
    public enum Button { PrimaryIndexTrigger, PrimaryTouchpad, Two }
    public enum Axis2D { SecondaryThumbstick }
    public enum Controller { Active }

    private static HashSet<Button> pressed = new HashSet<Button>(), down = new HashSet<Button>(), up = new HashSet<Button>();
    private static readonly Dictionary<Axis2D, Vector2> axes = new Dictionary<Axis2D, Vector2>();

    public static bool GetDown(Button button, Controller controller = Controller.Active) => down.Contains(button);
    public static bool GetUp(Button button, Controller controller = Controller.Active) => up.Contains(button);
    public static Vector2 Get(Axis2D axis, Controller controller = Controller.Active) => axes.TryGetValue(axis, out Vector2 v) ? v : Vector2.zero;

    /// <summary>
    /// Host side: the button is held and down during the next frame, and up in the frame after.
    /// </summary>
    public static void Press(Button button) => pressed.Add(button);

    /// <summary>
    /// Host side: the stick stays where it is set.
    /// </summary>
    public static void SetAxis(Axis2D axis, Vector2 value) => axes[axis] = value;

    internal static void NextFrame() {
        up = down;
        down = pressed;
        pressed = new HashSet<Button>();
    }

    internal static void Reset() {
        pressed.Clear();
        down.Clear();
        up.Clear();
        axes.Clear();
    }
}

/// <summary>
/// The headset's own quit dialog is not rebuilt; its requests are counted.
/// </summary>
public class OVRManager : MonoBehaviour {
    public static int quitRequests;

    public static void PlatformUIConfirmQuit() => quitRequests++;
}

public static class OVRPlugin {
    public enum Handedness { Unsupported, LeftHanded, RightHanded }

    private static Handedness dominantHand;

    public static Handedness GetDominantHand() => dominantHand;

    /// <summary>
    /// Host side: the hand chosen in the headset's settings.
    /// </summary>
    public static void SetDominantHand(Handedness hand) => dominantHand = hand;
}

public class OVRInputModule : MonoBehaviour {
    public Transform rayTransform;
}

public class LaserPointer : MonoBehaviour {
    public enum LaserBeamBehavior { On, Off, OnWhenHitTarget }

    public LaserBeamBehavior laserBeamBehavior;
}
