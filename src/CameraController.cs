using UnityEngine;

/// <summary>
/// Follows the player from behind and above, easing sideways with the lane changes. During a boss
/// fight the magic camera pulls further back and up to show the boss ahead.
/// </summary>
public class CameraController : MonoBehaviour
{
	public static CameraController instance;

	public Vector3 followOffset = new Vector3(0f, 4f, -6f);
	public Vector3 magicCameraOffset = new Vector3(0f, 6f, -9f);
	public float sideFollowSpeed = 8f;
	public float offsetChangeSpeed = 3f;

	[HideInInspector]
	public bool magicCameraActive;

	private Vector3 currentOffset;

	void Awake()
	{
		instance = this;
		currentOffset = followOffset;
	}

	public void SwitchMagicCamera(bool on)
	{
		magicCameraActive = on;
	}

	/// <summary>
	/// Puts the camera straight behind the player (a new run).
	/// </summary>
	public void ResetCamera()
	{
		magicCameraActive = false;
		currentOffset = followOffset;
		if (PlayerController.instance != null)
		{
			transform.position = PlayerController.instance.transform.position + currentOffset;
		}
	}

	void LateUpdate()
	{
		if (PlayerController.instance == null)
		{
			return;
		}
		Vector3 targetOffset = magicCameraActive ? magicCameraOffset : followOffset;
		currentOffset = Vector3.Lerp(currentOffset, targetOffset, Mathf.Clamp01(offsetChangeSpeed * Time.deltaTime));

		Vector3 playerPosition = PlayerController.instance.transform.position;
		Vector3 position = transform.position;
		position.x = Mathf.Lerp(position.x, playerPosition.x + currentOffset.x, Mathf.Clamp01(sideFollowSpeed * Time.deltaTime));
		position.y = playerPosition.y * 0.5f + currentOffset.y;
		position.z = playerPosition.z + currentOffset.z;
		transform.position = position;
	}
}
