/*
 * Shows one image for each day of the month so far, marking the ones the server reports as found
 * for the stored order number. Enter works out today's index and starts a request. When the
 * response arrives, the coroutine first sets every slot up to today to the not-found sprite and
 * then swaps in the found sprite for each reported number. The grid is only correct once that
 * response has arrived.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UNDStateCalendar : UNDState
{
    public CanvasRenderer UIPanel;
    public GameObject[] arrPenguins;
    public Sprite[] penguinsFound;
    public Sprite penguinNotFound;

    public int nbDaysUntilNow;

    private void Start()
    {

    }

    private void Update()
    {
    }

    public override void Enter()
    {
        UIPanel.gameObject.SetActive(true);

        //Set how many penguins you already found
        System.DateTime time = System.DateTime.Now;
        // Zero-based index of today, capped at 23 so it stays within 0 to 23. For example, on the
        // 30th the value is 23 and the loop fills slots 0 to 23.
        nbDaysUntilNow = time.Day - 1;
        if (nbDaysUntilNow > 23)
        {
            nbDaysUntilNow = 23;
        }
        StartCoroutine(checkPenguinFound());
    }

    public override void Leave()
    {
        UIPanel.gameObject.SetActive(false);
    }

    public void LaunchARState()
    {
        UNDStateManager manager = UNDState.GetStateManager();
        manager.SwitchState(manager.stateAR);
    }
    private IEnumerator checkPenguinFound()
    {
        WWWForm formData = new WWWForm();
        formData.AddField("order_number", DataManager.GetOrderNumber());

        WWW www = new WWW(UNDGlobals.baseURL + "orders/penguins-found", formData);


        yield return www;

        // On a failed request the coroutine shows the alert and stops, leaving every sprite as it
        // was.
        if (www.error != null && www.error != string.Empty)
        {

          Debug.Log("Error --> "+ www.error);
            Debug.LogError(www.error);
            UNDGlobals.ShowAlert(UNDGlobals.STR_CONNEXION_ERROR);

            yield break;
        }

        //Clean the jsonstring and split value 
        string json = www.text.Substring(1, www.text.Length - 2);
        // The line above drops the first and last characters of the response; this one splits the
        // rest on commas, so "[3,12]" gives "3" and "12". Empty entries are skipped.
        string[] parts = json.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        //Loop for each day
        for (int i = 0; i <= nbDaysUntilNow; i++)
        {
            //Find the penguin depending on the index
            GameObject penguin = arrPenguins[i];
            Image penguinImage = penguin.GetComponent<Image>();
            penguinImage.sprite = penguinNotFound;

            for (int j = 0; j < parts.Length; j++)
            {
                // The server's numbers are 1-based, so 3 marks slot index 2. Each entry must parse
                // as an integer, or Convert.ToInt32 throws and the coroutine ends.
                int foundPenguin = System.Convert.ToInt32(parts[j]) - 1;
                //We found the one we wanted
                if (foundPenguin == i)
                {
                    //set the penguin we found
                    penguinImage.sprite = penguinsFound[i];
                }
            }
            // The label is found by the name "Text" followed by the penguin object's name, and is
            // then emptied. GameObject.Find only returns active objects.
            GameObject dateText = GameObject.Find("Text" + penguin.name);
            dateText.GetComponent<Text>().text = string.Empty;
        }
    }
}
