using UnityEngine;

/// <summary>
/// One of the penguins to catch in the AR view. Its animations are driven through Animator
/// parameters, like the santa's.
/// </summary>
public class UNDCollectible : MonoBehaviour
{
	private Vector3 originalPosition;

	/// <summary>
	/// Keeps the position set in the scene, then puts the penguin in the middle of the view.
	/// </summary>
	public void Center()
	{
		originalPosition = transform.localPosition;
		transform.localPosition = Vector3.zero;
	}

	public void ResetPosition()
	{
		transform.localPosition = originalPosition;
	}

	public void EnableCollider()
	{
		GetComponent<Collider>().enabled = true;
	}

	public void DisableCollider()
	{
		GetComponent<Collider>().enabled = false;
	}

	public void PlaySpawnAnimation()
	{
		GetComponent<Animator>().SetInteger("animation_penguin", 1);
	}

	public void PlayUnspawnAnimation()
	{
		GetComponent<Animator>().SetInteger("animation_penguin", 2);
	}

	/// <summary>
	/// The last catch plays the happy variant; the others make the penguin run away.
	/// </summary>
	public void PlayTouchAnimation(bool last)
	{
		GetComponent<Animator>().SetInteger("animation_penguin", last ? 4 : 3);
	}

	public void PlayPhilactereOpenAnimation()
	{
		GetComponent<Animator>().SetInteger("open", 1);
		GetComponent<Animator>().SetInteger("close", 0);
	}

	public void PlayPhilacterecloseAnimation()
	{
		GetComponent<Animator>().SetInteger("close", 1);
		GetComponent<Animator>().SetInteger("open", 0);
	}
}
