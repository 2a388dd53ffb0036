using UnityEngine;
using Facebook.Unity;

/// <summary>
/// Holds every state and keeps one current. The old state's Leave always runs before the new
/// state's Enter.
/// </summary>
public class UNDStateManager : MonoBehaviour
{
	public UNDState stateIntro = null;
	public UNDState stateCustomerOrNot = null;
	public UNDState stateTuto = null;
	public UNDState stateForm = null;
	public UNDState stateAR = null;
	public UNDState stateEndGame = null;
	public UNDState stateWinningTrio = null;
	public UNDState stateCalendar = null;
	public UNDState stateFlyer = null;
	public UNDState stateConfirmation = null;
	public UNDState statePromotion = null;
	public UNDState stateReplayOrder = null;
	public UNDState defaultState = null;

	private UNDState currentState;


	private void Awake()
	{
		if (!FB.IsInitialized)
		{
			// Initialize the Facebook SDK
			FB.Init(delegate ()
			{
				FB.ActivateApp();
			});
		}
		else
		{
			// Already initialized, signal an app activation App Event
			FB.ActivateApp();
		}
	}

	private void Start()
	{
		// Init GPS
		Input.location.Start();

		// Saved data is wiped before the first state, so the intro then finds nothing to resume.
		if(UNDGlobals.DEBUG_DELETE_ALL_AT_START || DataManager.IsNewAppVersion())
		{
			DataManager.DeleteAll();
		}

		// Unity's object test means an unassigned defaultState falls back to the intro.
		if(defaultState)
		{
			SwitchState(defaultState);
		}
		else
		{
			SwitchState(stateIntro);
		}
	}

	private void Update()
	{
	}

	public UNDState GetState()
	{
		return currentState;
	}

	public void SwitchState(UNDState state)
	{
		if(currentState)
		{
			currentState.Leave();
		}

		// No state is current during Enter, so a state whose Enter switches to another one (as a
		// missing order number sends to the form) is not left twice, and that one stays current.
		currentState = null;
		state.Enter();

		if(!currentState)
		{
			currentState = state;
		}
	}

	public bool CanSkipTuto()
	{
		// A missing key reads as 0, which means false.
		return PlayerPrefs.GetInt("SkipTuto") == 1;
	}

	public bool CanSkipForm()
	{
		return PlayerPrefs.GetInt("SkipForm") == 1;
	}
}
