using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One reusable alert. It is hidden by moving it off-screen, never by deactivating it.
/// </summary>
public class UNDAlertBox : MonoBehaviour
{
    public Text message;
    public Text OkButton;
    private Callback callbackClose;

    void Start()
    {
        HideAlert();
    }

    void Update()
    {

    }

    public void HideAlert()
    {
        // Moving it to 1000,1000 local units puts it outside the visible area while keeping it
        // active.
        GetComponent<RectTransform>().localPosition = new Vector3(1000, 1000, 0);
    }

    public void ShowAlert (string newText, Callback callback)
    {
        // The label is reset on every show, so SetButtonText must come after ShowAlert.
        OkButton.text = "Ok";
        callbackClose = callback;
        GetComponent<RectTransform>().localPosition = Vector3.zero;
        if (message)
            message.text = newText;
    }

    public void SetButtonText(string text)
    {
        OkButton.text = text;
    }

    public void ClickClose()
    {
        // The alert is hidden before the callback runs, and the callback runs at most once. It is
        // cleared before it runs, so a callback that shows another alert keeps that alert's callback.
        HideAlert();
        Callback callback = callbackClose;
        callbackClose = null;
        if (callback != null)
            callback();
    }

    public delegate void Callback();
}
