using UnityEngine;

/// <summary>
/// Infinite rotation for a given object.
/// </summary>
public class Rotate : MonoBehaviour
{
	#region Fields Exposed To Editor

	/// <summary>
	/// The rotation speed.
	/// </summary>
	[SerializeField]
	private float speed = 1.0f;

	#endregion

	#region Unity Methods

	/// <summary>
	/// Infinite rotation.
	/// </summary>
	private void Update()
	{
		// Degrees per second around Z; the minus sign makes positive speed turn clockwise.
		transform.Rotate(0, 0, - (speed) * Time.deltaTime);
	}

	#endregion
}
