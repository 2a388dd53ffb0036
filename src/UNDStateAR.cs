using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Vuforia;

/// <summary>
/// Game state in which the compass guides the player to 2 to 4 objectives, one at a time. At each
/// objective the collectible chosen from the day of the month appears. Progress is saved through
/// DataManager so a game can be resumed.
/// </summary>
public class UNDStateAR : UNDState
{
    public GameObject arContainer;

    public GameObject gameCamera;
    public GameObject flyerCamera;

    public GameObject compass;
    public GameObject compassIndicator;

    public Objective selectedObjective;
    [Header("Interface")]
    public List<Button> objectiveButtons;
    public List<Objective> objectives = new List<Objective>();

    public GameObject uiPanel;
    public Image backgroundImage;

    [Header("Compass")]
    public bool isScanning;

    public double objectiveLat;
    public double objectiveLng;
    public int currentDistance;

    public Text labelNorth;
    public Text labelDistance;

    [Header("Collectibles")]
    public GameObject egg;
    public GameObject[] collectibles;
    public int collectibleId;
    public GameObject buttonCalendar;
    public GameObject buttonNext;
    public GameObject snow;
    public GameObject santa;
    private Vector3 originalPosition;
    public GameObject groupWon;
    public GameObject groupLost;

    //Awake is called when the GameObject becomes active in hierarchy for the first time
	private void Awake() {
        // Hidden until Enter, so the AR view does not show while another state is active.
        arContainer.SetActive(false);

        labelDistance.text = "loading";
	}
    
    //Called before "Update" but after "Awake", this function is called only once
    private void Start() {
        Input.compass.enabled = true;

        compass.SetActive(true);
        compassIndicator.SetActive(true);

        NormalizeCollectiblesPosition();
    }

    //Update is called every frame, if the MonoBehaviour is enabled
    private void Update() {
        UpdateCompass();
        UpdateLabelDistance();
    }


    //LateUpdate is called every frame, if the MonoBehaviour is enabled
    private void LateUpdate() {
        // Skipped while scanning. Otherwise a distance outside 1–49 m would call StopScanning and
        // cancel the pending MakeCollectibleAppear.
        if (!isScanning) {
            CheckDistanceFromCurrentObjective();
        }
    }
    
    //#################################################################
    // STATE METHODS
    //#################################################################

    public override void Enter() {
        arContainer.SetActive(false);

        // Enter stops here, before the current state is saved, so a later resume does not come
        // back to a state it cannot use.
        if (!UNDGlobals.IsOrderNumberValid()) {
            // order_number invalid, redirect to form
            UNDStateManager manager = UNDState.GetStateManager();
            manager.SwitchState(manager.stateForm);
            return;
        }

        DataManager.SetCurrentState(this.stateName);
        compass.SetActive(true);
        compassIndicator.SetActive(true);
        flyerCamera.SetActive(DataManager.WasFlyerCameraLoaded());

        TrackerManager.Instance.GetTracker<ObjectTracker>().Stop();

        gameObject.SetActive(true);
        uiPanel.SetActive(true);
        gameCamera.SetActive(true);
        backgroundImage.gameObject.SetActive(false);
        groupWon.SetActive(false);
        groupLost.SetActive(false);
        arContainer.SetActive(true);


        ResetInterface();
        HideAllCollectibles();

        buttonCalendar.SetActive(DataManager.IsCustomer());

        // Check if santa was already played
        if(DataManager.IsSantaAlreadyPlayed()) {
            ConstructARView();
        } else {
            StartCoroutine(LoadSanta());
        } 
    }

    private void ConstructARView() {
        santa.SetActive(false);
        buttonNext.SetActive(false);

        GetCollectibleId();

        compass.gameObject.SetActive(true);

        // If its a new game, we change the objectives position
        if (DataManager.GetObjectives() == null) {
            Debug.Log("Objectivess == null");
            StartCoroutine(GetRandomCoordinates());
        } else {
            Debug.Log("LoadSavedObjectives");
            Invoke("LoadSavedObjectives", 1f);
        }
        Debug.Log("SelectFirstAvailableButton");
        // The 1.2 s delay runs after LoadSavedObjectives (1 s), so the restored list is used. On a
        // new game the request may not have returned yet, so GetRandomCoordinates selects again
        // once the coordinates are saved.
        Invoke("SelectFirstAvailableButton", 1.2f);

        // ONLY FOR DEBUG
        if(UNDGlobals.DEBUG_FORCE_END_GAME) {
            StartCoroutine(ShowAllCollectiblesAndShowPrize());
        }
    }

