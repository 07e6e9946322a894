/*
 * Drives the Faraday info wall. An animator flag slides the wall in and out, and numbered buttons
 * open a shared panel that shows the matching entry's photo and text. faradayInfo and btns are
 * parallel lists that use the same index, and infoRootObject is switched separately by the enter
 * and exit methods.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WallPhoto : MonoBehaviour
{
    [SerializeField] private List<FaradayInfo> faradayInfo;
    public Animator FaradaywallAni;
    [SerializeField] private List<Transform> btns;
    public GameObject displayPanel;
    public RawImage displayImg;
    public Text displayTxt;

    public GameObject infoRootObject;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ShowFaradayWall()
    {
        FaradaywallAni.SetBool("isShow", true);
    }

    public void HideFaradayWall()
    {
        // Hiding the wall also closes any open info panel.
        displayPanel.SetActive(false);
        FaradaywallAni.SetBool("isShow", false);
    }

    public void ShowInfo(int indexNo)
    {
        // Needs a DebugLogger instance; it logs "scene" followed by the index.
        DebugLogger.instance.Log("scene" + indexNo);
        displayImg.texture = faradayInfo[indexNo].photo;
        displayTxt.text = faradayInfo[indexNo].wallData;
        displayPanel.SetActive(true);
        // Moves the panel to the pressed button; ShowInfo(2) shows faradayInfo[2] at btns[2].
        displayPanel.GetComponent<Transform>().position = btns[indexNo].position;
    }

    public void HideInfo()
    {
        displayPanel.SetActive(false);
    }

    public void InfoDisplayEnter()
    {
        infoRootObject.SetActive(true);
    }

    public void InfoDisplayExit()
    {
        infoRootObject.SetActive(false);
    }
}
