/*
 * Shows a two-part tutorial inside one panel: Enter always starts at part 1, ShowTutoPart2 swaps
 * every image, description and button pair to part 2, and LaunchARState moves to the AR state.
 */
using UnityEngine;

public class UNDStateTuto : UNDState
{
	public CanvasRenderer UIPanel;
	public GameObject description1;
	public GameObject description2;
	public GameObject button1;
	public GameObject button2;
	public GameObject image1;
	public GameObject image2;
	public int textToShow = 1;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public override void Enter()
	{
		Debug.Log("Entered Tuto state");
		UIPanel.gameObject.SetActive(true);
		// Resetting here means re-entering the state after reaching part 2 starts over at part 1.
		ShowTutoPart1();
	}

	public override void Leave()
	{
		UIPanel.gameObject.SetActive(false);
	}

	public void LaunchARState()
	{
		UNDStateManager sm = UNDState.GetStateManager();
		sm.SwitchState(sm.stateAR);
	}

	public void ShowTutoPart1()
	{
		image1.SetActive(true);
		image2.SetActive(false);
		description1.SetActive(true);
		button1.SetActive(true);
		description2.SetActive(false);
		button2.SetActive(false);
	}

	public void ShowTutoPart2()
	{
		image1.SetActive(false);
		image2.SetActive(true);
		description1.SetActive(false);
		description2.SetActive(true);
		button1.SetActive(false);
		button2.SetActive(true);
	}
}
