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
  /// Builds noOfRaw by noOfColumn spheres under this object; each sits at (i+j, 0, i+j), so cells
  /// with equal i+j share one position.
  /// </summary>
  public void CombineGameObjects() {
    for (int i = 0; i < noOfRaw; i++) {
      for (int j = 0; j < noOfColumn;) {
        Vector3 _pos = new Vector3(i + j, 0, i + j);

        // CreatePrimitive already adds one sphere to the scene, and Instantiate copies it, so each
        // pass leaves two spheres.
        GameObject gold = (GameObject)Instantiate(GameObject.CreatePrimitive(PrimitiveType.Sphere), _pos, Quaternion.identity);
        gold.transform.SetParent(transform);

        j++;
      }
    }
  }
}