    public override void Leave() {
        Debug.Log("Leave");
        DataManager.SetCurrentState(null);
        gameObject.SetActive(false);
        uiPanel.SetActive(false);
        arContainer.SetActive(false);
        backgroundImage.gameObject.SetActive(true);
        HideAllCollectibles();
    }

    //#################################################################
    // METHODS
    //#################################################################

    private void ResetInterface() {
        Debug.Log("ResetInterface");
        foreach (Button button in objectiveButtons) {
            // Reset : hide lock / hide found / show number
            button.GetComponent<UNDButtonEggPiece>().MarkAsNotFound();
        }
    }

    // For debug, to make it easier on Unity editor
    private void NormalizeCollectiblesPosition() {
        foreach (GameObject collectible in collectibles) {
            collectible.GetComponent<UNDCollectible>().Center();
        }
    }

    // Called when player clicks on a egg piece
    public void ClickOnObjectiveButton(UNDButtonEggPiece eggPieceButton) {
        int id = eggPieceButton.order;
        // The button's order is used directly as an index, so it must be below objectives.Count.
        // For example, with 3 objectives only orders 0–2 are valid.
        Objective objective = objectives[id];

        // Already found, to nothing
        if (objective.found) {
            return;
        }

        selectedObjective = objective;

        HideAllCollectibles();
        
        Debug.Log("Looking for objective " + id);

        objectiveLat = selectedObjective.coordinate.lat;
        objectiveLng = selectedObjective.coordinate.lng;

        StopScanning();
    }

    // Make a backup of checkpoint (to resume the game later)
    public void ClickOnCollectible(UNDCollectible collectible) {

        // Not in the right state, do nothing
        if (UNDState.GetStateManager().GetState().stateName != stateName) {
            return;
        }

        if (objectiveButtons == null || objectiveButtons.Count == 0 || selectedObjective == null) {
            return;
        }

        MarkObjectiveAsFound(selectedObjective);

        // On masque le collectible, il reviendra plus tard pour un nouveau checkpoint
        collectible.DisableCollider();
        collectible.PlayUnspawnAnimation();
        UNDGlobals.GetSoundManager().PlayBell();

        // All eggs are found ?
        bool allProgressionDone = CheckIfAllPiecesAreFound();
        if (allProgressionDone) {
			StartCoroutine(ShowAllCollectiblesAndShowPrize());
		} else {
            // More objectives remain. The alert is shown 1.2 s later, and closing it selects the
            // next unfound objective.
            collectibles[collectibleId].GetComponent<UNDCollectible>().PlayTouchAnimation(false);
            StartCoroutine(ShowAlertPenguinRunAway());
		}

        // Save the state of the mission
        DataManager.SetObjectives(objectives);
    }

    IEnumerator ShowAlertPenguinRunAway() {
        yield return new WaitForSeconds(1.2f);
        UNDGlobals.ShowAlert(UNDGlobals.STR_PENGUIN_RUN_AWAY, changeObjectivePosition);
    }

    void changeObjectivePosition() {
        SelectFirstAvailableButton();
    }

    private void MarkObjectiveAsFound(Objective selected) {
        // Remember we are playing this mission: this GUI can be kill, and player resume the game later
        Button objectiveButton = objectiveButtons[selected.number];
        objectiveButton.GetComponent<UNDButtonEggPiece>().MarkAsFound();
        objectives[selected.number].found = true;
    }

    IEnumerator GetRandomCoordinates(bool refresh=false) {
        Coordinate myCoords = UNDGlobals.GetPosition();

        string url = UNDGlobals.baseURL + "geo/random-coords?"+myCoords.ToQuery();
        WWW www = new WWW(url);
        yield return www;

        // A null or empty error means the request succeeded.
        if (www.error == null || www.error == string.Empty) {
            SaveCoordinates(www.text, refresh);
            SelectFirstAvailableButton();
        } else {
            Debug.LogError(www.error);
            UNDGlobals.ShowAlert(UNDGlobals.STR_CONNEXION_ERROR);
        }
    }

