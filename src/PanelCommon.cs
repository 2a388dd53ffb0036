/*
 * Copies descriptionText and buttonText into the lblDescription and btnLabel labels once, from
 * Start; strings changed later are not shown, since UpdateInterface is private.
 */
using UnityEngine;
using UnityEngine.UI;


public class PanelCommon : MonoBehaviour {

    /* Variables */
    public Text lblDescription, btnLabel;
    public Button mainButton;
    public string descriptionText, buttonText;

    // Use this for initialization
    void Awake ()
    {
    
    }
    
    void Start ()
    {
        UpdateInterface();
    }
    
    void Update ()
    {
    

    }

    void UpdateInterface()
    {
        lblDescription.text = descriptionText;
        btnLabel.text = buttonText;
    }
}
