using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Orbital objects listed in the order electrons are to be filled; ElectronOrbitManager reads it.
/// </summary>
public class FillingOrder : MonoBehaviour {
  public List<GameObject> order;
  // Start is called before the first frame update
  void Start() {

  }

  // Update is called once per frame
  void Update() {

  }
}