    private void SaveCoordinates(string jsonString, bool refresh) {
        if(!refresh) {
            objectives = new List<Objective>();
            JsonData datas = JsonMapper.ToObject(jsonString);

            //select 2 to 4 random coordinates
            int objectiveNumber = UnityEngine.Random.Range(2, 5);
            for (int i = 0; i < objectiveNumber; i++) {
                Coordinate crd = new Coordinate();
                crd.lat = (double)datas["Coordinates"][i]["lat"];
                crd.lng = (double)datas["Coordinates"][i]["lng"];

                Objective newObjective = new Objective();
                newObjective.coordinate = crd;
                newObjective.number = i;

                objectives.Add(newObjective);
            }
        } else {
            JsonData datas = JsonMapper.ToObject(jsonString);

            int i = 0;
            // The loop iterates over a copy because assigning objectives[i] while enumerating the
            // same List throws InvalidOperationException. Found objectives keep their coordinates.
            // Each unfound one takes the response entry at its own position, so the response needs
            // at least objectives.Count entries.
            foreach(Objective obj in new List<Objective>(objectives)) {
                if(!obj.found) {
                    Coordinate crd = new Coordinate();
                    crd.lat = (double)datas["Coordinates"][i]["lat"];
                    crd.lng = (double)datas["Coordinates"][i]["lng"];

                    Objective newObjective = new Objective();
                    newObjective.coordinate = crd;
                    newObjective.number = i;
                
                    objectives[i] = newObjective;
                }
                i++;
            }

            UNDGlobals.ShowAlert(UNDGlobals.STR_NEW_COORDS);
        }
        
        // Force save : on réinitialise les anciennes coordonnées
        DataManager.SetObjectives(objectives);
	}

    private void CheckDistanceFromCurrentObjective()
    {
        // Only 1–49 m counts as near. A distance that rounds to 0 m never starts scanning.
        if (currentDistance < 50 && currentDistance > 0) {
			UNDGlobals.ShowAlert(UNDGlobals.STR_COLLECTIBLE_NEAR, StartScanning);
        } else {
            StopScanning();
        }
    }

    //####################################################################
    // COMPASS
    //####################################################################

    private void UpdateCompass() {
        Coordinate pos = new Coordinate();
        pos.lat = Input.location.lastData.latitude;
        pos.lng = Input.location.lastData.longitude;

        Coordinate objective = new Coordinate();
        objective.lat = objectiveLat;
        objective.lng = objectiveLng;

        float distBetweenPoints = UNDGlobals.GetDistanceBetween2Coords(pos, objective);
        double bearingToObjective = UNDGlobals.AngleFromCoordinate(pos, objective);
        // The returned distance is multiplied by 1000 to get the metres shown in the label. For
        // example, 0.0423 gives 42.
        currentDistance = (int)System.Math.Round(distBetweenPoints * 1000, 0);

        // The needle angle combines the bearing with the device heading. For example, heading 30°
        // and bearing 90° give 240°. Heading 350° and bearing 10° give −160°, which the wrap turns
        // into 200°.
        float finalRotation = (float)(180 - Input.compass.trueHeading + bearingToObjective);
        if (finalRotation > 360) {
            finalRotation = finalRotation - 360;
        }
        if (finalRotation < 0) {
            finalRotation = 360 + finalRotation;
        }

        UpdateCompassRotation(finalRotation);
    }

    //####################################################################
    // SCANNING MODE
    //####################################################################
    
    private void StartScanning() {
        isScanning = true;

        // The collectible appears 3 s after scanning starts. StopScanning cancels it if the player
        // moves away first.
        Invoke("MakeCollectibleAppear", 3f);
    }

    private void StopScanning() {
        isScanning = false;

        CancelInvoke("MakeCollectibleAppear");
    }
    
    private void UpdateLabelDistance() {
        if (!isScanning) {
            labelDistance.text = currentDistance.ToString() + "m";
        } else {
            labelDistance.text = string.Empty;
        }

        // Applied last, so any distance above 500 m shows "> 500m", even while scanning.
        if (currentDistance > 500) {
            labelDistance.text = "> 500m";
        }
    }

    //Rotate the compass indicator
    private void UpdateCompassRotation(float angle) {
        if (!isScanning) {
            // orient compass toward objective
            compassIndicator.transform.localEulerAngles = Vector3.Slerp(
                compassIndicator.transform.localEulerAngles, new Vector3(0, angle, 0), Time.deltaTime * 2f);
        } else {
            // compass spinning
            compassIndicator.transform.Rotate(0, Time.deltaTime * 360, 0);
        }
    }

    //Hide all egg pieces
    private void HideAllCollectibles() {
        foreach (GameObject collectible in collectibles) {
            collectible.SetActive(false);
        }
    }

    //Show all future location using the original position
    private void ShowAllCollectibles() {
        foreach (GameObject collectible in collectibles) {
            // The position is reset before the object is activated, so it never appears at a stale
            // place.
            collectible.GetComponent<UNDCollectible>().ResetPosition();
            collectible.SetActive(true);
        }
    }

