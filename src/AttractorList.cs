using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The nucleus's protons or its neutrons. The chosen element's count of them is shown and left free
/// for Nucleus to pull; the rest are hidden and held.
/// </summary>
public class AttractorList : MonoBehaviour
{
    public List<GameObject> attractors;
    public int count;

    public void OnEnableAndSimulateAttractor()
    {
        for (int i = 0; i < attractors.Count; i++)
        {
            bool isUsed = i < count;
            attractors[i].GetComponent<Renderer>().enabled = isUsed;
            attractors[i].GetComponent<Rigidbody>().isKinematic = !isUsed;
        }
    }
}
