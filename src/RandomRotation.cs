/*
 * Each physics step adds a random turn of 0 to 359 degrees per second on every axis.
 */
using UnityEngine;

public class RandomRotation : MonoBehaviour
{

    // Update is called once per frame
    void FixedUpdate()
    {
        transform.Rotate(Random.Range(0, 360) * Time.deltaTime,
                         Random.Range(0, 360) * Time.deltaTime,
                         Random.Range(0, 360) * Time.deltaTime);
    }
}