     //Collectible spawn when you come at the location
    public void MakeCollectibleAppear() {
		// An object tagged GameCamera must exist. Otherwise GetComponent is called on null and
		// throws.
		GameObject gameCameraObject = GameObject.FindGameObjectWithTag ("GameCamera");

		UNDCamera cameraScript = gameCameraObject.GetComponent<UNDCamera> ();
		cameraScript.ResetRotation ();

        Input.gyro.enabled = false;
        Input.gyro.enabled = true;

        //Hide all
        HideAllCollectibles();

        //Show only the egg you search
        GameObject collectible = collectibles[collectibleId];
        collectible.SetActive(true);

        //Spawn animation
        collectible.GetComponent<UNDCollectible>().PlaySpawnAnimation();
        collectible.GetComponent<UNDCollectible>().EnableCollider();

        //Sound
        StartCoroutine(PlaySoundSpawn());
    }

	IEnumerator PlaySoundSpawn() {
		yield return new WaitForSeconds (1f);
		UNDGlobals.GetSoundManager().PlayVoiceFunny();
	}

    // Return true if all eggs are found
    private bool CheckIfAllPiecesAreFound() {
        // An empty list counts as all found.
        foreach (Objective objective in objectives) {
            if (!objective.found) {
                return false;
            }
        }
        return true;
    }

    //Try to get a Gift at the end of the loader, then show the button to the last screen with the winning Gift
	IEnumerator ShowAllCollectiblesAndShowPrize() {
		collectibles[collectibleId].GetComponent<UNDCollectible>().PlayTouchAnimation(true);
        yield return new WaitForSeconds(1f);

		UNDStateManager manager = UNDState.GetStateManager ();
		// Si le joueur est un client, on doit récupèrer son lot
		if(DataManager.IsCustomer()) {
			// The nested coroutine finishes before the 3 s wait, so the prize is stored before the
			// button appears.
			yield return UpdateOrderToGetPrize();
			Debug.Log("PRIZE: " + DataManager.GetPrize());
		}
        yield return new WaitForSeconds(3f);
        collectibles[collectibleId].GetComponent<UNDCollectible>().PlayPhilactereOpenAnimation();
        UNDGlobals.GetSoundManager().PlayVoicePenguin();
        buttonNext.SetActive(true);
    }

    private IEnumerator UpdateOrderToGetPrize() {
        // Si le joueur a rempli le form correctement, son numéro de commande et date d'achat (formData) nous seront transmis
        if (!DataManager.IsFormDataSaved() && DataManager.IsCustomer()) {
			// Pour une raison X ou Y, le formulaire n'a pas pu être sauvegardé, pas normal...
			UNDGlobals.ShowAlert(UNDGlobals.STR_PROBLEM_ORDER_NUMBER);
            DataManager.DeleteAll();
		} else {
            // Transmission nouvelle commande
            WWWForm formData = new WWWForm();
            formData.AddField("order_number", DataManager.GetOrderNumber());

            WWW www = new WWW(UNDGlobals.baseURL+"orders/select-prize", formData);

            yield return www;

            if (www.error != null && www.error != string.Empty) {
                Debug.LogError(www.error);
                UNDGlobals.ShowAlert(UNDGlobals.STR_CONNEXION_ERROR);
            } else {
                // Only a value listed in prizesList is stored as the prize. Any other response
                // text is shown to the player as an alert.
                if(UNDGlobals.prizesList.Contains(www.text)) {
                    DataManager.SetPrize(www.text);
                } else  {
                    UNDGlobals.ShowAlert(www.text);
                }
            }
        }
    }

    public void LoadSavedObjectives() {
		List<Objective> savedObjectives = DataManager.GetObjectives();
		objectives = new List<Objective>();
        if (savedObjectives != null) {
            foreach (Objective objective in savedObjectives) {
                objectives.Add(objective);
                if(objective.found) {
                    // This runs after the Add, so objectives[number] already exists when the saved
                    // numbers match list positions.
                    MarkObjectiveAsFound(objective);
                }
            }
        }

        // Every objective was already found, so the collectible is shown directly instead of
        // selecting a new objective. This also happens when nothing was saved.
        if(CheckIfAllPiecesAreFound()) {
            // If all pieces are found, don't ask to found a new objective, the first one is displayed and the egg in animated
            MakeCollectibleAppear();
        } 
	}

