/*
 * Hides its object as soon as it awakes and moves it to its parent's origin.
 */
using UnityEngine;
using UnityEngine.UI;


public class UNDPanel : MonoBehaviour {
    
    void Awake ()
    {
        gameObject.SetActive(false);
        GetComponent<RectTransform>().localPosition = Vector3.zero;
    }

    void Update () {
    
    }
}
