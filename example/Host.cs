// The host's part, in place of the Unity player and the game's scene: it builds the scene's objects
// and sets their fields as the inspector would, runs frames, and passes on what a player does.
// Art and sounds are blank placeholders named after their fields. No game logic lives here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	public const string Usage = "Commands: tap NAME, type NAME TEXT, pick NAME INDEX, gps LAT LNG, wait SECONDS, pause, resume, look, quit";
	static readonly string[] trio = { "Carotte", "Tomate", "Poireau", "Radis", "Potiron" };
	static readonly string[] flyerObjects = { "Aperitif", "Foie gras", "Boissons", "Chocolats", "Penguins" };
	static readonly Dictionary<string, GameObject> shared = new Dictionary<string, GameObject>();
	static UNDStateManager manager;

	/// <summary>Builds the scene and loads it (every Awake), as Unity does at launch.</summary>
	public static UNDStateManager Build()
	{
		Scene.Clear();
		GameObject controller = new GameObject("GameController", typeof(UNDStateManager), typeof(UNDSoundManager), typeof(AudioSource)) { tag = "GameController" };
		manager = controller.GetComponent<UNDStateManager>();
		GameObject music = new GameObject("SoundController", typeof(UNDMusicManager), typeof(AudioSource));
		UNDAlertBox alert = new GameObject("AlertBox", typeof(UNDAlertBox)).GetComponent<UNDAlertBox>();
		alert.message = Child(alert.gameObject, "message", typeof(Text), typeof(UNDTextScrollview)).GetComponent<Text>();
		alert.OkButton = Child(alert.gameObject, "OK", typeof(Text)).GetComponent<Text>();
		Wire(alert.OkButton.gameObject, alert, "ClickClose");
		new GameObject("GameCamera", typeof(UNDCamera)) { tag = "GameCamera" };
		shared.Clear();
		shared["gameCamera"] = GameObject.Find("GameCamera");
		shared["flyerCamera"] = shared["arCamera"] = new GameObject("FlyerCamera", typeof(UNDARCamera));
		shared["arContainer"] = new GameObject("ARContainer");
		shared["arContainer"].SetActive(false);
		shared["compass"] = new GameObject("compass");
		shared["backgroundImage"] = new GameObject("backgroundImage", typeof(Image));
		foreach (string name in new[] { "Penguin-flyer", "ice_explosion", "Phylactere_penguin_table" })
			new GameObject(name, typeof(Animator));
		Fill(controller.GetComponent<UNDSoundManager>(), controller);
		Fill(music.GetComponent<UNDMusicManager>(), music);

		foreach (FieldInfo field in typeof(UNDStateManager).GetFields().Where(f => f.FieldType == typeof(UNDState) && f.Name != "defaultState"))
		{
			string screen = field.Name.Substring("state".Length);
			Type type = typeof(UNDState).Assembly.GetType("UNDState" + screen);
			UNDState state = (UNDState)new GameObject(screen, type).GetComponent(type);
			state.stateName = screen.ToLower();
			field.SetValue(manager, state);
			FieldInfo panelField = type.GetField("UIPanel") ?? type.GetField("uiPanel");
			GameObject panel = state.gameObject;
			if (panelField != null)
			{
				panel = Child(state.gameObject, panelField.Name, typeof(CanvasRenderer));
				panel.SetActive(false);
				panelField.SetValue(state, panelField.FieldType == typeof(GameObject) ? panel : (object)panel.GetComponent<CanvasRenderer>());
			}
			if (state is UNDStateAR)
				BuildHunt((UNDStateAR)state, panel);
			Fill(state, panel);
		}

		UNDStateCustomerOrNot customer = (UNDStateCustomerOrNot)manager.stateCustomerOrNot;
		Buttons(customer, customer.UIPanel.gameObject, "ClickExistingCustomer", "ClickNotCustomer", "ClickFlyer");
		UNDStateForm form = (UNDStateForm)manager.stateForm;
		Buttons(form, form.UIPanel.gameObject, "ClickPlay", "ClickConditions", "ClickClose");
		UNDStateTuto tuto = (UNDStateTuto)manager.stateTuto;
		Wire(tuto.button1, tuto, "ShowTutoPart2");
		Wire(tuto.button2, tuto, "LaunchARState");
		UNDStateAR ar = (UNDStateAR)manager.stateAR;
		Buttons(ar, ar.uiPanel, "ShowHelpPopup", "GenerateNewCoordinates", "GoBackToFirstState");
		Wire(ar.buttonNext, ar, "DisplayNextView");
		Wire(ar.buttonCalendar, ar, "ShowCalendarPopup");

		UNDStateCalendar calendar = (UNDStateCalendar)manager.stateCalendar;
		Buttons(calendar, calendar.UIPanel.gameObject, "LaunchARState");
		calendar.arrPenguins = new GameObject[24];
		calendar.penguinsFound = new Sprite[24];
		for (int i = 0; i < 24; i++)
		{
			calendar.arrPenguins[i] = Child(calendar.UIPanel.gameObject, "Day" + (i + 1), typeof(Image));
			Child(calendar.arrPenguins[i], "TextDay" + (i + 1), typeof(Text)).GetComponent<Text>().text = (i + 1).ToString();
			calendar.penguinsFound[i] = new Sprite { name = "found" + (i + 1) };
		}

		UNDStateEndGame end = (UNDStateEndGame)manager.stateEndGame;
		foreach (UNDPanel panel in new[] { end.panelLost, end.panelWonCheck })
			Buttons(end, panel.gameObject, "GoToPromotion", "GoToWinningTrio");

		UNDStateWinningTrio winningTrio = (UNDStateWinningTrio)manager.stateWinningTrio;
		Buttons(winningTrio, winningTrio.UIPanel.gameObject, "ShowTextA", "ClickValidate");
		foreach (string name in trio)
		{
			UNDButtonTrio item = Child(winningTrio.UIPanel.gameObject, name, typeof(Image), typeof(UNDButtonTrio), typeof(Button)).GetComponent<UNDButtonTrio>();
			item.Name = name;
			Fill(item, item.gameObject);
			item.GetComponent<Button>().onClick = () => { item.ToggleHighlight(); winningTrio.ClickedOnItem(item); };
		}

		UNDStateConfirmation confirmation = (UNDStateConfirmation)manager.stateConfirmation;
		Buttons(confirmation, confirmation.UIPanel.gameObject, "ClickConfirmPrize");
		UNDStatePromotion promotion = (UNDStatePromotion)manager.statePromotion;
		Buttons(promotion, promotion.UIPanel.gameObject, "GoBackToFirstState");
		UNDStateReplayOrder replay = (UNDStateReplayOrder)manager.stateReplayOrder;
		Buttons(replay, replay.UIPanel.gameObject, "GoBackToFirstState");
		GameObject website = Child(replay.UIPanel.gameObject, "GoToWebsite");
		Wire(website, replay, "GoToWebsite");
		PanelCommon replayPanel = replay.UIPanel.gameObject.AddComponent<PanelCommon>();
		replayPanel.mainButton = website.GetComponent<Button>();
		replayPanel.btnLabel = replayPanel.mainButton.gameObject.AddComponent<Text>();
		replayPanel.descriptionText = UNDGlobals.STR_TRY_END;
		replayPanel.buttonText = "Commander";
		Fill(replayPanel, replay.UIPanel.gameObject);

		UNDStateFlyer flyer = (UNDStateFlyer)manager.stateFlyer;
		flyer.gameObject.SetActive(false);
		Buttons(flyer, flyer.UIPanel.gameObject, "ClickClose");
		Buttons(flyer, flyer.infoPanel, "GoToPage", "HidePanel");
		Child(flyer.infoPanel, "TextFlyerTitle", typeof(Text));
		Child(flyer.infoPanel, "TextFlyerDescription", typeof(Text));
		foreach (string name in flyerObjects)
		{
			GameObject target = Child(flyer.gameObject, name, typeof(BoxCollider));
			Wire(target, flyer, "GoToPanel", target.GetComponent<BoxCollider>());
		}

		Scene.Load();
		return manager;
	}

	/// <summary>The hunt's 3D scene: santa, speech bubble, 24 penguins, and the four piece buttons.</summary>
	static void BuildHunt(UNDStateAR ar, GameObject panel)
	{
		ar.gameObject.SetActive(false);
		GameObject container = shared["arContainer"];
		ar.santa = Child(container, "Santa", typeof(Animator), typeof(BoxCollider));
		ar.santa.GetComponent<Animator>().rules["animation_santa=2"] = "rig|Unspawn";
		ar.santa.SetActive(false);
		Wire(ar.santa, ar, "ClickOnSanta");
		Child(container, "PhylactereSanta", typeof(Animator));
		ar.collectibles = new GameObject[24];
		for (int i = 0; i < 24; i++)
		{
			GameObject penguin = ar.collectibles[i] = Child(container, "Penguin" + (i + 1), typeof(UNDCollectible), typeof(Animator), typeof(BoxCollider));
			penguin.SetActive(false);
			Wire(penguin, ar, "ClickOnCollectible", penguin.GetComponent<UNDCollectible>());
		}
		GameObject pieces = Child(panel, "Pieces");
		ar.objectiveButtons = new List<Button>();
		for (int i = 0; i < 4; i++)
		{
			UNDButtonEggPiece piece = Child(pieces, "Piece" + (i + 1), typeof(Image), typeof(UNDButtonEggPiece), typeof(Button)).GetComponent<UNDButtonEggPiece>();
			piece.order = i;
			Fill(piece, piece.gameObject);
			piece.GetComponent<Button>().onClick = () => { piece.Highlight(true); ar.ClickOnObjectiveButton(piece); };
			ar.objectiveButtons.Add(piece.GetComponent<Button>());
		}
	}

	static GameObject Child(GameObject parent, string name, params Type[] types)
	{
		GameObject child = new GameObject(name, types);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// Sets every empty public field as the inspector would: a shared object by its field name, else
	/// a new object under parent, or a blank asset, named after the field; a game class marked
	/// [System.Serializable] gets a new instance, as the loaded scene holds one.
	/// </summary>
	static void Fill(Component component, GameObject parent)
	{
		foreach (FieldInfo field in component.GetType().GetFields())
		{
			Type type = field.FieldType;
			if (field.GetValue(component) != null || type.IsAbstract)
				continue;
			GameObject go;
			if (type == typeof(Sprite) || type == typeof(AudioClip))
			{
				UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
				asset.name = field.Name;
				field.SetValue(component, asset);
				continue;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly == typeof(UNDState).Assembly)
			{
				field.SetValue(component, Activator.CreateInstance(type));
				continue;
			}
			if (!shared.TryGetValue(field.Name, out go))
			{
				if (type != typeof(GameObject) && !type.IsSubclassOf(typeof(Component)))
					continue;
				go = Child(parent, field.Name, type == typeof(GameObject) ? new Type[0] : new[] { type });
				if (!(go.GetComponent(type) is Image))
					Fill(go.GetComponent(type) ?? go.transform, go);
			}
			field.SetValue(component, type == typeof(GameObject) ? go : (object)go.GetComponent(type));
		}
	}

	/// <summary>A tap on the object calls the target's method, as a button's onClick set in the scene does.</summary>
	static void Wire(GameObject go, Component target, string method, params object[] args)
	{
		(go.GetComponent<Button>() ?? go.AddComponent<Button>()).onClick = () => target.GetType().GetMethod(method).Invoke(target, args);
	}

	static void Buttons(Component target, GameObject parent, params string[] methods)
	{
		foreach (string method in methods)
			Wire(Child(parent, method), target, method);
	}

	/// <summary>Active, and not moved off-screen as the alert box is when hidden.</summary>
	static bool OnScreen(GameObject go)
	{
		if (!go.activeInHierarchy)
			return false;
		for (Transform t = go.transform; t != null; t = t.parent)
			if (t.localPosition.x >= 1000)
				return false;
		return true;
	}

	static GameObject Visible(string name)
	{
		GameObject go = Scene.objects.FirstOrDefault(g => g.name == name && OnScreen(g));
		if (go == null)
			throw new ArgumentException("Nothing named " + name + " on the screen.");
		return go;
	}

	/// <summary>Runs one typed command, then a little game time.</summary>
	public static void Do(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		try
		{
			switch (words[0])
			{
				case "tap":
					GameObject go = Visible(rest);
					Collider collider = go.GetComponent<Collider>();
					Toggle toggle = go.GetComponent<Toggle>();
					if (toggle)
						toggle.isOn = !toggle.isOn;
					else if (!go.GetComponent<Button>() || collider && !collider.enabled)
						throw new ArgumentException(rest + " does nothing when tapped.");
					else
						Scene.Safe(go.GetComponent<Button>().onClick);
					break;
				case "type":
					string[] parts = rest.Split(' ', 2);
					Visible(parts[0]).GetComponent<InputField>().text = parts.Length > 1 ? parts[1] : "";
					break;
				case "pick":
					int space = rest.LastIndexOf(' ');
					Visible(rest.Substring(0, space)).GetComponent<Dropdown>().Pick(int.Parse(rest.Substring(space + 1)));
					break;
				case "gps":
					float[] position = rest.Split(' ').Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
					Input.location.lastData = new LocationInfo { latitude = position[0], longitude = position[1] };
					break;
				case "wait":
					Scene.Run(float.Parse(rest, CultureInfo.InvariantCulture));
					return;
				case "pause":
				case "resume":
					Scene.Send("OnApplicationPause", words[0] == "pause");
					break;
				case "look":
					Debug.output(Look());
					return;
				default:
					Debug.output(Usage);
					return;
			}
		}
		catch (Exception e)
		{
			Debug.output(e is ArgumentException ? e.Message : Usage);
			return;
		}
		Scene.Run(0.2f);
	}

	/// <summary>What the screen shows: the state, the alert, labels, inputs, images and what can be tapped.</summary>
	public static string Look()
	{
		StringBuilder screen = new StringBuilder("Screen: " + (manager.GetState() ? manager.GetState().stateName : "none") + "\n");
		UNDAlertBox alert = GameObject.Find("AlertBox").GetComponent<UNDAlertBox>();
		if (OnScreen(alert.gameObject))
			screen.Append("Alert: " + alert.message.text + "\n  [" + alert.OkButton.text + "]\n");
		List<string> taps = new List<string>();
		foreach (GameObject go in Scene.objects.Where(OnScreen))
		{
			Text text = go.transform.parent == alert.transform ? null : go.GetComponent<Text>();
			Image image = go.GetComponent<Image>();
			InputField input = go.GetComponent<InputField>();
			Toggle toggle = go.GetComponent<Toggle>();
			Dropdown dropdown = go.GetComponent<Dropdown>();
			Collider collider = go.GetComponent<Collider>();
			if (text && text.text != "")
				screen.Append("  " + go.name + ": " + text.text + "\n");
			if (image && image.sprite && image.enabled)
				screen.Append("  " + go.name + " shows " + image.sprite.name + "\n");
			if (input)
				screen.Append("  " + go.name + " (input): " + input.text + "\n");
			if (toggle)
				screen.Append("  " + go.name + " (toggle): " + (toggle.isOn ? "on" : "off") + "\n");
			if (dropdown)
				screen.Append("  " + go.name + " (pick 0-" + (dropdown.options.Count - 1) + "): " + string.Join(" | ", dropdown.options.Select(o => o.text)) + "\n");
			if (go.GetComponent<UNDPanel>())
				screen.Append("  " + go.name + "\n");
			if (go.transform.localEulerAngles.y != 0)
				screen.Append("  " + go.name + " turned to " + Math.Round(go.transform.localEulerAngles.y) + "°\n");
			if (go.GetComponent<Button>() && !(collider && !collider.enabled) || toggle)
				taps.Add(go.name);
		}
		return screen.Append("Tap: " + string.Join(", ", taps)).ToString();
	}
}
