using UnityEngine;

/// <summary>
/// Marks the physics lab's root; its children are hidden while the periodic table is open.
/// </summary>
public class PhysicsLab : MonoBehaviour {
}
