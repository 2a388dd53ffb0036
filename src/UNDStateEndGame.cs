/*
 * Shows the result screen for the prize that the game stored, plays a win or loss sound, and hands
 * over to the promotion or winning-trio state. Entry sends the player to the form when the order
 * number is invalid. The chosen panel is kept in displayedPanel so that Leave hides the same one.
 */
using UnityEngine;
using UnityEngine.UI;

public class UNDStateEndGame : UNDState
{
    public UNDPanel panelLost;

    public UNDPanel panelWonDrone;
    public UNDPanel panelWonChocolate;
    public UNDPanel panelWonStressball;
    public UNDPanel panelWonSmartbox;
    public UNDPanel panelWonCup;
    public UNDPanel panelWonTravel;
    public UNDPanel panelWonCheck;
    public UNDPanel panelWonIphone;

    public UNDPanel displayedPanel;

    public string strPrize;

    // Use this for initialization
    void Start()
    {

    }

    public override void Enter()
    {
        if (!UNDGlobals.IsOrderNumberValid()) {
            UNDStateManager manager = UNDState.GetStateManager();
            manager.SwitchState(manager.stateForm);

            return;
        }

        strPrize = DataManager.GetPrize();

        UNDPanel panel;
        bool isPrize = true;

        // Only "CHECK75" leads to a winning panel. "LOST" and any other value, null included, show
        // the lost panel and play the loss sound. Unexpected values are also logged as errors.
        switch (strPrize)
        {
            case "CHECK75":
                panel = panelWonCheck;
                break;
            case "LOST":
                isPrize = false;
                panel = panelLost;
                break;
            default:
                Debug.LogError("Wrong prize (" + strPrize + ")");
                isPrize = false;
                panel = panelLost;
                break;
        }

        if(isPrize) {
            UNDGlobals.GetSoundManager().PlayWin();
        } else {
            UNDGlobals.GetSoundManager().PlayLost();
        }

        displayedPanel = panel;
        displayedPanel.gameObject.SetActive(true);
    }

    public override void Leave()
    {
        displayedPanel.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClick()
    {
        GoToPromotion();

    }

    public void GoToPromotion()
    {
        UNDStateManager manager = UNDState.GetStateManager();
        manager.SwitchState(manager.statePromotion);
    }

    public void GoToWinningTrio()
    {
        UNDStateManager manager = UNDState.GetStateManager();
        manager.SwitchState(manager.stateWinningTrio);
    }
}
