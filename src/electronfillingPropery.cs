using UnityEngine;

public class electronfillingPropery : MonoBehaviour {
  /// <summary>
  /// Matched by string against the current orbital's value in ObjectClickable.OnPointerClick.
  /// </summary>
  public string property;
  // Start is called before the first frame update
  void Start() {

  }

  // Update is called once per frame
  void Update() {

  }
}
