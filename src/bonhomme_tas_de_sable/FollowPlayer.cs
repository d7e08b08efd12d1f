using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// La caméra qui suit le joueur
/// </summary>
public class FollowPlayer : MonoBehaviour {
  public Transform player; // cible pour la caméra
  /// <summary>
  /// World-space offset: the camera stays 5 up and 7 back along z whatever the player's rotation.
  /// </summary>
  public Vector3 distance = new Vector3(0, 5, -7); // distance entre camera et joueur

  // Use this for initialization
  void Start() {

  }

  // Update is called once per frame
  void Update() {
    // position de la caméra à chaque frame
    transform.position = player.position + distance;
  }
}
