/*
 * Drives a list of numbered sequences, each mapped to a scene build index. A change happens when
 * the selected number differs from the current one, is in range and no transition is running.
 * Full-scene entries replace everything with a single load. Other entries unload the current
 * sequence's scene and add the new one on top. Every change appends to seqLogStr and sends the
 * whole string to DebugLogger.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class SequenceData {

    public int    sequenceNo;
    public string sequenceName;
    public float  sequenceTime;

    public int    sceneBuildNo;
    public int    baseSceneBuildNo;
    public bool   isFullScene;

    public SequenceData() {

        sequenceNo       = 0;
        sequenceName     = "0.0";
        sequenceTime     = 10f;

        sceneBuildNo     = -1;
        baseSceneBuildNo = -1;
        isFullScene      = false;
    }
}

public class SequenceMgr : Singleton<SequenceMgr> {
        
    public int curSequenceNo      = -1;
    public int startScequenceNo   = -1;
    public int selectedSequenceNo = -1;

    public string seqLogStr       = "";

    public List<SequenceData> sequenceList;
    public bool isInTransition;

    // Use this for initialization
    void Start () {
        CreateSequence();
	}
	
	// Update is called once per frame
	void Update () {
        // Because this is polled, other code can change sequences by just setting
        // selectedSequenceNo; numbers below 0 or at or above the list count are ignored.
        if (selectedSequenceNo != curSequenceNo
            && selectedSequenceNo >= 0 
            && selectedSequenceNo < sequenceList.Count
            && isInTransition == false 
         ) {

            Debug.Log("OnChangeScene" + selectedSequenceNo + " vs"+ curSequenceNo);
            OnChangeSequence(selectedSequenceNo);
                    
        }
    }


    #region API

    public void OnNextSequence() {
        //Change SequenceNode
        if (curSequenceNo + 1 < sequenceList.Count) {
            selectedSequenceNo = curSequenceNo +1;
            OnChangeSequence(selectedSequenceNo);
        }
    }

    public void OnPrevSequence() {
        //Change SequenceNode
        if (curSequenceNo - 1 >= 0) {
            selectedSequenceNo = curSequenceNo - 1;
            OnChangeSequence(selectedSequenceNo);
        }
    }

    //On changing Scene with respect to sequenceNo
    public void OnChangeSequence(int sceneNo) {

        // While set, Update and OnSceneSwitch will not start another change.
        isInTransition = true;
        SequenceData currentSequence = GetSequenceData(sceneNo);

        // Full Scene Reload
        if (currentSequence.isFullScene) {
            seqLogStr += "\nEntering Scene : " + sceneNo;
            SceneManager.LoadScene(currentSequence.sceneBuildNo);
            // A full reload makes no exit call for the old sequence, since LoadScene in single
            // mode drops all loaded scenes anyway.
            curSequenceNo = sceneNo;
        }
        else {
            // Exit runs while curSequenceNo still holds the old number, because OnExitSequence
            // checks its range on curSequenceNo.
            OnExitSequence(curSequenceNo);
            curSequenceNo = sceneNo;
            OnEnterSequence(curSequenceNo);
        }


        //Debuglog
        seqLogStr += "\n----------------------";
        DebugLogger.instance.Log(seqLogStr);
        isInTransition = false;
    }

    /// <summary>
    /// * API either load scene /enter scnee base on current scene number
    /// </summary>
    /// <param name="sceneNo"></param>
    public void OnSceneSwitch(int sceneNo) {

        selectedSequenceNo = sceneNo;

        if (selectedSequenceNo != curSequenceNo
        && selectedSequenceNo >= 0
        && selectedSequenceNo < sequenceList.Count
        && isInTransition == false
        ) {

            Debug.Log("OnChangeScene" + selectedSequenceNo + " vs" + curSequenceNo);
            OnChangeSequence(selectedSequenceNo);
            
        }
    }
    #endregion

    void OnEnterSequence(int sceneNo) {

        Debug.Log("Entering Scene : " + sceneNo);
        seqLogStr += "\nEntering Scene : " + sceneNo;
        DebugLogger.instance.Log(seqLogStr);

        if (sceneNo >= 0 && sceneNo < sequenceList.Count) {
            SceneManager.LoadSceneAsync(GetSequenceData(sceneNo).sceneBuildNo, LoadSceneMode.Additive);
        }
    }

    void OnExitSequence(int sceneNo) {

        Debug.Log("Exting Scene : " + sceneNo);
        seqLogStr += "\nExting Scene : " + sceneNo;


        DebugLogger.instance.Log(seqLogStr);

        // Nothing is unloaded while the current number is -1, as at start-up.
        if (curSequenceNo >= 0 && curSequenceNo < sequenceList.Count) {
            SceneManager.UnloadSceneAsync(GetSequenceData(sceneNo).sceneBuildNo);
        }
    }

    void CreateSequence() {
        
        // If both fields are still -1 at start, no sequence is entered.
        if (selectedSequenceNo != startScequenceNo) {
            selectedSequenceNo = startScequenceNo;
            OnChangeSequence(selectedSequenceNo);
        }
    }

    /// <summary>
    /// Matches on each entry's sequenceNo field, not its list position; an unknown number falls
    /// back to the first entry, and an empty list throws on that fallback.
    /// </summary>
    SequenceData GetSequenceData(int sceneNo) {        
        for (int i = 0; i < sequenceList.Count; i++) {
            if (sequenceList[i].sequenceNo == sceneNo) {
                Debug.Log(i + " = " + sceneNo);
                return sequenceList[i];
            }                
        }

        return sequenceList[0];
    }
}
