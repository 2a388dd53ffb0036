// Starts the game as the Unity player would: builds and loads the scene, shows the intro, then reads
// a player's commands, one a line. The server's address comes from the first argument or
// UND_SERVER_URL.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static void Main(string[] args)
	{
		UNDGlobals.baseURL = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("UND_SERVER_URL") ?? "http://127.0.0.1:3021/api/v2/";
		Host.Build();
		Scene.Frame();
		Debug.output(Host.Look());
		Scene.Run(2.5f);
		Debug.output(Host.Look());
		Debug.output(Host.Usage);
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			Host.Do(line);
	}
}
