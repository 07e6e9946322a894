/*
 * Logs start and end hooks; the end hook also advances the first Logo found in the scene by one
 * sequence step.
 */
using UnityEngine;

public class AnimationState : MonoBehaviour
{
    public void startPlay()
    {
        Debug.Log("start play");
    }

    public void playEnd()
    {
        Debug.Log("end play");
        FindObjectOfType<Logo>().playSequence();
    }
}
