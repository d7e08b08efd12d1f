/*
 * Runs the game's scripts as a console program. The static constructor registers a builder for
 * each of the three scenes, and each builder creates the objects and components the scripts
 * expect, keeping the ones it needs later in static fields. Main then reads one command per line,
 * and executer turns each command into input state, reflected calls and 0.1-second frames. The
 * state is printed after every line. The tests call charger and executer directly and read the
 * same static fields.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Fait la part du lecteur Unity : construit les objets de chaque scène comme l'éditeur les a posés,
/// joue les frames et change les commandes tapées en entrées et en clics du joueur
/// </summary>
public static class Lecteur {

	public static string scene;
	/// <summary>
	/// Only the Application.quitting handler below sets this, and nothing resets it, so once a
	/// command quits it stays true for the rest of the process.
	/// </summary>
	public static bool fini;
	public static Intro intro;
	public static Scene_Manager menu;
	public static GlobalData data;
	public static BatimentCreator createur;
	public static Toggle_Panel_Construction panels;
	public static buttonEndTurn bouton;
	public static Transform joueur, camera;
	public static GameObject[] prefabs;

	static Lecteur () {
		SceneManager.scenes ["intro"] = () => {
			scene = "intro";
			intro = new GameObject ("Intro").AddComponent<Intro> ();
			intro.i1 = image ("i1"); intro.i2 = image ("i2"); intro.i3 = image ("i3"); intro.i4 = image ("i4");
		};
		SceneManager.scenes ["menu_principal"] = () => {
			scene = "menu_principal";
			menu = new GameObject ("Scene_Manager").AddComponent<Scene_Manager> ();
		};
		SceneManager.scenes ["jeu"] = jeu;
		Application.quitting += () => fini = true;
	}

	/// <summary>
	/// Every public field whose name starts with "Panel" is treated as a panel GameObject: jeu
	/// fills each with a new object named after the field, and afficher lists the active ones by
	/// that name.
	/// </summary>
	static IEnumerable<FieldInfo> champsPanels => typeof (Toggle_Panel_Construction).GetFields ().Where (f => f.Name.StartsWith ("Panel"));

	static GameObject image (string nom) {
		var i = new GameObject (nom);
		i.SetActive (false);
		return i;
	}

	/// <summary>
	/// GlobalData and BatimentCreator share one object and one listeConst transform, so the
	/// buildings the creator parents there are what data holds and afficher counts. The stub's
	/// LoadScene calls Awake only after this builder returns, so every reference below is in place
	/// before any script runs.
	/// </summary>
	static void jeu () {
		scene = "jeu";
		var g = new GameObject ("GlobalData");
		data = g.AddComponent<GlobalData> ();
		createur = g.AddComponent<BatimentCreator> ();
		data.listeHab = new GameObject ("listeHab").transform;
		for (int i = 0; i < 3; i++) {
			new GameObject ("habitant").transform.parent = data.listeHab;
		}
		data.listeConst = createur.dossierBuild = new GameObject ("listeConst").transform;
		data.text_Temperature = new GameObject ("text_Temperature").AddComponent<Text> ();
		data.text_Population = new GameObject ("text_Population").AddComponent<Text> ();
		data.text_ressources = new GameObject ("text_ressources").AddComponent<Text> ();
		data.text_Saison = new GameObject ("text_Saison").AddComponent<Text> ();
		data.text_Budget = new GameObject ("text_Budget").AddComponent<Text> ();
		data.fillThermo = new GameObject ("Thermometre").AddComponent<Slider> ();
		bouton = new GameObject ("buttonEndTurn").AddComponent<buttonEndTurn> ();
		bouton.p = data;
		data.fillButton = bouton.gameObject.AddComponent<Image> ();
		panels = new GameObject ("Toggle_Panel_Construction").AddComponent<Toggle_Panel_Construction> ();
		foreach (var f in champsPanels) {
			f.SetValue (panels, new GameObject (f.Name));
		}
		menu = new GameObject ("Menu_Pause").AddComponent<Scene_Manager> ();
		new GameObject ("Plane").AddComponent<Collider> ();
		joueur = new GameObject ("Joueur").transform;
		joueur.position = new Vector3 (0, 1, 0);
		joueur.gameObject.AddComponent<Rigidbody> ();
		joueur.gameObject.AddComponent<movement> ();
		camera = new GameObject ("Main Camera").transform;
		camera.gameObject.AddComponent<Camera> ();
		var suivi = camera.gameObject.AddComponent<FollowPlayer> ();
		suivi.player = joueur;
		camera.position = joueur.position + suivi.distance;
		// Indexes 0 to 2 are the numbers that choisir and poser take; Chateau's cost of 20000 is
		// twice the 10000 starting budget the HUD test shows.
		prefabs = new [] { new GameObject ("Batiment"), new GameObject ("Maison"), new GameObject ("Chateau") };
		foreach (var p in prefabs) {
			p.AddComponent<BuildingData> ();
		}
		prefabs [1].GetComponent<BuildingData> ().augmentationHabitants = 4;
		prefabs [2].GetComponent<BuildingData> ().coutArgent = 20000;
	}

	public static void charger (string nom) {
		SceneManager.LoadScene (nom);
	}

	/// <summary>
	/// Time passes only in whole 0.1-second frames: 4.9 gives 49 frames, 0.04 gives none, and 0.25
	/// gives 2 because Math.Round rounds halves to even.
	/// </summary>
	static void attendre (float secondes) {
		for (int i = (int)Math.Round (secondes * 10); i > 0; i--) {
			MonoBehaviour.frame (0.1f);
		}
	}

	public static void executer (string ligne) {
		// Repeated spaces are dropped, and an empty line makes FirstOrDefault null, so it falls to
		// the unknown-command branch. Numbers use the invariant culture, so "4.9" reads the same
		// in every locale.
		string[] mots = ligne.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		float nombre (int i) => float.Parse (mots [i], CultureInfo.InvariantCulture);
		switch (mots.FirstOrDefault ()) {
			case "attendre": attendre (nombre (1)); break;
			case "scene": menu.changeSceneOnClick (mots [1]); break;
			case "quitter": menu.exitGame (); break;
			// Exit maps to TogglingPanelExit, and any other word, such as Ali, maps to
			// TogglingPanelConstruction plus that word. An unknown word leaves GetMethod null, and
			// the call then throws, which Main reports.
			case "panel": typeof (Toggle_Panel_Construction).GetMethod (mots [1] == "Exit" ? "TogglingPanelExit" : "TogglingPanelConstruction" + mots [1]).Invoke (panels, new object[] { true }); break;
			case "choisir": createur.selectBatiment (prefabs [(int)nombre (1)]); break;
			case "poser": createur.createBat (prefabs [(int)nombre (1)]); break;
			case "clic":
				Input.mousePosition = new Vector3 (nombre (1), nombre (2), 0);
				// The press lasts exactly one frame, because the stub's frame clears buttonsDown
				// at its end.
				Input.buttonsDown.Add ("Fire1");
				MonoBehaviour.frame (0.1f);
				break;
			case "appuyer":
				bouton.isPointerDown = true;
				attendre (nombre (1));
				bouton.isPointerDown = false;
				// After the release, at least one more frame always runs, and frames continue
				// until the fill has drained to 0.
				do {
					MonoBehaviour.frame (0.1f);
				} while (data.fillButton.fillAmount > 0);
				break;
			case "bouger":
				Input.axes ["Horizontal"] = nombre (1);
				Input.axes ["Vertical"] = nombre (2);
				attendre (nombre (3));
				Input.axes.Clear ();
				break;
			default: Console.WriteLine ("Commande inconnue : " + ligne); break;
		}
	}

	static void afficher () {
		Console.WriteLine ("[" + scene + "]");
		if (scene == "jeu") {
			Console.WriteLine (string.Join (" | ", data.text_Temperature.text, data.text_Population.text, data.text_ressources.text, data.text_Saison.text, data.text_Budget.text)
				+ FormattableString.Invariant ($" | thermomètre {data.fillThermo.value} | fin de tour {data.fillButton.fillAmount} {data.fillButton.color} | bâtiments {data.listeConst.childCount}")
				+ " | panels " + string.Join (",", champsPanels.Select (p => (GameObject)p.GetValue (panels)).Where (p => p.activeSelf).Select (p => p.name))
				+ " | joueur " + joueur.position + " | caméra " + camera.position);
		}
	}

	public static void Main (string[] args) {
		charger (args.Length > 0 ? args [0] : "intro");
		afficher ();
		string ligne;
		while (!fini && (ligne = Console.ReadLine ()) != null) {
			try {
				executer (ligne);
			} catch (Exception e) {
				// Methods called through reflection wrap what they throw in
				// TargetInvocationException, so the inner message is the useful one. The loop then
				// goes on, and the state is printed anyway.
				Console.WriteLine ("Impossible ici : " + ligne + " (" + (e.InnerException ?? e).Message + ")");
			}
			afficher ();
		}
	}
}
