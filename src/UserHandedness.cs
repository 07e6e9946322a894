/*
 * Keeps one instance that reports the headset's dominant hand through OVRPlugin; a later copy
 * destroys its GameObject and returns before it can overwrite Status.
 */
using UnityEngine;

public class UserHandedness : MonoBehaviour
{
    public static UserHandedness Status { get; set; }

    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    void Awake()
    {
        if (Status != null && Status != this)
        {
            Destroy(this.gameObject);
            return;
        }
        Status = this;
    }

    public bool IsRightie()
    {
        // The checks are independent, so any handedness other than the two tested makes both
        // methods return false.
        if (OVRPlugin.GetDominantHand() == OVRPlugin.Handedness.RightHanded)
            return true;
        return false;
    }

    public bool IsLeftie()
    {
        if (OVRPlugin.GetDominantHand() == OVRPlugin.Handedness.LeftHanded)
            return true;
        return false;
    }
}
