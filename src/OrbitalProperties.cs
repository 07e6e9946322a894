/*
 * Holds one orbital's shell name and electron counts; GetElectronCount sets both counts to the
 * length of the box text, so "↑↓" gives 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrbitalProperties : MonoBehaviour {
  public string shellName;

  public int totalEles;
  public int remainingEles;

  public Text OrbitalsValEles;

  public int totalelectronCount;

  public bool scaleToMin;
  public bool isScale;

  public void Start() {
  }

  public void GetElectronCount() {
    remainingEles = OrbitalsValEles.text.Length;
    totalelectronCount = OrbitalsValEles.text.Length;
  }
}
