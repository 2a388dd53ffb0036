/*
 * Runs the entry-form screen: on Enter it fills a saved client number and fetches nearby drives
 * into the dropdown, and on play it checks availability, posts the order and, on an exact "ok"
 * reply, saves the form data and moves to the tutorial. The nearestDrives list filled by
 * SaveDrives must be loaded before GetDriveFromName can find the chosen drive. Resuming the app
 * while this state is current sends it back through the intro.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;

public class UNDStateForm : UNDState
{
	public CanvasRenderer UIPanel;
	public List<Drive> nearestDrives;

	public Dropdown       dropdownDrives;
	public Toggle         toggleConditions;
	public InputField     inputClientNumber;
	public InputField     inputOrderNumber;
	public UniWebView 	  termsWebview;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public override void Enter()
	{
		DataManager.SetCurrentState(stateName);
		// The order field is cleared only when a client number is stored; otherwise both fields
		// keep their previous text.
		if(DataManager.GetClientNumber() != null)
		{
			inputClientNumber.text = DataManager.GetClientNumber();
			inputOrderNumber.text = string.Empty;
		}

		UIPanel.gameObject.SetActive(true);
		// Fetch nearest drives
		StartCoroutine(GetNearestDrives());
	}

	public override void Leave()
	{
		UIPanel.gameObject.SetActive(false);
	}

	public void ClickPlay()
	{
		Coordinate coords = UNDGlobals.GetPosition();
		if(!coords.IsValid())
		{
			UNDGlobals.ShowAlert(UNDGlobals.STR_NO_LOCATION_FOR_DRIVES);
			return;
		}
		// DeleteOrders runs before the post starts, so it takes effect even if the post fails or
		// is rejected.
		DataManager.DeleteOrders();
		StartCoroutine(PostFormData());
	}

	public void ClickConditions()
	{
		Application.OpenURL("https://conditions.example/easter/conditions.pdf");
	}

	public void ClickClose()
	{
		UNDState.GetStateManager().SwitchState(UNDState.GetStateManager().stateCustomerOrNot);
	}

	public void ShowInAppConditions()
	{
		Application.OpenURL("https://conditions.example/easter/conditions.pdf");
	}

	public void HideInAppConditions()
	{
	}

	public IEnumerator PostFormData()
	{
		Drive selectedDrive = GetDriveFromName(dropdownDrives.captionText.text);
		String orderNumber = "";

		// All three must hold: at least 3 characters in the client number, a drive whose name
		// equals the caption (the leading placeholder option has no entry in nearestDrives, so
		// Find gives null), and the conditions toggle on.
		if(inputClientNumber.text.Length >= 3 && selectedDrive != null && toggleConditions.isOn)
		{
				// A fresh GUID is made for each attempt, and it is kept only when the server
				// replies ok.
				orderNumber = System.Guid.NewGuid().ToString();

				// Check if penguin available
				WWWForm formCheckData = new WWWForm();
				formCheckData.AddField("order_number", inputClientNumber.text);

				WWW wwwCheck = new WWW(UNDGlobals.baseURL + "orders/penguin-available", formCheckData);
				yield return wwwCheck;

				if (wwwCheck.error != null && wwwCheck.error != string.Empty)
				{
					UNDGlobals.ShowAlert(UNDGlobals.STR_CONNEXION_ERROR);
					yield break;
				}

				// Any reply other than the exact text true stops here; which message is shown
				// depends on the current date.
				if(wwwCheck.text != "true")
				{
					DateTime dt = DateTime.Now;
					if(dt.Year > 2017 || dt.Day > 24)
						UNDGlobals.ShowAlert(UNDGlobals.STR_PENGUIN_NO_MORE_AVAILABLE);
					else
						UNDGlobals.ShowAlert(UNDGlobals.STR_PENGUIN_NOT_AVAILABLE);
					yield break;
				}

				WWWForm formData = new WWWForm();
				formData.AddField("client_number", inputClientNumber.text);
				formData.AddField("order_number", orderNumber);
				formData.AddField("drive_id", selectedDrive.id);
				WWW www = new WWW(UNDGlobals.baseURL + "orders", formData);
				yield return www;
				if (www.error != null && www.error != string.Empty)
				{
					UNDGlobals.ShowAlert(UNDGlobals.STR_CONNEXION_ERROR);
					Debug.Log(www.error);
				}
				else
				{
					Debug.Log("Form sent");
					// The reply must be exactly ok; any other text is shown to the user as the
					// alert message.
					if(www.text == "ok")
					{
						DataManager.SaveFormData(orderNumber, inputClientNumber.text, selectedDrive.id);
						LaunchTutoOrPlay();
					}
					else
						UNDGlobals.ShowAlert(www.text);
				}
		}
		else
			UNDGlobals.ShowAlert("Veuillez remplir tous les champs avant de participer au jeu.");
	}

	public void LaunchTutoOrPlay()
	{
		UNDStateManager sm = UNDState.GetStateManager();
		sm.SwitchState(sm.stateTuto);
	}

	public Drive GetDriveFromName(string name)
	{
		return nearestDrives.Find(delegate(Drive d)
		{
			return d.drive_name == name;
		});
	}

	IEnumerator GetNearestDrives()
	{
		Coordinate myCoords = UNDGlobals.GetPosition();
		if(!myCoords.IsValid())
		{
			UNDGlobals.ShowAlert(UNDGlobals.STR_NO_LOCATION_FOR_DRIVES);
		}
		string url = UNDGlobals.baseURL + "drives/nearest" + "?" + myCoords.ToQuery();
		WWW www = new WWW(url);
		yield return www;
		if (www.error == null || www.error == string.Empty)
		{
			Debug.Log("Raw text:");
			Debug.Log(www.text);

			SaveDrives(www.text);
		}
		else
		{
			UNDGlobals.ShowAlert(UNDGlobals.STR_CONNEXION_ERROR);
			Debug.LogError(www.error);
		}
	}

	private void SaveDrives(string jsonString)
	{
		// The list and dropdown are rebuilt from scratch with the placeholder at option 0, so
		// drive i of the reply lands at option i + 1.
		nearestDrives = new List<Drive>();

		dropdownDrives.options.Clear();
		dropdownDrives.options.Add(new Dropdown.OptionData {text="Sélectionnez un drive"});

		JsonData itemData = JsonMapper.ToObject(jsonString);
		Debug.Log("Drives:");
		for(int i = 0; i < itemData["Drives"].Count; i++)
		{
			JsonData driveData = itemData["Drives"][i];

			Drive d = new Drive();
			d.id = (int)driveData["id"];
			d.lat = (double)driveData["lat"];
			d.lng = (double)driveData["lng"];
			d.drive_name = (string)driveData["name"];
			nearestDrives.Add(d);

			dropdownDrives.options.Add(new Dropdown.OptionData {text=d.ToString()});
		}
	}

	void OnApplicationPause(bool pause)
	{
		// Focus retrieved
		if(!pause)
		{
			UNDStateManager sm = UNDState.GetStateManager();
			if(sm != null && sm.GetState() != null && sm.GetState().stateName == stateName)
			{
				sm.SwitchState(sm.stateIntro);
			}
		}
	}
}
