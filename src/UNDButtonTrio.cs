/*
 * Holds one named trio choice whose circle image mirrors IsSelected.
 */
using UnityEngine;
using UnityEngine.UI;

public class UNDButtonTrio : MonoBehaviour {

    public Image ImageCircle;
    public string Name;
    public bool IsSelected = true;


    void Start () {

        // IsSelected starts true, so this first toggle leaves each item unselected with its circle
        // hidden.
        ToggleHighlight();
    }

    void Update () {

    }

    public void ToggleHighlight()
    {
        // On inverse
        IsSelected = !IsSelected;
        ImageCircle.enabled = IsSelected;
    }

    public void Deselect()
    {
        IsSelected = false;
        ImageCircle.enabled = false;
    }
}
