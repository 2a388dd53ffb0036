using UnityEngine;
using UnityEngine.UI;

public class UNDTextScrollview : MonoBehaviour {

    void Start()
    {
    }

    void Update () {
		// Every frame this forces a 5-unit horizontal inset on both sides and keeps the vertical
		// offsets.
		RectTransform or = this.GetComponent<RectTransform>();
        or.offsetMin = new Vector2(5, or.offsetMin.y);
		or.offsetMax = new Vector2(-5, or.offsetMax.y);
	}
}
