/*
 * When the narration playing now matches audioName, stops continuous playback and jumps the dialog
 * to index 5 for hydrogen (atomic number 1) or to index 6 for any other element.
 */
using System;
using UnityEngine;

public class ChemistryExp : MonoBehaviour {
  public string audioName;    // Givin To Audio

  bool isStart;
  public void Start() {
    isStart = true;
  }

  public void OnCheckActivity() {
    if(audioName.Equals(NarrationManager.Instance.getCurrentAudioName())) {
    
      NarrationManager.Instance.robo.SetContinuousePlayable(false);

      if (PeriodicTableInteraction.instance.atomicNumber == 1) {
        NarrationManager.Instance.SetCurDialogIndex(5);
      } else {
        NarrationManager.Instance.SetCurDialogIndex(6);
      }
    }


    if (isStart) {
      isStart = false;
    }
  }

}
