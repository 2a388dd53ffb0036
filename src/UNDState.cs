using UnityEngine;

/// <summary>
/// One screen of the game. UNDStateManager calls Leave on the old state, then Enter on the new one.
/// </summary>
public abstract class UNDState : MonoBehaviour
{
	/// <summary>
	/// Set per state in the scene; it is the name saved as the current state and resumed by the intro.
	/// </summary>
	public string stateName;

	public abstract void Enter();

	public abstract void Leave();

	public static UNDStateManager GetStateManager()
	{
		return UNDGlobals.GetGameManager();
	}
}
