/*
 * Runs the augmented-reality flyer screen as one state of a state machine. Enter starts the
 * Vuforia object tracker, shows the AR view and hides the game camera, compass and background.
 * Leave reverses this, resets three scene animators and stops the tracker. While the state is
 * active, tapping a product target opens an info panel, and tapping the penguin target marks the
 * user as a customer and moves to the form state. A black panel covers the screen during camera
 * start-up and while the store page opens.
 */
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;

public class UNDStateFlyer : UNDState
{
    public CanvasRenderer UIPanel;
    public Image backgroundImage;

    public GameObject arContainer;
    public GameObject flyerCamera;
    public GameObject gameCamera;
    public GameObject compass;

    public GameObject infoPanel;
    public GameObject panelBlack;

    /// <summary>
    /// Keyed by target object name. Each of the four names tested in GoToPanel has an entry here,
    /// so the lookup there cannot miss.
    /// </summary>
    Dictionary<string, string> texts;



    public UNDStateFlyer()
    {                
        texts = new Dictionary<string, string>();
        texts.Add("Aperitif", "Feuilletés, amuses bouches et compagnies, faites vous plaisir avec notre best-of pour les fêtes!");
        texts.Add("Foie gras", "Foie gras, confits, toasts, pour vos fêtes on a tout prévu, sans oublier le pain d’épice ;-)");
        texts.Add("Boissons", "Pour enchanter tout votre repas de l’apéritif au dessert, profitez de notre sélection de vins, champagnes et fines bulles.");
        texts.Add("Chocolats", "Que vous soyez ballotins ou plutôt assortiments, que vous aimiez le moelleux ou une touche de caramel, notre gamme de chocolats saura vous faire fondre.");
    }


    void Start () {
	
	}
	
	void Update () {
	
	}

    /// <summary>
    /// The black panel is shown first, so the screen stays covered until the flyer camera is ready.
    /// </summary>
    public override void Enter()
    {
        ObjectTracker tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
        tracker.Start();

        panelBlack.SetActive(true);

        DataManager.SetCurrentState(stateName);

        this.gameObject.SetActive(true);
        UIPanel.gameObject.SetActive(true);
        arContainer.SetActive(true);
        gameCamera.SetActive(false);
        backgroundImage.gameObject.SetActive(false);
        compass.SetActive(false);
        infoPanel.SetActive(false);

        UNDGlobals.GetMusicManager().PlaySong();
        // On a first entry the camera is off, so the cover lifts 0.5 s later (0.1 s plus 0.4 s in
        // enableCamera). If the camera is already on, the cover is removed at once.
        if (!flyerCamera.activeInHierarchy)      
            StartCoroutine(enableCamera());
        else
            panelBlack.SetActive(false);

        DataManager.SetFlyerCameraWasLoaded(true);
    }

    /// <summary>
    /// Undoes Enter, restoring the game camera, background and compass and stopping the tracker.
    /// </summary>
    public override void Leave()
    {              
        DataManager.SetCurrentState(null);
        UIPanel.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
        arContainer.SetActive(false);
        backgroundImage.gameObject.SetActive(true);
        compass.SetActive(true);
        gameCamera.SetActive(true);

        infoPanel.SetActive(false);

        UNDGlobals.GetMusicManager().StopSong();

        //reset creature animation
        GameObject.Find("Penguin-flyer").GetComponent<Animator>().SetInteger("animation_speak", 0);

        //reset foie gras animation
        GameObject.Find("ice_explosion").GetComponent<Animator>().SetInteger("explode", 0);

        //reset speak bubble animation
        GameObject bubble = GameObject.Find("Phylactere_penguin_table");
        // Setting close to 1 and open to 0 returns the bubble to its closed state for the next
        // visit.
        bubble.GetComponent<Animator>().SetInteger("close", 1);
        bubble.GetComponent<Animator>().SetInteger("open", 0);

        ObjectTracker tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
        tracker.Stop();

    }

    /// <summary>
    /// Ignored while the info panel is open, so HidePanel must run before the screen can be closed.
    /// </summary>
    public void ClickClose()
    {
        if (infoPanel.activeInHierarchy)
            return;

        UNDState.GetStateManager().SwitchState(UNDState.GetStateManager().stateCustomerOrNot);
    }

    void GoToGame()
    {
        // Turning the camera off means the next Enter runs the delayed enableCamera path again.
        flyerCamera.SetActive(false);
        DataManager.SetCustomer(true);
        UNDState.GetStateManager().SwitchState(UNDState.GetStateManager().stateForm);
    }


    /// <summary>
    /// Does nothing while a panel is open. Names other than the four products and "Penguins" are
    /// also ignored.
    /// </summary>
    public void GoToPanel(Collider collider)
    {       
        if (infoPanel.activeInHierarchy)
            return;

        if(collider.gameObject.name=="Aperitif" || collider.gameObject.name == "Foie gras" || collider.gameObject.name == "Boissons" || collider.gameObject.name == "Chocolats")
        {
            ShowPanel(collider.gameObject.name, texts[collider.gameObject.name]);
        }
        else if (collider.gameObject.name == "Penguins")
            GoToGame();
    }


    IEnumerator enableCamera()
    {
        yield return new WaitForSeconds(0.1f);

        flyerCamera.SetActive(true);

        yield return new WaitForSeconds(0.4f);

        panelBlack.SetActive(false);
    }

    /// <summary>
    /// The two text objects are looked up only after infoPanel is activated.
    /// </summary>
    void ShowPanel(string title, string desc)
    {
        infoPanel.SetActive(true);
        GameObject.Find("TextFlyerTitle").GetComponent<Text>().text = title;
        GameObject.Find("TextFlyerDescription").GetComponent<Text>().text = desc;
    }

    /// <summary>
    /// Hides the panel and covers the screen before the page opens. LoadUrl uncovers it 0.2 s after
    /// opening the page.
    /// </summary>
    public void GoToPage()
    {
        HidePanel();
        panelBlack.SetActive(true);
        
        StartCoroutine(LoadUrl());
    }

    IEnumerator LoadUrl()
    {
        yield return new WaitForSeconds(0.1f);

        Application.OpenURL("https://www.grocer-shop.example/drive/static-media/public2/zones_edit/landings/redirection_stores.html");

        yield return new WaitForSeconds(0.2f);

        panelBlack.SetActive(false);
    }

    public void HidePanel()
    {
        infoPanel.SetActive(false);
    }
}
