using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test launches the example's scene on fresh saved data, against the server stand-in started
/// in this process on a free port, and reads what the game prints.
/// </summary>
public abstract class GameTest
{
	static readonly string url = StartServer();
	/// <summary>The day of the penguin to catch, as UNDStateAR.GetCollectibleId picks it (1 to 24).</summary>
	protected static readonly int today = Math.Min(DateTime.Now.Day, 24);
	protected readonly List<string> output = new List<string>();
	protected UNDStateManager manager;

	static string StartServer()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		GameServer.Start(port);
		return "http://127.0.0.1:" + port + "/api/v2/";
	}

	protected GameTest()
	{
		UNDGlobals.baseURL = url;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
		Debug.output = output.Add;
		Input.location.lastData = new LocationInfo();
		Launch();
	}

	/// <summary>Starts the program again: saved data is read back from its file, and the intro runs.</summary>
	protected void Launch()
	{
		PlayerPrefs.path = PlayerPrefs.path;
		manager = Host.Build();
		Scene.Run(2.5f);
	}

	protected void Do(params string[] commands)
	{
		foreach (string command in commands)
			Host.Do(command);
	}

	/// <summary>An order registered through the form as an existing customer, with the prize it won.</summary>
	protected void Order(string prize)
	{
		Do("gps 47.2184 -1.5536", "tap OK", "tap ClickExistingCustomer", "type inputClientNumber C" + Guid.NewGuid(), "pick dropdownDrives 1", "tap toggleConditions", "tap ClickPlay");
		DataManager.SetPrize(prize);
	}

	protected void StartHunt(bool customer)
	{
		if (customer)
			Order("");
		else
			Do("gps 47.2184 -1.5536", "tap OK", "tap ClickNotCustomer");
		Do("tap button1", "tap button2", "wait 2.5", "tap Santa", "wait 4");
	}

	protected string State { get { return manager.GetState().stateName; } }
	protected string Screen { get { return Host.Look(); } }
}
