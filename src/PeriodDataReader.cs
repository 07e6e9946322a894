/*
 * Loads the element table from a JSON file in StreamingAssets into PeriodicData at startup, and
 * finds elements by their atomic number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;
using UnityEngine.Networking;

[Serializable]
public class ElementData {
  public string name;
  public string appearance;
  public double atomic_mass;
  public double boil;
  public string category;
  public object color;
  public double density;
  public string discovered_by;
  public int atomic_number;
  public string phase;
  public string summary;
  public string symbol;
  public List<int> shells;
  public List<string> electron_configuration;
}

[Serializable]
public class PeriodicData {
  public List<ElementData> elements;
}

public class PeriodDataReader : MonoBehaviour {

  [SerializeField]
  private string fileName = "ElectronsData.json";

  public PeriodicData loadedData;

  void Start() {
    StartCoroutine(ReadElementData());
  }

  IEnumerator ReadElementData() {
    string filePath = Path.Combine(Application.streamingAssetsPath + "/", fileName);

    string dataAsJson;


    // Paths written as URLs, as on platforms where StreamingAssets sits inside a package, need
    // UnityWebRequest. Plain paths are read directly, and the whole load then finishes inside
    // Start.
    if (filePath.Contains("://") || filePath.Contains(":///")) {
      UnityWebRequest webRequest = UnityWebRequest.Get(filePath);
      yield return webRequest.SendWebRequest();
      dataAsJson = webRequest.downloadHandler.text;
      webRequest.Dispose();
    }
    else {
      dataAsJson = File.ReadAllText(filePath);
    }

    loadedData = JsonUtility.FromJson<PeriodicData>(dataAsJson);
  }

  /// <summary>
  /// Linear search that returns the first match or null; loadedData is unset until the read
  /// finishes, so a call made before then fails.
  /// </summary>
  public ElementData GetElementData(int id) {
    for (int i = 0; i < loadedData.elements.Count; i++) {
      if (loadedData.elements[i].atomic_number == id) {
        return loadedData.elements[i];
      }
    }
    return null;
  }

  // Update is called once per frame
  void Update() {

  }
}
