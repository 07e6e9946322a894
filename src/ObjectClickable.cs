/*
 * Makes one orbital respond to gaze and clicks during orbital filling. Gazing swaps its meshes to
 * the shared gazed or degazed material, and a click checks the orbital against
 * ElectronOrbitManager's current box. A correct pick with electrons left fires the shooter at it;
 * a wrong pick plays the wrong sound and shows hint cards in a fixed order.
 * OnCorrectElectronPlaced shows the electron meshes, updates the arrow and label text, sends a
 * copy to OrbitalFilling and moves the manager to the next box; ResetOrbitals undoes this. The
 * pointer handlers do nothing while isOrbitslFillingDone is true.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ObjectClickable : MonoBehaviour {
  private bool isFilled = true;
  /// <summary>
  /// Electrons placed on this orbital since the last reset; it also decides which hint a wrong pick
  /// shows.
  /// </summary>
  int clickCount;
  public GameObject curObj;


  public GameObject iconConfigText;
  /// <summary>
  /// Label text as found at Start, before any count is appended; ResetOrbitals puts it back.
  /// </summary>
  private string startText;
  private bool isHint1Shown;
  private bool isHint2Shown;
  private bool isHint3Shown;

  public List<GameObject> OneElectron;
  public List<GameObject> TwoElectron;
  public List<MeshRenderer> gazeMat;

  private void OnEnable() {
  }

  // Start is called before the first frame update
  void Start() {
    // Electron meshes start hidden, and only OnCorrectElectronPlaced turns them on.
    OneElectron[] _one = GetComponentsInChildren<OneElectron>();
    for (int i = 0; i < _one.Length; i++) {
      _one[i].GetComponent<MeshRenderer>().enabled = false;
      OneElectron.Add(_one[i].gameObject);
    }

    TwoElectron[] _two = GetComponentsInChildren<TwoElectron>();
    for (int i = 0; i < _two.Length; i++) {
      _two[i].GetComponent<MeshRenderer>().enabled = false;
      TwoElectron.Add(_two[i].gameObject);
    }

    MeshToGaze[] _gazeRenderer = gameObject.GetComponentsInChildren<MeshToGaze>();
    for (int i = 0; i < _gazeRenderer.Length; i++) {
      gazeMat.Add(_gazeRenderer[i].GetComponent<MeshRenderer>());
    }

    startText = iconConfigText.transform.GetChild(1).GetComponent<Text>().text;
  }

  public void OnPointerEnter() {
    Debug.Log("mouseOver");
    if (!PeriodicTableInteraction.instance.isOrbitslFillingDone) {
      for (int i = 0; i < gazeMat.Count; i++) {
        gazeMat[i].material = PeriodicTableInteraction.instance.gazed;
      }
    }
  }

  public void OnPointerExit() {
    if (!PeriodicTableInteraction.instance.isOrbitslFillingDone) {
      for (int i = 0; i < gazeMat.Count; i++) {
        gazeMat[i].material = PeriodicTableInteraction.instance.degazed;
      }
    }
  }

  public void OnPointerClick() {
    if (!PeriodicTableInteraction.instance.isOrbitslFillingDone) {
      curObj = ElectronOrbitManager.instance.curOrbitalObj;
      // The pick is right when the electronfillingPropery value on the manager's current box
      // equals the one on this orbital's own box text, so orbitals are accepted only in filling
      // order.
      if (curObj.GetComponent<electronfillingPropery>().property == GetComponent<OrbitalProperties>().OrbitalsValEles.GetComponent<electronfillingPropery>().property) {
        // A matching orbital whose count is zero gets no electrons for this element, so the click
        // plays the wrong sound and shows the second hint card instead.
        if (GetComponent<OrbitalProperties>().totalelectronCount > 0) {

          PeriodicTableInteraction.instance.shooting.Shooter(transform);
        }
        else {
          PeriodicTableInteraction.instance.PlayAudioWithoutNarration(PeriodicTableInteraction.instance.wrong);
          PeriodicTableInteraction.instance.localizationMgr.PlayAudioWhenHintShown(1);
          if (!isHint2Shown) {
            PeriodicTableInteraction.instance.HintCard[1].SetActive(true);
          }
        }
      }
      else {
        PeriodicTableInteraction.instance.PlayAudioWithoutNarration(PeriodicTableInteraction.instance.wrong);
        // Hint order on wrong picks: first hint unless the orbital is 1s or already holds an
        // electron, second after one placed electron, then a final hint once.
        if (!isHint1Shown && !GetComponent<OrbitalProperties>().shellName.Equals("1s") && clickCount == 0) {
          PeriodicTableInteraction.instance.HintCard[0].SetActive(true);
          PeriodicTableInteraction.instance.HintCard[1].SetActive(false);
          PeriodicTableInteraction.instance.HintCard[2].SetActive(false);
          PeriodicTableInteraction.instance.localizationMgr.PlayAudioWhenHintShown(0);
          isHint1Shown = true;
        }
        else {
          // The isHint flags are cleared only by ResetOrbitals, so each of these hints plays at
          // most once per orbital between resets.
          if (!isHint2Shown && clickCount == 1) {
            PeriodicTableInteraction.instance.HintCard[0].SetActive(false);
            PeriodicTableInteraction.instance.HintCard[1].SetActive(false);
            PeriodicTableInteraction.instance.HintCard[2].SetActive(true);
            PeriodicTableInteraction.instance.localizationMgr.PlayAudioWhenHintShown(2);
            isHint2Shown = true;
          }
          else {
            if (!isHint3Shown) {
              isHint3Shown = true;
              PeriodicTableInteraction.instance.HintCard[0].SetActive(false);
              PeriodicTableInteraction.instance.HintCard[1].SetActive(true);
              PeriodicTableInteraction.instance.HintCard[2].SetActive(false);
              PeriodicTableInteraction.instance.localizationMgr.PlayAudioWhenHintShown(1);
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// Mouse fallbacks that Unity calls for clicks and hovers on this object's collider; they run the
  /// same pointer logic.
  /// </summary>
  public void OnMouseDown() {
    OnPointerClick();
  }

  public void OnMouseOver() {
    OnPointerEnter();
  }

  public void OnMouseExit() {
    OnPointerExit();
  }

  public void OnCorrectElectronPlaced() {

    PeriodicTableInteraction.instance.PlayAudioWithoutNarration(PeriodicTableInteraction.instance.correct);
    for (int i = 0; i < OneElectron.Count; i++) {
      OneElectron[i].GetComponent<MeshRenderer>().enabled = true;
    }

    // clickCount counts the electrons placed here; the paired electron meshes show only after a
    // second placement.
    clickCount++;
    if (clickCount == 2) {
      for (int i = 0; i < TwoElectron.Count; i++) {
        TwoElectron[i].GetComponent<MeshRenderer>().enabled = true;
      }
      isFilled = true;
    }

    // The arrow goes from ↑ to ↑↓, and from anything else to ↑. The label becomes startText
    // followed by 2 or 1, so after a second placement it reads startText plus 2.
    if (iconConfigText.transform.GetChild(0).GetComponent<Text>().text == "↑") {
      iconConfigText.transform.GetChild(0).GetComponent<Text>().text = "↑↓";
      iconConfigText.transform.GetChild(1).GetComponent<Text>().text = startText + 2;
    }
    else {
      iconConfigText.transform.GetChild(0).GetComponent<Text>().text = "↑";
      iconConfigText.transform.GetChild(1).GetComponent<Text>().text = startText + 1;
    }


    // Copies this orbital, with its electron meshes now shown, and flies the copy to the atom
    // centre.
    PeriodicTableInteraction.instance.orbitalFilling.OnSimulateTarget(gameObject);

    PeriodicTableInteraction.instance.ReduceElectronCount();

    ElectronOrbitManager.instance.SetOrder();
    // Once index passes the last box, curOrbitalObj stays on the last box, and later clicks are
    // compared against it.
    if (ElectronOrbitManager.instance.index < ElectronOrbitManager.instance.availableOlrbitals.Count && ElectronOrbitManager.instance.availableOlrbitals[ElectronOrbitManager.instance.index] != null) {
      ElectronOrbitManager.instance.curOrbitalObj = ElectronOrbitManager.instance.availableOlrbitals[ElectronOrbitManager.instance.index];
    }
  }

  /// <summary>
  /// Returns this orbital to its empty state, its hints included.
  /// </summary>
  public void ResetOrbitals() {
    clickCount = 0;
    for (int i = 0; i < TwoElectron.Count; i++) {
      TwoElectron[i].GetComponent<MeshRenderer>().enabled = false;
    }
    for (int i = 0; i < OneElectron.Count; i++) {
      OneElectron[i].GetComponent<MeshRenderer>().enabled = false;
    }

    if (ElectronOrbitManager.instance != null) {
      curObj = ElectronOrbitManager.instance.curOrbitalObj;
    }

    iconConfigText.transform.GetChild(0).GetComponent<Text>().text = "";
    // startText is null if this runs before Start; in that case the label is left as it is.
    if (startText != null) {
      iconConfigText.transform.GetChild(1).GetComponent<Text>().text = startText;
    }

    isHint1Shown = false;
    isHint2Shown = false;
    isHint3Shown = false;

    // Orbitals marked isScale set scaleToMin again, so OrbitalFilling.ScaleToMin shrinks the
    // earlier copies after the next placement.
    if (GetComponent<OrbitalProperties>().isScale) {
      GetComponent<OrbitalProperties>().scaleToMin = true;
    }

    for (int i = 0; i < gazeMat.Count; i++) {
      gazeMat[i].material = PeriodicTableInteraction.instance.degazed;
    }
  }
}
