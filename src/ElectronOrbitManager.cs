/*
 * Turns an element's electron configuration into arrow text in the s, p and d orbital boxes, then
 * lists, in filling order, the boxes that got electrons and tracks which one comes next.
 * ElectronOrbitManager.instance is one shared instance. MaxElectronsInEachShell clears and refills
 * the boxes and ends in FillingOrderMgr, which gathers the filled boxes from the FillingOrder list
 * on the same object. SetOrder advances index so that callers can move curOrbitalObj to the next
 * box.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ElectronOrbitManager : MonoBehaviour {

  public static ElectronOrbitManager instance;

  /// <summary>
  /// UI boxes for each subshell type; the p boxes are read in groups of three per subshell and the
  /// d boxes in groups of five.
  /// </summary>
  public List<Text> sOrbitals;
  public List<Text> pOrbitals;
  public List<Text> dOrbitals;
  public List<Text> fOrbitals;

  /// <summary>
  /// Electron counts cut from the configuration, one string for each subshell of that letter, in
  /// configuration order; entry i selects box group i.
  /// </summary>
  public List<string> sOrbitalsVal;
  public List<string> pOrbitalsVal;
  public List<string> dOrbitalsVal;
  public List<string> fOrbitalsVal;


  public Text elememtName;
  public Text eleConfig;

  /// <summary>
  /// Position in availableOlrbitals of the box to fill next; MaxElectronsInEachShell resets it to 0
  /// and SetOrder raises it.
  /// </summary>
  public int index;
  public FillingOrder fillingOrder;
  public List<GameObject> availableOlrbitals;

  public GameObject curOrbitalObj;


  public List<GameObject> orbitalsObj;

  private void Awake() {
    // A second manager destroys its own GameObject, so instance keeps pointing at the first one.
    if (instance != null && instance != this) {
      Destroy(this.gameObject);
      return;
    }
    else
      instance = this;
  }

  // Start is called before the first frame update
  void Start() {
    // FindObjectsOfType returns only active objects, so orbitals that are inactive at Start stay
    // out of orbitalsObj.
    OrbitalProperties[] objects = FindObjectsOfType<OrbitalProperties>();
    for (int i = 0; i < objects.Length; i++) {
      orbitalsObj.Add(objects[i].gameObject);
    }

    // fillingOrder is set only here, so MaxElectronsInEachShell, which ends in FillingOrderMgr,
    // needs this Start to have run first.
    fillingOrder = GetComponent<FillingOrder>();

  }

  // Update is called once per frame
  public void Update() {

  }

  /// <summary>
  /// Each configuration entry is read by character: [1] is the subshell letter and the rest the
  /// count, so "2p6" gives p and 6, and "3d10" gives d and 10.
  /// </summary>
  public void MaxElectronsInEachShell(ElementData _curElementData) {
    index = 0;

    eleConfig.text = string.Join(" ", _curElementData.electron_configuration.ToArray());

    //Reset;
    sOrbitalsVal.Clear();
    pOrbitalsVal.Clear();
    dOrbitalsVal.Clear();

    // Empties every box so arrows from the previously shown element do not carry over.
    for (int i = 0; i < sOrbitals.Count; i++) {
      sOrbitals[i].text = "";
    }

    for (int i = 0; i < pOrbitals.Count; i++) {
      pOrbitals[i].text = "";
    }

    for (int i = 0; i < dOrbitals.Count; i++) {
      dOrbitals[i].text = "";
    }

    for (int i = 0; i < fOrbitals.Count; i++) {
      fOrbitals[i].text = "";
    }


    for (int i = 0; i < _curElementData.electron_configuration.Count; i++) {

      if (_curElementData.electron_configuration[i][1].ToString() == "s") {
        sOrbitalsVal.Add(_curElementData.electron_configuration[i].Substring(2));
      }

      if (_curElementData.electron_configuration[i][1].ToString() == "p") {
        pOrbitalsVal.Add(_curElementData.electron_configuration[i].Substring(2));
      }

      if (_curElementData.electron_configuration[i][1].ToString() == "d") {
        dOrbitalsVal.Add(_curElementData.electron_configuration[i].Substring(2));
      }

      if (_curElementData.electron_configuration[i][1].ToString() == "f") {
        fOrbitalsVal.Add(_curElementData.electron_configuration[i].Substring(2));
      }

    }


    // Each s subshell has the single box i, and the wrap sends every electron back to it; "2s2" as
    // the second s entry sets box 1 to ↑ and then to ↑↓.
    for (int i = 0; i < sOrbitalsVal.Count; i++) {

      int _index = i;
      for (int j = 0; j < int.Parse(sOrbitalsVal[i]); j++) {
        if (sOrbitals[_index].text == "↑") {
          sOrbitals[_index].text = "↑↓";
        }
        else {
          sOrbitals[_index].text = "↑";
        }
        _index++;
        if (_index >= 1) {
          _index = i;
        }
      }
    }


    // P subshell i owns boxes 3i to 3i+2 and places electrons round them one at a time; "2p4" as
    // the first p entry gives ↑, ↑, ↑ in boxes 0 to 2, then makes box 0 ↑↓.
    for (int i = 0; i < pOrbitalsVal.Count; i++) {
      int _index = i * 3;
      for (int j = 0; j < int.Parse(pOrbitalsVal[i]); j++) {
        if (pOrbitals[_index].text == "↑") {
          pOrbitals[_index].text = "↑↓";
        }
        else {
          pOrbitals[_index].text = "↑";
        }
        _index++;
        if (_index >= ((i + 1) * 3)) {
          _index = i * 3;
        }
      }
    }


    // Each d subshell owns five boxes from i*5, like the p subshells' three.
    for (int i = 0; i < dOrbitalsVal.Count; i++) {
      int _index = i * 5;
      for (int j = 0; j < int.Parse(dOrbitalsVal[i]); j++) {
        if (dOrbitals[_index].text == "↑") {
          dOrbitals[_index].text = "↑↓";
        }
        else {
          dOrbitals[_index].text = "↑";
        }
        _index++;
        if (_index >= ((i + 1) * 5)) {
          _index = i * 5;
        }
      }
    }
    FillingOrderMgr();
  }

  public void FillingOrderMgr() {
    // Keeps, in fillingOrder.order sequence, only the boxes whose text is non-empty, which are the
    // ones given electrons above. If no box is filled, reading availableOlrbitals[index] throws
    // ArgumentOutOfRangeException.
    availableOlrbitals.Clear();

    for (int i = 0; i < fillingOrder.order.Count; i++) {
      if (fillingOrder.order[i].GetComponent<Text>().text.Length > 0) {
        availableOlrbitals.Add(fillingOrder.order[i]);
      }
    }

    curOrbitalObj = availableOlrbitals[index];

  }

  /// <summary>
  /// Called after each correctly placed electron; this method changes only index, and the caller
  /// moves curOrbitalObj.
  /// </summary>
  public void SetOrder() {
    index++;
  }

  public int GetOrder() {
    return index;
  }

  private void ArrangeElectronsInShell(List<Text> s, List<Text> p, List<Text> d) {
    Debug.Log(s.Count);
    for (int i = 0; i < s.Count; i++) {
      for (int j = 0; j < orbitalsObj.Count; j++) {
        Debug.Log(orbitalsObj[j].GetComponent<OrbitalProperties>().shellName);
        if (orbitalsObj[j].GetComponent<OrbitalProperties>().shellName.Equals("s")) {
          Debug.Log(s[i].text.Length);
          orbitalsObj[j].GetComponent<OrbitalProperties>().totalEles = s[i].text.Length;
        }
      }
    }

    for (int i = 0; i < p.Count; i++) {
      for (int j = 0; j < orbitalsObj.Count; j++) {
        if (orbitalsObj[j].GetComponent<OrbitalProperties>().shellName == "p" + i + 1) {
          orbitalsObj[j].GetComponent<OrbitalProperties>().totalEles = p[i].text.Length;
        }
      }
    }

    for (int i = 0; i < d.Count; i++) {
      for (int j = 0; j < orbitalsObj.Count; j++) {
        if (orbitalsObj[j].GetComponent<OrbitalProperties>().shellName == "d" + i + 1) {
          orbitalsObj[j].GetComponent<OrbitalProperties>().totalEles = d[i].text.Length;
        }
      }
    }
  }
}
