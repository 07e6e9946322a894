using System.Collections.Generic;
using UnityEngine;

public class AdvancedMerge : MonoBehaviour {
  public List<GameObject> meshObjectList;

  public int noOfRaw;
  public int noOfColumn;
  // Start is called before the first frame update
  void Start() {
    CombineGameObjects();
  }

  // Update is called once per frame
  void Update() {

  }

  /// <summary>
  /// Builds noOfRaw by noOfColumn spheres under this object; cell (i, j) sits at (i, 0, j).
  /// </summary>
  public void CombineGameObjects() {
    for (int i = 0; i < noOfRaw; i++) {
      for (int j = 0; j < noOfColumn; j++) {
        Vector3 _pos = new Vector3(i, 0, j);

        // CreatePrimitive adds the cell's one sphere to the scene.
        GameObject gold = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        gold.transform.position = _pos;
        gold.transform.SetParent(transform);
      }
    }
  }
}
