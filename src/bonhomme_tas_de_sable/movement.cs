using UnityEngine;

public class movement : MonoBehaviour {

  // Use this for initialization
  public float vitesse = 2f;
  void Start() {

  }

  // Update is called once per frame
  void Update() {
    // Velocity is set anew each frame, so zero axes stop the body at once.
    GetComponent<Rigidbody>().velocity = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical")) * vitesse;
  }
}
