/*
 * Shows the intro panel for two seconds, then resumes the state name last saved through
 * DataManager, or starts at the customer-or-not state when none is saved.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UNDStateIntro : UNDState
{
	public CanvasRenderer UIPanel;
	public GameObject flyerCamera;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public override void Enter()
	{
		Debug.Log("Entered Intro state");
		UIPanel.gameObject.SetActive(true);
		flyerCamera.SetActive(false);
		// Invoke finds GoToNextState by its name after 2 seconds, so renaming that method would
		// break this without a compile error.
		Invoke("GoToNextState", 2.0f);
	}

	public override void Leave()
	{
		UIPanel.gameObject.SetActive(false);
	}

	void GoToNextState()
	{
		UNDStateManager sm = GetStateManager();

		if(DataManager.HasCurrentState())
		{
			UNDState nextState = null;

			Debug.Log("Saved state: " + DataManager.GetLastSavedState());
			switch(DataManager.GetLastSavedState())
			{
				case "form":
					nextState = sm.stateForm;
					break;
				case "ar":
					nextState = sm.stateAR;
					break;
				case "endgame":
					nextState = sm.stateEndGame;
					break;
				case "winningtrio":
					nextState = sm.stateWinningTrio;
					break;
				case "confirmation":
					nextState = sm.stateConfirmation;
					break;
				// Any other saved name falls back to the customer-or-not state, as when nothing is
				// saved.
				default:
					nextState = sm.stateCustomerOrNot;
					break;
			}
			sm.SwitchState(nextState);
		}
		else
		{
			sm.SwitchState(sm.stateCustomerOrNot);
		}
	}
}
