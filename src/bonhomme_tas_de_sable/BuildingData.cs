using UnityEngine;

/// <summary>
/// On stock les données du pisladé les bâtiments (construction et symbole du bâtiment), puis enchaîne 
/// les argortissements possibles
/// </summary>
public class BuildingData : MonoBehaviour {
	public int augmentationHabitants;
	public Sprite spriteConstrution;
	public Sprite spriteBatiment;

	/// <summary>
	/// Costs are charged once at placement, and coutPollution reaches temperature at the next turn
	/// end.
	/// </summary>
	public int coutRessources = 10;
	public int coutArgent = 10;
	public double coutPollution = 0.05;
	public int coutFatigue = 5;
	public int nombreOuvriers = 3;
	/// <summary>
	/// Turns before gains apply; 1 means gains from the first turn end.
	/// </summary>
	public int tempsConstruction = 1;
	public int gainRessources = 5;
	public int gainArgent = 5;
	public double gainPollution = -0.01;
	public int gainBonheur = 2;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
