using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

/// <summary>
/// Petit script d'intro pour faire apparaître les panels à tour de rôle à l'ouverture du jeu
/// </summary>
public class Intro : MonoBehaviour {

  public GameObject i1, i2, i3, i4; 
  private int temps = 5;

  // Use this for initialization
  void Start() {
    // All coroutines start together, so each delay counts from Start: panels at 5, 10, 20 and 25
    // s, menu at 30 s.
    StartCoroutine(Image1());
    StartCoroutine(Image2());
    StartCoroutine(Image3());
    StartCoroutine(Image4());
    StartCoroutine(Jeu());
  }

  IEnumerator Image1(){
    yield return new WaitForSeconds (temps);
    // Panels are only shown, never hidden, so each stays visible until the scene changes.
    i1.SetActive (true);
  }

  IEnumerator Image2(){
    yield return new WaitForSeconds (temps*2);
    i2.SetActive (true);
  }

  IEnumerator Image3(){
    yield return new WaitForSeconds (temps*3+temps);
    i3.SetActive (true);
  }

  IEnumerator Image4(){
    yield return new WaitForSeconds (temps*4+temps);
    i4.SetActive (true);
  }

  IEnumerator Jeu(){
    yield return new WaitForSeconds (temps*5+temps);
    SceneManager.LoadScene ("menu_principal");
	}
}
