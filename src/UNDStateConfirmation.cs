/*
 * Asks the player for a confirmation code. When the code matches, it reports reception for the
 * stored order number and then resets to the first screen. Enter sends the player to the form if
 * the order number fails validation, so the panel only opens for a valid order.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UNDStateConfirmation : UNDState
{
    public CanvasRenderer UIPanel;

    public InputField inputCode;

    private void Start()
    {

    }

    private void Update()
    {

    }

    public override void Enter()
    {
        if(!UNDGlobals.IsOrderNumberValid()) {
            UNDStateManager manager = UNDState.GetStateManager();
            manager.SwitchState(manager.stateForm);

            return;
        }

        inputCode.text = string.Empty;

        DataManager.SetCurrentState(stateName);

        UIPanel.gameObject.SetActive(true);
    }

    public override void Leave()
    {
        UIPanel.gameObject.SetActive(false);
    }

    public void ClickConfirmPrize()
    {
        Debug.Log(inputCode.text.ToUpper());
        // The match is case-insensitive through ToUpper, so "ete" also passes. The alert and the
        // request start together.
        if (inputCode.text == System.String.Empty)
        {
            UNDGlobals.ShowAlert(UNDGlobals.STR_ENTER_CODE);
        } else if (inputCode.text.ToUpper() == "ETE") {
            UNDGlobals.ShowAlert("Merci d'avoir joué !", GoBackToFirstState);

            // StartCoroutine runs the body at once up to its first yield, so the order number is
            // already in the form before the alert's callback can clear the data with DeleteAll.
            StartCoroutine(SendConfirmationToServer());
        } else
        {
            UNDGlobals.ShowAlert(UNDGlobals.STR_WRONG_CODE);
        }
    }

    IEnumerator SendConfirmationToServer() {
        WWWForm formData = new WWWForm();
        formData.AddField("order_number", DataManager.GetOrderNumber());

        WWW www = new WWW(UNDGlobals.baseURL + "orders/confirm-reception", formData);
        yield return www;

        if (www.error != null && www.error != string.Empty) {
            Debug.LogError(www.error);
            UNDGlobals.ShowAlert(UNDGlobals.STR_CONNEXION_ERROR);
        }

    }

    void GoBackToFirstState() {
        DataManager.DeleteAll();
        UNDStateManager manager = UNDState.GetStateManager();
        manager.SwitchState(manager.stateCustomerOrNot);
    }

}
