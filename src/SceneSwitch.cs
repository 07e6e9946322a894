/*
 * Routes scene changes through SequenceMgr. The toggle hides the switch panel if it is showing.
 * Otherwise it jumps straight to the lab sequence when the current sequence is 1, or shows the
 * panel. Changes the robo asks for hide a lab photo first for low numbers, and the Space and N
 * keys request sequences 2 and 12.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene switll between PhysicsLab and MedievalVillage
/// </summary>
public class SceneSwitch : MonoBehaviour {
    public  GameObject sceneSwitchUI;    
    [SerializeField]
    private int physicsLabSceneNo;

    #region UNITY
    void Start () {
		
	}
    #endregion

    #region API
    /// <summary>
    /// Change Scene on On <=> Off
    /// </summary>
    public void SwitchUIOnOffToggle() {
        if (sceneSwitchUI.activeSelf) {
            sceneSwitchUI.SetActive(false);        
        }
        else {

            if (SequenceMgr.instance.curSequenceNo == 1) {
                SequenceMgr.instance.OnSceneSwitch(physicsLabSceneNo);
            }
            else {
                sceneSwitchUI.SetActive(true);
            }

        }

    }

    public void OnRoboChangeScene(int sceneNo) {

        // Sequence numbers up to 3 first hide the photo, but only when a LabManager exists.
        if (sceneNo <= 3 && LabManager.Instance != null) {
            LabManager.Instance.ShowHideOerstedPhoto(false);
        }

        if (SequenceMgr.instance != null) {
            SequenceMgr.instance.OnSceneSwitch(sceneNo);
        }
    }
    #endregion

    #region TEST
    private void Update() {

        if (Input.GetKeyDown(KeyCode.Space)) {
            OnRoboChangeScene(2);
        }

        if (Input.GetKeyDown(KeyCode.N)) {
            OnRoboChangeScene(12);
        }

    }

    #endregion
    public void loadNextScene()
    {
        // Reactivates every direct child of the controller's lab object before advancing by one
        // sequence.
        GameObject physicsLab = FindObjectOfType<GameControllerUI>().physicsLab;
        for (int i=0 ; i < physicsLab.transform.childCount; i++)
        {
            physicsLab.transform.GetChild(i).gameObject.SetActive(true);
        }
        SequenceMgr.instance.OnNextSequence();
    }
}
