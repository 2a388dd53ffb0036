// Stand-in for the UniWebView plug-in: the component type of the form's terms web view, which the
// game's code declares and never calls.
public class UniWebView : UnityEngine.MonoBehaviour { }
