/*
 * Shows the replay-order panel while current; GoBackToFirstState wipes all DataManager data and
 * switches to the customer-or-not state, and GoToWebsite opens an external page.
 */
using UnityEngine;

public class UNDStateReplayOrder : UNDState
{
	public CanvasRenderer UIPanel;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public override void Enter()
	{
		UIPanel.gameObject.SetActive(true);
	}

	public override void Leave()
	{
		UIPanel.gameObject.SetActive(false);
	}

	public void GoBackToFirstState()
	{
		DataManager.DeleteAll();
		UNDStateManager sm = UNDState.GetStateManager();
		sm.SwitchState(sm.stateCustomerOrNot);
	}

	public void GoToWebsite()
	{
		Application.OpenURL("https://drive.example/");
	}
}
