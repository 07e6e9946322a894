/*
 * Animates each correctly filled orbital into the atom. OnSimulateTarget clones the orbital, makes
 * the clone inert and moves it to centerObject with iTween; the completion callback, ScaleToMin,
 * can shrink the earlier clones to the centre's scale. OnEnable destroys all clones, shows
 * fuseAtom at unit scale and resets every ObjectClickable in the scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class OrbitalFilling : MonoBehaviour {
  [SerializeField] Transform centerObject;

  GameObject curObj;
  GameObject parentObj;
  public GameObject prevObj;
  public GameObject scaleObj;


  public GameObject fuseAtom;
  public List<GameObject> instObj;

  private void OnEnable() {
    fuseAtom.SetActive(true);
    fuseAtom.transform.localScale = Vector3.one;
    for (int i = 0; i < instObj.Count; i++) {
      Destroy(instObj[i].gameObject);
    }
    instObj.Clear();

    ObjectClickable[] objectsClickable = FindObjectsOfType<ObjectClickable>();
    foreach (ObjectClickable obj in objectsClickable) {
      obj.ResetOrbitals();
    }
  }

  // Update is called once per frame
  void Update() {
  }

  public void OnSimulateTarget(GameObject _curObj) {
    parentObj = _curObj;

    GameObject clone = Instantiate(_curObj);
    for (int i = 0; i < clone.GetComponent<ObjectClickable>().gazeMat.Count; i++) {
      clone.GetComponent<ObjectClickable>().gazeMat[i].material = PeriodicTableInteraction.instance.degazed;
    }
    // The clone has its click logic and collider turned off, so it cannot be picked again.
    clone.GetComponent<ObjectClickable>().enabled = false;
    clone.transform.SetParent(_curObj.transform.parent);
    clone.transform.localScale = _curObj.transform.localScale;
    clone.transform.position = _curObj.transform.position;
    clone.transform.GetChild(0).gameObject.SetActive(true);
    clone.GetComponent<BoxCollider>().enabled = false;

    // Child 2 exists only on some orbitals, and it is shown only when present.
    if (clone.transform.childCount > 2) {
      clone.transform.GetChild(2).gameObject.SetActive(true);
    }

    instObj.Add(clone);
    MoveToCenter(clone);
  }

  public void MoveToCenter(GameObject _SourceObj) {
    // oncompletetarget sends the callback to this object, so ScaleToMin runs here when the
    // one-second move ends.
    iTween.MoveTo(_SourceObj, iTween.Hash("position", centerObject.position, "time", 1, "easeType", "linear", "oncomplete", "ScaleToMin", "oncompletetarget", gameObject));
    prevObj = curObj;
    curObj = _SourceObj;
    if (prevObj != null) {
      scaleObj = prevObj;
    }
  }

  public void ScaleToMin() {
    Debug.Log("OnCompleted");
    if (parentObj.GetComponent<OrbitalProperties>().scaleToMin && scaleObj != null) {
      // Stops before the last entry, so the clone that has just moved keeps its size and all
      // earlier clones shrink.
      for (int i = 0; i < instObj.Count - 1; i++) {
        iTween.ScaleTo(instObj[i], iTween.Hash("scale", centerObject.localScale, "time", 1, "easeType", "linear", "oncomplete", "OnAnimCompleted", "oncompletetarget", gameObject));
      }
    }
    // Cleared after one pass, so the shrink happens once each time ResetOrbitals sets the flag
    // again.
    parentObj.GetComponent<OrbitalProperties>().scaleToMin = false;
    fuseAtom.SetActive(false);
  }

  public void OnAnimCompleted() {
    Debug.Log("Animation Completed");
  }

}
