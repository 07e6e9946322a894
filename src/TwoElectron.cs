using UnityEngine;

/// <summary>
/// Marks an orbital's second electron mesh, which ObjectClickable shows once the orbital is full.
/// </summary>
public class TwoElectron : MonoBehaviour {
}
