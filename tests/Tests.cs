/*
 * Drives the game through the same charger and executer calls as the console player and asserts on
 * Lecteur's static fields and on the GlobalData returned by jeu. Every time in a command is run as
 * 0.1-second frames.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Chaque test charge à neuf une scène du lecteur et la joue par ses commandes ; l'état du moteur est statique,
/// les tests restent donc dans une seule classe, qui les passe l'un après l'autre
/// </summary>
public class Tests {

	static GlobalData jeu () {
		Lecteur.charger ("jeu");
		return Lecteur.data;
	}

	[Fact]
	public void introMontreSesImagesPuisLeMenu () {
		Lecteur.charger ("intro");
		// 5 s is 50 frames; at 29.9 s the intro still shows, and the 300th frame switches to the
		// menu.
		Lecteur.executer ("attendre 5");
		Assert.True (Lecteur.intro.i1.activeSelf);
		Assert.False (Lecteur.intro.i2.activeSelf);
		Lecteur.executer ("attendre 20");
		Assert.True (Lecteur.intro.i4.activeSelf);
		Lecteur.executer ("attendre 4.9");
		Assert.Equal ("intro", Lecteur.scene);
		Lecteur.executer ("attendre 0.1");
		Assert.Equal ("menu_principal", Lecteur.scene);
	}

	[Fact]
	public void menuChangeDeSceneEtQuitte () {
		Lecteur.charger ("menu_principal");
		Lecteur.executer ("scene jeu");
		Assert.Equal ("jeu", Lecteur.scene);
		Lecteur.executer ("quitter");
		// Only the Application.quitting handler that Lecteur registers sets fini, so this checks
		// that quitter reaches it.
		Assert.True (Lecteur.fini);
	}

	[Fact]
	public void panelsCachesSAffichentEtSeCachent () {
		jeu ();
		// Panels are created active, so Awake or this first frame has to hide them before the
		// first check.
		Lecteur.executer ("attendre 0.1");
		foreach (string p in new [] { "Ali", "Ene", "Com", "Eau", "Exit" }) {
			var panel = (GameObject)typeof (Toggle_Panel_Construction).GetField (p == "Exit" ? "Panel_Exit" : "Panel_Construction_" + p).GetValue (Lecteur.panels);
			Assert.False (panel.activeSelf);
			Lecteur.executer ("panel " + p);
			Assert.True (panel.activeSelf);
			Lecteur.executer ("panel " + p);
			Assert.False (panel.activeSelf);
		}
	}

	[Fact]
	public void hudAuDebut () {
		var d = jeu ();
		// No frame has run, so these texts come from the Awake calls that LoadScene makes.
		Assert.Equal ("29 °C 8/8 25% Printemps 10000€", string.Join (" ", d.text_Temperature.text, d.text_Population.text, d.text_ressources.text, d.text_Saison.text, d.text_Budget.text));
	}

	[Fact]
	public void choisirUnBatiment () {
		var d = jeu ();
		Lecteur.executer ("choisir 2");
		Assert.Null (Lecteur.createur.construction);
		Lecteur.executer ("choisir 0");
		Assert.Same (Lecteur.prefabs [0], Lecteur.createur.construction);
		d.ouvriers = 2;
		Lecteur.executer ("choisir 0");
		Assert.Null (Lecteur.createur.construction);
	}

	[Fact]
	public void clicSurLeSolConstruit () {
		var d = jeu ();
		Lecteur.executer ("choisir 1");
		// The ray starts at the camera plus (x, 0, y) and points down. With the camera at (0, 6,
		// -7), clic 20 0 meets the plane at x 20, outside its ±5 square, while clic 2 3 hits it at
		// (2, 0, -4).
		Lecteur.executer ("clic 20 0");
		Assert.Equal (0, d.listeConst.childCount);
		Lecteur.executer ("clic 2 3");
		Assert.Equal (new Vector3 (2, 0, -4), d.listeConst.GetComponentsInChildren<BuildingData> () [0].transform.position);
		Assert.Equal ((9990, 30, 5f, 12f), (d.budget, d.ressources, d.ouvriers, d.ouvriersMax));
	}

	[Fact]
	public void poserUnBatiment () {
		var d = jeu ();
		Lecteur.executer ("poser 0");
		Assert.Equal (1, d.listeConst.childCount);
		Assert.Equal (10000, d.budget);
	}

	[Fact]
	public void finDeTour () {
		var d = jeu ();
		Lecteur.executer ("poser 0");
		// Holding for 0.5 s (5 frames) leaves the season unchanged, while 1.5 s (15 frames) ends
		// the turn.
		Lecteur.executer ("appuyer 0.5");
		Assert.Equal ("Printemps", d.text_Saison.text);
		Lecteur.executer ("appuyer 1.5");
		Assert.Equal ("Eté 10005€", d.text_Saison.text + " " + d.text_Budget.text);
		d.temperature = 2;
		Lecteur.executer ("appuyer 1.5");
		Assert.Equal (1, d.nombreTour);
		Assert.Equal (31.09f, d.fillThermo.value, 3);
	}

	[Fact]
	public void pollutionDesBatimentsPosesDansLeTour () {
		var d = jeu ();
		Lecteur.executer ("choisir 0");
		Lecteur.executer ("clic 2 3");
		Lecteur.executer ("appuyer 1.5");
		Assert.Equal (0.05 - 0.01 + 0.1, d.temperature, 6);
		Lecteur.executer ("appuyer 1.5");
		Assert.Equal (0.14 - 0.01 + 0.1, d.temperature, 6);
	}

	[Fact]
	public void joueurBougeEtCameraSuit () {
		jeu ();
		Lecteur.executer ("bouger 1 0 1");
		Lecteur.executer ("attendre 0.1");
		Assert.Equal (2f, Lecteur.joueur.position.x, 3);
		Assert.Equal (Lecteur.joueur.position + new Vector3 (0, 5, -7), Lecteur.camera.position);
	}
}
