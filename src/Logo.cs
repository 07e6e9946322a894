/*
 * Plays the intro logo as a four-state machine. Each playSequence call runs the current state's
 * action and moves to the next state, wrapping back to logoAni. Start runs the first step. Later
 * steps come from outside calls such as AnimationState.playEnd, and from the sparkle coroutine,
 * which calls playSequence itself after 3 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Logo : MonoBehaviour
{
    public enum StateAnim
    {
        logoAni,
        logoTextAni,
        logoSparkle,
        nextScene
    }

    public Animator logoAnimtor;
    public Animator logoTextAnimator;

    public GameObject sparklePrefab;

    public List<Transform> spawnPosList;

    public StateAnim stateAnim;

    public void Start()
    {
        // Resets the controller-help flag so the next ControllerHelp load plays its introductory
        // narration.
        PlayerPrefs.SetInt("ControllerHelp", 0);
        playSequence();

        if (Player.instance != null)
        {
            // Destroys an existing Player object, so none remains while the logo plays.
            Destroy(Player.instance.gameObject);
        }
    }

    public void playSequence()
    {
        // Example: in logoSparkle, sparkles spawn and the state becomes nextScene; 3 seconds later
        // the coroutine calls again, which sets logoAni and advances SequenceMgr after 1 more
        // second.
        switch (stateAnim)
        {
            case StateAnim.logoAni:
                stateAnim = StateAnim.logoTextAni;
                logoAnimtor.SetBool("play", true);
                break;

            case StateAnim.logoTextAni:
                stateAnim = StateAnim.logoSparkle;
                logoTextAnimator.SetBool("play", true);
                break;

            case StateAnim.logoSparkle:
                stateAnim = StateAnim.nextScene;
                StartCoroutine(startSparkleAni());
                break;

            case StateAnim.nextScene:
                stateAnim = StateAnim.logoAni;
                Debug.Log("loadNextScene");
                StartCoroutine(nextSceneLoad());
                break;
        }
    }

    IEnumerator startSparkleAni()
    {
        for (int i = 0; i < spawnPosList.Count; i++)
        {
            // Each sparkle is parented to its own spawn point.
            Instantiate(sparklePrefab, spawnPosList[i].position, spawnPosList[i].rotation, spawnPosList[i].transform);
        }

        yield return new WaitForSeconds(3.0f);

        playSequence();

        yield return null;
    }

    IEnumerator nextSceneLoad()
    {
        yield return new WaitForSeconds(1.0f);
        SequenceMgr.instance.OnNextSequence();
    }
}
