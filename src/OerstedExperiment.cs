/*
 * Runs the Oersted step of the lab narration. When OnCheckActivity finds that the current line is
 * audioName, it hides the Oersted photo, pauses the robot, stops automatic advance, shows
 * particles for 2 seconds, hides wall2 and brings in the animated wall. Any other line hides the
 * photo and lets narration continue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OerstedExperiment : MonoBehaviour
{
    public string audioName;
    public GameObject wall;
    public GameObject wall2;
    public GameObject particles;
    private Animator wallAnimator;

    void Start()
    {
    }

    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    void Awake()
    {
        // Cached in Awake; GetComponent also works while the wall is inactive, before the activity
        // shows it.
        wallAnimator = wall.GetComponent<Animator>();
    }

    public void OnCheckActivity()
    {
        // Throws if NarrationManager has no lines loaded yet.
        if (audioName.Equals(NarrationManager.Instance.getCurrentAudioName()))
        {
            StartCoroutine(StartActivity());
            NarrationManager.Instance.robo.SetContinuousePlayable(false);
        }
        else
        {
            LabManager.Instance.ShowHideOerstedPhoto(false);
            NarrationManager.Instance.robo.SetContinuousePlayable(true);
        }
    }

    IEnumerator StartActivity()
    {
        LabManager.Instance.ShowHideOerstedPhoto(false);
        // Pauses the robot's playback; this class never sets it back.
        NarrationManager.Instance.robo.isPaused = true;
        NarrationManager.Instance.robo.SetContinuousePlayable(false);

        StartCoroutine(showParticles());
        wall.SetActive(true);
        wallAnimator.SetBool("isShow", true);

        //wait for narration playback to finish
        while (!NarrationManager.Instance.robo.isNarrationDialogEnd())
        {
            yield return null;
        }

        NarrationManager.Instance.robo.SetContinuousePlayable(false);
        yield return null;
    }

    public void ShowHideWallPhoto(bool value)
    {
    }

    IEnumerator EndActivity()
    {
        yield return new WaitForSeconds(.5f);
        NarrationManager.Instance.robo.ContinueNextDialogPlayable();
        yield return null;
    }


    IEnumerator showParticles()
    {
        wall2.SetActive(false);
        particles.SetActive(true);
        // Particles show for 2 seconds, and wall2 stays hidden afterwards.
        yield return new WaitForSeconds(2.0f);
        particles.SetActive(false);
    }
}
