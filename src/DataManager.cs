using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The player's progress, saved in PlayerPrefs so that a relaunch resumes it.
/// </summary>
public static class DataManager
{
	public static void SetCurrentState(string stateName)
	{
		// null means no screen to resume.
		if (stateName == null)
			PlayerPrefs.DeleteKey("CurrentState");
		else
			PlayerPrefs.SetString("CurrentState", stateName);
	}

	public static bool HasCurrentState()
	{
		return PlayerPrefs.HasKey("CurrentState");
	}

	public static string GetLastSavedState()
	{
		return PlayerPrefs.GetString("CurrentState");
	}

	public static void SetCustomer(bool customer)
	{
		PlayerPrefs.SetInt("Customer", customer ? 1 : 0);
	}

	public static bool IsCustomer()
	{
		return PlayerPrefs.GetInt("Customer") == 1;
	}

	public static void SetOrderNumber(string orderNumber)
	{
		PlayerPrefs.SetString("OrderNumber", orderNumber);
	}

	public static string GetOrderNumber()
	{
		return PlayerPrefs.GetString("OrderNumber", null);
	}

	public static string GetClientNumber()
	{
		return PlayerPrefs.GetString("ClientNumber", null);
	}

	public static void SaveFormData(string orderNumber, string clientNumber, int driveId)
	{
		SetOrderNumber(orderNumber);
		PlayerPrefs.SetString("ClientNumber", clientNumber);
		PlayerPrefs.SetInt("DriveId", driveId);
	}

	public static bool IsFormDataSaved()
	{
		return PlayerPrefs.HasKey("OrderNumber") && PlayerPrefs.HasKey("DriveId");
	}

	/// <summary>
	/// Forgets the order, but keeps the client number to prefill the form.
	/// </summary>
	public static void DeleteOrders()
	{
		PlayerPrefs.DeleteKey("OrderNumber");
		PlayerPrefs.DeleteKey("DriveId");
	}

	public static void SetPrize(string prize)
	{
		PlayerPrefs.SetString("Prize", prize);
	}

	public static string GetPrize()
	{
		return PlayerPrefs.GetString("Prize");
	}

	public static void SetObjectives(List<Objective> objectives)
	{
		PlayerPrefs.SetString("Objectives", JsonMapper.ToJson(objectives));
	}

	/// <summary>
	/// null when no hunt was saved.
	/// </summary>
	public static List<Objective> GetObjectives()
	{
		if (!PlayerPrefs.HasKey("Objectives"))
			return null;
		return JsonMapper.ToObject<List<Objective>>(PlayerPrefs.GetString("Objectives"));
	}

	public static void SetSantaAlreadyPlayed(bool played)
	{
		PlayerPrefs.SetInt("SantaPlayed", played ? 1 : 0);
	}

	public static bool IsSantaAlreadyPlayed()
	{
		return PlayerPrefs.GetInt("SantaPlayed") == 1;
	}

	public static void SetFlyerCameraWasLoaded(bool loaded)
	{
		PlayerPrefs.SetInt("FlyerCameraLoaded", loaded ? 1 : 0);
	}

	public static bool WasFlyerCameraLoaded()
	{
		return PlayerPrefs.GetInt("FlyerCameraLoaded") == 1;
	}

	/// <summary>
	/// True when the app's version differs from the one saved at the last launch, which it then saves.
	/// </summary>
	public static bool IsNewAppVersion()
	{
		bool isNew = PlayerPrefs.GetString("AppVersion") != Application.version;
		PlayerPrefs.SetString("AppVersion", Application.version);
		return isNew;
	}

	/// <summary>
	/// Wipes all progress. The app version stays, or every launch would look like a new version and
	/// wipe the progress again.
	/// </summary>
	public static void DeleteAll()
	{
		string version = PlayerPrefs.GetString("AppVersion");
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetString("AppVersion", version);
	}
}
