/*
 * Every frame resets the RectTransform's left and right insets to 5 units, leaving its vertical
 * offsets as they are.
 */
using UnityEngine;
using UnityEngine.UI;

public class UNDTextScrollview : MonoBehaviour {

    void Start()
    {
    }

    void Update () {
		RectTransform rect = this.GetComponent<RectTransform>();
        rect.offsetMin = new Vector2(5, rect.offsetMin.y);
		rect.offsetMax = new Vector2(-5, rect.offsetMax.y);
	}
}
