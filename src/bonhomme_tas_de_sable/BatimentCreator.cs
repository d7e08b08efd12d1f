using UnityEngine;

/// <summary>
/// Script lié au panel de construction (bouton droit de la souris) ; sert à faire apparaître le bâtiment choisi dans l'éditeur à
/// l'endroit où l'on clique
/// </summary>
public class BatimentCreator : MonoBehaviour {

	public GameObject construction;
	public Transform dossierBuild;

	/// <summary>
	/// Read by GlobalData.tourSuivant at turn end: [0] is subtracted from ressources, [1] from
	/// budget, and [2] is added to temperature.
	/// </summary>
	private double[] valeursConstructions = new double[3];

  // Use this for initialization
  void Start () {

	}

	// Update is called once per frame
	void Update () {
		if (Input.GetButtonDown("Fire1")) {
			if (construction != null) {
				create (construction);
			}
		}
	}

	public void createBat (GameObject obj) {
		//ne pas recalculer la postion de l'objet pour éviter qu'il tombe sous le sol

			Instantiate (obj, new Vector3 (transform.position.x, obj.transform.position.y, transform.position.z), obj.transform.rotation, dossierBuild);
			construction = null;

	}

	/// <summary>
	/// Only a hit on the collider named "Plane" within 100 units places the building. A miss keeps
	/// the selection for the next click.
	/// </summary>
	public void create (GameObject obj) {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;

		// permet de retourner la position de la colision avec l'objet qui nous intérèsse
		if (Physics.Raycast(ray, out hit, 100.0f) && hit.collider.name == "Plane") {
				Instantiate (obj, new Vector3 (hit.point.x, obj.transform.position.y, hit.point.z), obj.transform.rotation, dossierBuild);

				//opérations sur les ressources
				BuildingData bat = obj.GetComponent<BuildingData> ();
				// Money, resources and workers are paid at once, while pollution waits for the
				// next turn through valeursConstructions.
				GetComponent<GlobalData> ().updateData (bat.coutArgent, bat.coutRessources, bat.nombreOuvriers);

				// Only the cap grows here; available workers catch up when tourSuivant sets
				// ouvriers to ouvriersMax.
				GetComponent<GlobalData> ().ouvriersMax += bat.augmentationHabitants;

				//valeurs constructions
				valeursConstructions[2] += bat.coutPollution;

				construction = null;
		}

	}

	public void selectBatiment (GameObject obj) {
		if (obj.GetComponent<BuildingData> ().nombreOuvriers > GetComponent<GlobalData> ().ouvriers) {
			Debug.LogError ("Manque d'ouvriers !");
			construction = null;
			return;
		}
		if (obj.GetComponent<BuildingData> ().coutArgent > GetComponent<GlobalData> ().budget) {
			Debug.LogError ("Manque d'argent !");
			construction = null;
			return;
		}

		construction = obj;
	}

	public double[] getValeursConstructions () {
		return this.valeursConstructions;
	}

	//méthode à utiliser au prochain tour
	public void resetValeursConstructions () {
		valeursConstructions [0] = 0;
		valeursConstructions [1] = 0;
		valeursConstructions [2] = 0;
	}
}
