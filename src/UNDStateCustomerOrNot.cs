/*
 * First choice screen: the player says whether they are an existing customer, which decides
 * whether the form or the tutorial comes next, or opens the flyer view. The flyer camera is
 * handled by short delayed coroutines. It is switched off shortly after this screen opens and
 * switched back on when the flyer is chosen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UNDStateCustomerOrNot : UNDState
{
    public CanvasRenderer UIPanel;
    public GameObject flyerCamera;
    public GameObject gameCamera;

    private void Start()
    {

    }

    private void Update()
    {

    }

    public override void Enter()
    {
        UNDAlertBox box = UNDGlobals.ShowAlert(UNDGlobals.STR_LAUNCH_GAME);
        box.SetButtonText("Suivant");

        UIPanel.gameObject.SetActive(true);
        gameCamera.SetActive(false);

        // The switch-off waits one second in disableCamera instead of happening at once.
        if(flyerCamera.activeInHierarchy) {
            StartCoroutine(disableCamera());
        }

    }

    public override void Leave()
    {
        UIPanel.gameObject.SetActive(false);
    }

    public void ClickExistingCustomer()
    {
        DataManager.SetCustomer(true);
        UNDStateManager manager = UNDState.GetStateManager();
        manager.SwitchState(manager.stateForm);
    }

    public void ClickNotCustomer()
    {
        // Non-customers get a fixed order number and skip the form entirely, going straight to the
        // tutorial.
        DataManager.SetOrderNumber("NOT_CUSTOMER");
        Debug.Log("Not Customer");
        DataManager.SetCustomer(false);
        UNDStateManager manager = UNDState.GetStateManager();
        manager.SwitchState(manager.stateTuto);
    }

    public void ClickFlyer() {
        // A camera switch-off still waiting from Enter must not turn the flyer camera off.
        StopAllCoroutines();
        StartCoroutine(EnableCamera());
        UNDStateManager manager = UNDState.GetStateManager();
        manager.SwitchState(manager.stateFlyer);

    }

    IEnumerator EnableCamera() {
        yield return new WaitForSeconds(0.1f);
        flyerCamera.SetActive(true);
    }

    IEnumerator disableCamera() {
        yield return new WaitForSeconds(1f);
        flyerCamera.SetActive(false);
    }
}
