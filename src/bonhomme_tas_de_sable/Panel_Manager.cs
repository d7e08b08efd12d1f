using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// Script lié aux différents panels ; permet de les afficher ou non
/// Gère également les actions des boutons du menu de pause unity
/// </summary>
public class Scene_Manager : MonoBehaviour {

  //on change de scene quand on clique sur le bouton
  public void changeSceneOnClick(string nom_scene) {
    // The scene must be listed in the build settings for LoadScene to find it by name.
    SceneManager.LoadScene(nom_scene);
  }

  public void exitGame() {
    Application.Quit();
  }
}
public class Toggle_Panel_Construction : MonoBehaviour
{

    public GameObject Panel_Construction_Ali;
    public GameObject Panel_Construction_Ene;
    public GameObject Panel_Construction_Com;
    public GameObject Panel_Construction_Eau;
	public GameObject Panel_Exit;
	public bool activated_Construction;
	public bool activated_Exit;

	// Quand on lance le jeu, le galon est inactif
	void Start()
	{

        // Everything starts hidden so that the first call of each toggle shows its panel.
        this.activated_Construction = false;
		this.activated_Exit = false;

		this.Panel_Construction_Ali.SetActive(false);
        this.Panel_Construction_Ene.SetActive(false);
        this.Panel_Construction_Com.SetActive(false);
        this.Panel_Construction_Eau.SetActive(false);
		this.Panel_Exit.SetActive(false);

	}
	
	// Quand le curseur est sur le bouton de la Construction
    public void TogglingPanelConstructionAli(bool toggled)
    {

        // The argument is ignored; each call flips the flag. The four construction panels share
        // this flag, so after opening Ali, calling Ene sets it false and hides Ene while Ali stays
        // shown.
        this.activated_Construction = !this.activated_Construction;
        if(this.activated_Construction == true)
        {
            Panel_Construction_Ali.SetActive(true);

        }
        else
        {
            Panel_Construction_Ali.SetActive(false);
        }

    }

    
    public void TogglingPanelConstructionEne(bool toggled)
    {

        this.activated_Construction = !this.activated_Construction;
        if (this.activated_Construction == true)
        {
            Panel_Construction_Ene.SetActive(true);

        }
        else
        {
            Panel_Construction_Ene.SetActive(false);
        }

    }

    public void TogglingPanelConstructionCom(bool toggled)
    {

        this.activated_Construction = !this.activated_Construction;
        if (this.activated_Construction == true)
        {
            Panel_Construction_Com.SetActive(true);

        }
        else
        {
            Panel_Construction_Com.SetActive(false);
        }

    }

    public void TogglingPanelConstructionEau(bool toggled)
    {

        this.activated_Construction = !this.activated_Construction;
        if (this.activated_Construction == true)
        {
            Panel_Construction_Eau.SetActive(true);

        }
        else
        {
            Panel_Construction_Eau.SetActive(false);
        }

    }

    // Quand le curseur est sur les boutons des panels : on remet à false pour qu'il soit désactivé
    public void TogglingPanelExit(bool toggled)
	{

		this.activated_Exit = !this.activated_Exit;
		if (this.activated_Exit == true)
		{
			Panel_Exit.SetActive(true);
		}
		else
		{
			Panel_Exit.SetActive(false);
		}
	}

}
//empêche de valider le tour en restant appuyé sur le bouton
public class buttonEndTurn : Button {

	public GlobalData p;

	/// <summary>
	/// Copies the pressed state every frame. GlobalData fills while held and ends the turn only
	/// after release, so holding alone never validates.
	/// </summary>
	public void Update(){
		p.presseSuite = IsPressed ();
	}
}
