using UnityEngine;

/// <summary>
/// The AR game camera, on the object tagged "GameCamera".
/// </summary>
public class UNDCamera : MonoBehaviour
{
	/// <summary>
	/// Turns the camera back to straight ahead, so what appears next is in front of the player.
	/// </summary>
	public void ResetRotation()
	{
		transform.localEulerAngles = Vector3.zero;
	}
}
