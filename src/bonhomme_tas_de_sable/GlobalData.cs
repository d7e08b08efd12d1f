using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Toutes les données sont relayées vers ce script, afin d'être insérées dans les Text du canvas, à chaque tours de chaque joueur.
/// </summary>
public class GlobalData : MonoBehaviour {

	//valeurs texte
	public int budget = 10000;
	public int ressources = 40;
	public int bonheur = 50;
	public double temperature;
	public int nombreTour;

	public Transform listeHab;
	public Transform listeConst;

	public int consoRessourcesHabitant = 20;
	public double pollutionExterieure = 0.1;

	//hab
	public float ouvriersMax;
	public float ouvriers = 1;

	public Text text_Temperature, text_Population, text_ressources, text_Saison, text_Budget;
	private string[] Saisons = {"Printemps", "Eté", "Automne", "Hiver"};

	//valeurs presse
	float tempsPresse = 0;
	public bool presseSuite = false;
	public Image fillButton;

	//valeurs interface
	public Slider fillThermo;

	void Awake () {

		// Starting workers are the habitants under listeHab plus 5, and the cap starts equal.
		ouvriers = listeHab.childCount + 5;
		ouvriersMax = ouvriers;

		text_Temperature.text = (29 + temperature) + " °C";
		text_Population.text = ouvriers + "/" + ouvriersMax;
		// Share of one turn's consumption covered: with one habitant, 40 / (6 × 20) × 100 rounds
		// to 33%.
		text_ressources.text = (Mathf.RoundToInt (ressources / (ouvriersMax * consoRessourcesHabitant) * 100)) + "%";
		text_Saison.text = Saisons[0];
		text_Budget.text = budget + "€";

		fillThermo.value = 29 + (float)temperature;
	}

	void Update () {

		//bouton passage de tour
		if (presseSuite) {
			tempsPresse += Time.deltaTime;
		} else {
			// Release drains twice as fast as holding fills. The check below runs after this
			// drain, so the value must still be at least 1 after one frame of it.
			tempsPresse -= Time.deltaTime * 2;
		}

		//VALIDE
		if (!presseSuite && tempsPresse >= 1) {
			tempsPresse = 0;
			tourSuivant ();
		}

		//le décompte ne descend pas sous zéro
		if (tempsPresse < 0) {
			tempsPresse = 0;
		}

		fillButton.fillAmount = tempsPresse;
		if (tempsPresse >= 1) {
			fillButton.color = Color.green;
		} else {
			fillButton.color = Color.white;
		}
	}

	public void tourSuivant () {
		//récup données constructions
		double[] list = GetComponent<BatimentCreator> ().getValeursConstructions ();

		//assigner aux variables
		ressources -= (int)list [0];
		budget -= (int)list [1];
		temperature += list [2]; //pollution
		// Reset after reading so the deferred construction values count in one turn only.
		GetComponent<BatimentCreator> ().resetValeursConstructions ();

		//maj data (contenu dans le prefab pisladé) batiments parcourus
		foreach (BuildingData bat in listeConst.GetComponentsInChildren<BuildingData> ()) {
			// The decrement happens inside the test. A finished building stays at 0 and yields its
			// gains every turn.
			if ((bat.tempsConstruction -= 1) <= 0) {
				bat.tempsConstruction = 0;
				ressources += bat.gainRessources;
				budget += bat.gainArgent;
				temperature += bat.gainPollution;
				bonheur += bat.gainBonheur;
			} else {
				//le batiment est en cours de construction
				continue;
			}
		}

		//pollution extérieure
		temperature += pollutionExterieure;

		//ressources consommées par habitants
		ressources -= consoRessourcesHabitant * (int)ouvriersMax;

		//°C formule
		fillThermo.value = 29 + (float)temperature;

		//perdu
		if (temperature >= 2) {
			print ("C'est le game over.");
		} else {
			nombreTour++;
			//ouvriers refresh
			ouvriers = ouvriersMax;
			//refresh interface
			text_Temperature.text = (29 + temperature) + " °C";
			text_Population.text = ouvriers + "/" + ouvriersMax;
			text_ressources.text = (Mathf.RoundToInt (ressources / (ouvriersMax * consoRessourcesHabitant) * 100)) + "%";
			// Awake shows index 0, so turn 1 shows "Eté" and the cycle repeats every 4 turns.
			text_Saison.text = Saisons [(nombreTour % 4)];
			text_Budget.text = budget + "€";
		}
	}

	public void updateData (int argent, int res, int ouvr) {
		budget -= argent;
		ressources -= res;
		ouvriers -= ouvr;

		// Guard against dividing by zero with no habitants; the previous text then stays.
		if (listeHab.childCount > 0) {
			text_ressources.text = (Mathf.RoundToInt (ressources / ((float)listeHab.childCount * consoRessourcesHabitant) * 100)) + "%";
		}

		text_Budget.text = budget + "€";
		text_Population.text = ouvriers + "/" + ouvriersMax;
	}
}
