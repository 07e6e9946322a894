using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pulls every attractor's rigidbody toward this transform. It also resizes outSphere according to
/// how many attractors are still rendered.
/// </summary>
public class Nucleus : MonoBehaviour
{
    // The base strength of the nucleus's pull 
    public float basePull = 100f;
    public Transform outSphere;
    public List<Vector3> outSphereSizes;

    public List<GameObject> attractor;

    private int activeCount;
    private int previousCount;

    void FixedUpdate()
    {
        activeCount = 0;
        foreach (GameObject attractorObj in attractor)
        {
            Attract(attractorObj.GetComponent<Rigidbody>());
            if (attractorObj.GetComponent<Renderer>().enabled)
                activeCount++;
        }

        // Rescales only when the visible count changes. outSphereSizes needs 4 entries. Above 40
        // no size is set, so the previous one stays.
        if (previousCount != activeCount)
        {
            if (activeCount < 5)
                outSphere.localScale = outSphereSizes[0];
            else if (activeCount < 10)
                outSphere.localScale = outSphereSizes[1];
            else if (activeCount < 20)
                outSphere.localScale = outSphereSizes[2];
            else if (activeCount <= 40)
                outSphere.localScale = outSphereSizes[3];
        }

        previousCount = activeCount;
    }

    void Attract(Rigidbody rb)
    {
        // Kinematic bodies ignore forces, so they are skipped.
        if (rb.isKinematic) return;

        Vector3 forceDirection = transform.position - rb.position; // Finding the direction towards the center of the nucleus
        float distance = forceDirection.magnitude; // Finding the distance between the body and the nucleus

        // Zero distance is skipped so there is no division by zero and no zero vector to
        // normalize.
        if (distance == 0) return;

        // Inverse-square pull scaled by mass, so acceleration does not depend on mass; e.g.
        // basePull 100, mass 2, distance 4 gives 100 * 2 / 16 = 12.5.
        float forceMagnitude =
            basePull * rb.mass / Mathf.Pow(distance, 2); // Basing the force magnitude on the distance
        Vector3 force =
            forceDirection.normalized * forceMagnitude; // Making the force a unit vector times the magnitude

        rb.AddForce(force);
    }
}
