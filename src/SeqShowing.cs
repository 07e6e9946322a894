/*
 * Shows one image per narration line. audioNames and seqImages are parallel lists: when the
 * current line matches audioNames[i], seqImages[i] is put on seqImageUI's material and automatic
 * advance stops. Half a second after that line finishes, the robot moves on to the next line.
 * Lines that match nothing hide the Oersted photo and let narration continue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SeqShowing : MonoBehaviour
{
    public List<string> audioNames;
    public List<Texture> seqImages;

    public GameObject seqImageUI;
    // Start is called before the first frame update
    public void Start()
    {

    }


    public void OnCheckActivity()
    {
        // Only a line that matches none of the names is played on continuously.
        bool isMatched = false;
        // The loop does not stop at a match, so a duplicated name starts one activity per entry,
        // and the last image set stays.
        for (int i = 0; i < audioNames.Count; i++)
        {
            if (audioNames[i].Equals(NarrationManager.Instance.getCurrentAudioName()))
            {
                isMatched = true;
                StartCoroutine(StartActivity(i));
            }
        }
        if (!isMatched)
        {
            LabManager.Instance.ShowHideOerstedPhoto(false);
            NarrationManager.Instance.robo.SetContinuousePlayable(true);
        }
        
    }


    IEnumerator StartActivity(int id)
    {
        ShowImageBasedOnID(id);
        LabManager.Instance.ShowHideOerstedPhoto(false);
        // Keeps the robot on this line until it has finished playing.
        NarrationManager.Instance.robo.SetContinuousePlayable(false);
       

        //wait for narration playback to finish
        while (!NarrationManager.Instance.robo.isNarrationDialogEnd())
        {
            yield return null;
        }

        // Resumes narration 0.5 seconds after the line ends.
        StartCoroutine(EndActivity());
        
        yield return null;
    }
    
    
 
    IEnumerator EndActivity()
    {
        yield return new WaitForSeconds(.5f);
        NarrationManager.Instance.robo.ContinueNextDialogPlayable();
        yield return null;
    }

    public void ShowHideWallPhoto(bool value)
    {
        // Whatever the name suggests, this only resumes narration after 0.5 seconds.
        StartCoroutine(EndActivity());
    }

    public void ShowImageBasedOnID(int id)
    {
        seqImageUI.SetActive(true);
        // seqImageUI needs a MeshRenderer, and id must be a valid index into seqImages.
        seqImageUI.GetComponent<MeshRenderer>().material.mainTexture = seqImages[id];

    }

    IEnumerator ShowSeq(int id)
    {
        
        yield return new WaitForSeconds(0.5f);
        seqImageUI.GetComponent<MeshRenderer>().material.mainTexture = seqImages[id];
        yield return null;
    }
}
