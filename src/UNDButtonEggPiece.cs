/*
 * Shows one piece as an empty or full sprite and can circle it; Start resets it to empty and
 * uncircled, and MarkAsFound and MarkAsNotFound swap the sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class UNDButtonEggPiece : MonoBehaviour {

    public Sprite textureEmpty;
	public Sprite textureFull;
	public int order;
	public bool isCircled;
	public Image imageCircle;

	// Use this for initialization
	void Start ()
	{
		Image img = GetComponent<Image>();
		img.sprite = textureEmpty;
		Highlight(false);
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void Highlight(bool active)
    {
        
        if (active)
        {
            // The search from the parent also returns this piece, so every circle is cleared
            // before this one is turned back on below.
            UNDButtonEggPiece[] others = transform.parent.GetComponentsInChildren<UNDButtonEggPiece>();
            foreach (UNDButtonEggPiece go in others)
            {
                go.Highlight(false);
            }
        }
        imageCircle.enabled = active;
        isCircled = active;
    }

    public void MarkAsFound()
	{
		Image img = GetComponent<Image>();
		img.sprite = textureFull;
	}

	public void MarkAsNotFound()
	{
		Image img = GetComponent<Image>();
		img.sprite = textureEmpty;
	}
}
