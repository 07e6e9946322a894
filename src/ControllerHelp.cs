/*
 * Runs a step-by-step controller tutorial driven by narration. Awake picks the narration file.
 * Each OnCheckActivity call compares the current narration clip with audioName[curAudioIndex], and
 * on a match StartActivity highlights one controller slot, stops automatic narration, waits for
 * the line to end, then waits until the step is completed. A step is completed by releasing the
 * matching button or by a 10-second timer; then the highlight is cleared and narration resumes
 * with the next line. Update, ResetTimer and the coroutine share isPressed, timerStart and
 * totalTime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ControllerHelp : MonoBehaviour
{
    /// <summary>
    /// Narration clip names in step order; audioName[curAudioIndex] is the clip that starts the
    /// next step.
    /// </summary>
    public List<string> audioName;

    [SerializeField] List<LineRenderLoad> lineRenderLoad;
    [SerializeField] List<Image> imageList;
    [SerializeField] List<Sprite> toggleUIImg;
    [SerializeField] List<Texture> controllerTextureList;

    [SerializeField] public Transform HandObj;
    [SerializeField] public Transform controllerObj;

    /// <summary>
    /// Set once a step's narration ends; while it is set, Update counts totalTime down from 10
    /// seconds.
    /// </summary>
    private bool timerStart = false;

    /// <summary>
    /// Completion flag polled by StartActivity; ResetTimer sets it on a matching button release or
    /// when the timer runs out.
    /// </summary>
    public bool isPressed;
    public int curAudioIndex;

    private bool isAudioStarted;
    public float totalTime = 10.0f;

    public GameObject Annotations;

    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    void Awake()
    {
        // The key is 0 on a first visit (Logo.Start writes 0), so the introductory narration loads
        // once and later loads use the other file.
        if (PlayerPrefs.GetInt("ControllerHelp") == 0)
        {
            PlayerPrefs.SetInt("ControllerHelp", 1);
            NarrationManager.Instance.setAndLoadNarrationData("ControllerHelpBegin.json");
        }
        else
        {
            NarrationManager.Instance.setAndLoadNarrationData("ControllerHelp.json");
        }
    }


    public void OnCheckActivity()
    {
        // The first call, whatever the clip, shows the annotations and starts the hand model
        // spinning.
        if (!isAudioStarted)
        {
            EnableAnnotations();
        }

        if (audioName[curAudioIndex].Equals(NarrationManager.Instance.getCurrentAudioName()))
        {
            StartCoroutine(StartActivity());
        }
    }


    private void EnableAnnotations()
    {
        isAudioStarted = true;
        Annotations.SetActive(true);
        HandObj.gameObject.SetActive(true);
    }


    void Update()
    {
        if (isAudioStarted)
        {
            HandObj.Rotate(0f, Time.deltaTime * 20f, 0f);
        }

        // Keyboard C and D highlight and clear slot 1 directly, without touching the timer or
        // completing a step.
        if (Input.GetKeyDown(KeyCode.C))
        {
            InputActionDown(1);
        }

        if (Input.GetKeyDown(KeyCode.D))
        {
            InputActionUp(1);
        }

        // Trigger and touchpad share one else-if chain, so in a frame where the trigger changes
        // state the touchpad is not read. Each counts only during its own step: curAudioIndex is 3
        // for the trigger (slot 2) and 2 for the touchpad (slot 1).
        if (OVRInput.GetDown(OVRInput.Button.PrimaryIndexTrigger, OVRInput.Controller.Active))
        {
            if (curAudioIndex - 1 == 2)
                InputActionDown(2);
        }
        else if (OVRInput.GetUp(OVRInput.Button.PrimaryIndexTrigger, OVRInput.Controller.Active))
        {
            if (curAudioIndex - 1 == 2)
            {
                InputActionUp(2);
                ResetTimer();
            }
        }

        else if (OVRInput.GetDown(OVRInput.Button.PrimaryTouchpad, OVRInput.Controller.Active))
        {
            if (curAudioIndex - 1 == 1)
                InputActionDown(1);
        }

        else if (OVRInput.GetUp(OVRInput.Button.PrimaryTouchpad, OVRInput.Controller.Active))
        {
            if (curAudioIndex - 1 == 1)
            {
                InputActionUp(1);
                ResetTimer();
            }
        }

        // Button Two toggles slot 3's highlight at any time but never completes a step.
        if (OVRInput.GetDown(OVRInput.Button.Two, OVRInput.Controller.Active))
        {
            InputActionDown(3);
        }

        if (OVRInput.GetUp(OVRInput.Button.Two, OVRInput.Controller.Active))
        {
            InputActionUp(3);
        }

        // Example: if the expected release never comes, 10 seconds after the narration ends
        // totalTime drops below zero and ResetTimer completes the step anyway.
        if (totalTime > 0f && timerStart)
        {
            totalTime -= Time.deltaTime;
            if (totalTime < 0.0f)
            {
                ResetTimer();
            }
        }
    }

    /// <summary>
    /// Marks the step done and rearms a stopped 10-second timer for the next step.
    /// </summary>
    private void ResetTimer()
    {
        isPressed = true;
        timerStart = false;
        totalTime = 10f;
    }

    private void StartTimer()
    {
        while (totalTime > 0f)
        {
            Debug.Log("FFF");
            totalTime -= 0.006f;
        }

        totalTime = 5.0f;

        isPressed = true;
    }

    IEnumerator StartActivity()
    {
        isPressed = false;

        // Advances first, so slot curAudioIndex - 1 is the step just matched; a match on
        // audioName[2] sets curAudioIndex to 3 and highlights slot 2.
        curAudioIndex++;
        if (curAudioIndex <= audioName.Count)
        {
            InputActionDown(curAudioIndex - 1);
        }

        // Keeps the robot from moving on to the next line by itself while the step runs.
        NarrationManager.Instance.robo.SetContinuousePlayable(false);
        //wait for narration playback to finish
        while (!NarrationManager.Instance.robo.isNarrationDialogEnd())
        {
            yield return null;
        }

        //turn on timer
        timerStart = true;

        //wait for user to complete the task
        while (!isPressed)
        {
            yield return null;
        }

        InputActionUp(curAudioIndex - 1);

        Debug.Log(curAudioIndex + "Count" + audioName.Count);
        // The final step does not resume narration: with 4 names, curAudioIndex 4 gives 3 < 3,
        // which is false.
        if (curAudioIndex - 1 < audioName.Count - 1)
            StartCoroutine(EndActivity());

        yield return null;
    }


    IEnumerator EndActivity()
    {
        yield return new WaitForSeconds(0.5f);
        Debug.Log("Ended");
        NarrationManager.Instance.robo.ContinueNextDialogPlayable();
        yield return null;
    }


    /// <summary>
    /// Highlights one slot with the pressed sprite, the selected line colour and that slot's
    /// controller texture; index must be valid in all of these lists.
    /// </summary>
    void InputActionDown(int index)
    {
        imageList[index].sprite = toggleUIImg[1];
        lineRenderLoad[index].OnSelectColor();
        controllerObj.GetComponent<Renderer>().material.SetTexture("_MainTex", controllerTextureList[index]);
    }

    void InputActionUp(int index)
    {
        imageList[index].sprite = toggleUIImg[0];
        lineRenderLoad[index].OnNormalColor();
        // Texture 4 is the plain controller texture, so controllerTextureList needs at least five
        // entries.
        controllerObj.GetComponent<Renderer>().material.SetTexture("_MainTex", controllerTextureList[4]);
    }
}
