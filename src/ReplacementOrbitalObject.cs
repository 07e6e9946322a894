using UnityEngine;

/// <summary>
/// Marks an orbital's replacement child, hidden when GameControllerUI goes back to exploring.
/// </summary>
public class ReplacementOrbitalObject : MonoBehaviour {
}
