using UnityEngine;

/// <summary>
/// Moves the player with the stick through its CharacterController. The player faces where it
/// moves, or the enemy that auto-aim reports through closestEnemy.
/// </summary>
[System.Serializable]
public class Control : MonoBehaviour
{
	private float playerSpeed = 1.75f;
	private CharacterController controller;
	private bool isButtonOn = true;
	private bool isAimed = false;
	private Vector2 enemyDistance;

	public void Start()
	{
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}

	public void Update()
	{
		Vector3 motion = Vector3.zero;
		if (isButtonOn)
			motion = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical")) * playerSpeed * Time.deltaTime;
		controller.Move(motion);
		// distance is the player minus the enemy on x and z, so the enemy lies the other way.
		if (isAimed)
			transform.rotation = Quaternion.LookRotation(new Vector3(-enemyDistance.x, 0, -enemyDistance.y));
		else if (motion.sqrMagnitude > 0)
			transform.rotation = Quaternion.LookRotation(motion);
	}

	public void SetPlayerSpeed(float speed)
	{
		playerSpeed = speed;
	}

	public void DisableButton()
	{
		isButtonOn = false;
	}

	public void OnableButton()
	{
		isButtonOn = true;
	}

	public void closestEnemy(Vector2 distance, bool isFound)
	{
		isAimed = isFound;
		enemyDistance = distance;
	}
}