    void SelectFirstAvailableButton() {
        foreach (Objective objective in objectives) {
            if (!objective.found) {
                Button btn = objectiveButtons[objective.number];
                UNDButtonEggPiece eggPiece = btn.GetComponent<UNDButtonEggPiece>();
                ClickOnObjectiveButton(eggPiece);
                return;
            }
        }
    }

    //#################################################################
    // CLICK EVENTS
    //#################################################################

    public void ShowHelpPopup() {
        // Cancels every pending Invoke on this object (restore, selection, spawn), so none fires
        // after the state changes.
        CancelInvoke();
        UNDState.GetStateManager().SwitchState(UNDState.GetStateManager().stateTuto);
	}

    public void GenerateNewCoordinates()
    {
        CancelInvoke("MakeCollectibleAppear");
        StartCoroutine(GetRandomCoordinates(true));
    }

    //Going back to the main state and clean the data
    public void GoBackToFirstState()
    {
        // Saved progress is wiped before returning, so the next game starts new.
        DataManager.DeleteAll();
        UNDStateManager manager = UNDState.GetStateManager();
        manager.SwitchState(manager.stateCustomerOrNot);
    }

    public void DisplayNextView()
    {
        UNDGlobals.GetSoundManager().PlayVoicePenguin();
        UNDStateManager manager = UNDState.GetStateManager();
        collectibles[collectibleId].GetComponent<UNDCollectible>().PlayUnspawnAnimation();
        collectibles[collectibleId].GetComponent<UNDCollectible>().PlayPhilacterecloseAnimation();
        buttonNext.SetActive(false);
        if (DataManager.IsCustomer())
        {
            manager.SwitchState(manager.stateEndGame);
        } else {
            manager.SwitchState(manager.stateReplayOrder);
        }
    }

    //Show all the penguins you could have found
    public void ShowCalendarPopup()
    {
        CancelInvoke();
        UNDState.GetStateManager().SwitchState(UNDState.GetStateManager().stateCalendar);
	}

    //Select the collectible you will have to look for depending on the current day of the month
    public void GetCollectibleId()
    {
        System.DateTime time = System.DateTime.Now;
        // Day 1 gives 0 and day 5 gives 4. Days 24–31 all give 23.
        collectibleId = time.Day - 1;
        //if the day between 24 and 31, set it to 23
        if (collectibleId > 23) {
            collectibleId = 23;
        }
    }

    IEnumerator LoadSanta() {
        // Enable triggers (only to debug)
        santa.SetActive(true);
        santa.GetComponent<BoxCollider>().enabled = true;
        compass.SetActive(false);

        uiPanel.SetActive(false);

        // The position is captured only while originalPosition is still zero, so later intros do
        // not overwrite it with the moved position.
        if(originalPosition == Vector3.zero) {
            originalPosition = santa.transform.localPosition;
        }

        GameObject gameCameraObject = GameObject.FindGameObjectWithTag ("GameCamera");
        UNDCamera cameraScript = gameCameraObject.GetComponent<UNDCamera> ();

        // reset camera rotation
        cameraScript.ResetRotation ();

        // animate santa
        santa.transform.localPosition = Vector3.zero;
        santa.GetComponent<Animator>().SetInteger("animation_santa", 1);

        // show santa's speech
        yield return new WaitForSeconds(1f);
        // An active object named PhylactereSanta must exist. Otherwise this throws.
        GameObject phylactere = GameObject.Find("PhylactereSanta");
        phylactere.GetComponent<Animator>().SetInteger("open", 1);
        santa.GetComponent<BoxCollider>().enabled = true;

        // launch music
        UNDGlobals.GetMusicManager().PlaySong();

        yield return new WaitForSeconds(1f);

        UNDGlobals.GetSoundManager().PlaySanta();
    }

    public void ClickOnSanta() {
        StartCoroutine(HideSantaAndFindPenguin());
    }

    IEnumerator HideSantaAndFindPenguin() {
        // The flag is saved first, so a restart during the outro skips the intro.
        DataManager.SetSantaAlreadyPlayed(true);
        santa.GetComponent<Animator>().SetInteger("animation_santa", 2);

        GameObject phylactere = GameObject.Find("PhylactereSanta");
        phylactere.GetComponent<Animator>().SetInteger("close", 1);

        UNDGlobals.GetSoundManager().PlaySanta();

        // Wait until animation is ended
        while (!santa.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("rig|Unspawn")) {
            yield return null;
        }
        yield return new WaitForSeconds(2.25f);
        compass.SetActive(true);
        uiPanel.SetActive(true);
        UNDGlobals.GetMusicManager().StopSong();
        santa.SetActive(false);
        ConstructARView();
    }

}
