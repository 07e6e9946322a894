using UnityEngine;

public class OrbitalData : MonoBehaviour {
  public string id;
  // Start is called before the first frame update
  void Start() {

  }

  // Update is called once per frame
  void Update() {

  }
}
