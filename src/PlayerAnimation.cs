using UnityEngine;

/// <summary>
/// Drives the player's Animator: run, jump, slide, strafe, deflect and crash triggers, and a speed
/// of 0 while the game is paused.
/// </summary>
public class PlayerAnimation : MonoBehaviour
{
	public Animator animator;

	public void Run()
	{
		trigger("Run");
	}

	public void Jump()
	{
		trigger("Jump");
	}

	public void Slide(bool sliding)
	{
		if (animator != null)
		{
			animator.SetBool("Slide", sliding);
		}
	}

	public void Strafe(bool right)
	{
		trigger(right ? "StrafeRight" : "StrafeLeft");
	}

	public void Fly(bool flying)
	{
		if (animator != null)
		{
			animator.SetBool("Fly", flying);
		}
	}

	/// <summary>
	/// Swats a green boss projectile back.
	/// </summary>
	public void Deflect()
	{
		trigger("Deflect");
	}

	public void Crash()
	{
		trigger("Crash");
	}

	public void Pause(bool paused)
	{
		if (animator != null)
		{
			animator.speed = paused ? 0f : 1f;
		}
	}

	private void trigger(string name)
	{
		if (animator != null)
		{
			animator.SetTrigger(name);
		}
	}
}
