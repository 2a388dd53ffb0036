/*
 * Shows the promotion panel while current; GoBackToFirstState deletes all saved data through
 * DataManager and switches to the customer-or-not state.
 */
using UnityEngine;

public class UNDStatePromotion : UNDState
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
}
