/*
 * Lets the player pick exactly three trio items and send their names with the saved order number;
 * an OK reply shows a message whose close leads to confirmation, or to promotion when the stored
 * prize is LOST. The selected list is shared by ClickedOnItem, ClickValidate and SendTrioToServer.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;


public class UNDStateWinningTrio : UNDState
{
    public CanvasRenderer UIPanel;
    private List<UNDButtonTrio> selected = new List<UNDButtonTrio>();

    void Start()
    {
    }

    void Update() { }

    public override void Enter()
    {
        // Without a valid order number this switches to the form and returns before saving the
        // state name, so the saved state stays as it was.
        if(!UNDGlobals.IsOrderNumberValid())
        {
        	GetStateManager().SwitchState(GetStateManager().stateForm);
            return;
        }
        DataManager.SetCurrentState(stateName);
        UIPanel.gameObject.SetActive(true);
        ShowTextB();
    }

    public override void Leave()
    {
        UIPanel.gameObject.SetActive(false);
    }

    public void ShowTextA()
    {
        UNDAlertBox alert = UNDGlobals.ShowAlert(UNDGlobals.STR_TRIO_A, ShowTextB);
        alert.SetButtonText("Tenter ma chance");
    }

    public void ShowTextB()
    {
        UNDAlertBox alert = UNDGlobals.ShowAlert(UNDGlobals.STR_TRIO_B);
        alert.SetButtonText("Jouer");
    }

    public void ClickedOnItem(UNDButtonTrio item)
    {
        // Example: with three in the list, a fourth selected item makes the count 4, so it is
        // removed again and deselected, leaving 3; an item no longer selected is just removed.
        if (item.IsSelected)
            selected.Add(item);

        if (selected.Count > 3 || !item.IsSelected)
        {
            selected.Remove(item);
            item.Deselect();
        }
    }

    public void ClickValidate()
    {
        if (selected.Count != 3)
            UNDGlobals.ShowAlert(UNDGlobals.STR_THREE);
        else
        {
            StartCoroutine(SendTrioToServer());
        }
    }

    IEnumerator SendTrioToServer()
    {
        WWWForm formData = new WWWForm();
        formData.AddField("order_number", DataManager.GetOrderNumber());
        // Names are joined with single spaces; a reply other than the exact text OK shows nothing.
        formData.AddField("trio", string.Join(" ", selected.Select(i => i.Name).ToArray()));
        WWW www = new WWW(UNDGlobals.baseURL + "orders/save-trio", formData);
        yield return www;
        if (www.error != null && www.error != string.Empty)
        {
            Debug.LogError(www.error);
            UNDGlobals.ShowAlert(UNDGlobals.STR_CONNEXION_ERROR);
        }
        else
        {
        	if(www.text == "OK")
        	{
        		UNDGlobals.ShowAlert(UNDGlobals.STR_TRIO_OK, GoToConfirmation);
        	}
        }
    }

    private void GoToPromotion()
    {
        UNDStateManager sm = UNDState.GetStateManager();
        sm.SwitchState(sm.statePromotion);
    }

    private void GoToConfirmation()
    {
        UNDStateManager sm = UNDState.GetStateManager();

        String prize = DataManager.GetPrize();
        if (prize == "LOST")
            sm.SwitchState(sm.statePromotion);
        else
            sm.SwitchState(sm.stateConfirmation);
    }
}
