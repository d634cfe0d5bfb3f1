using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Back Button component extends from Button class
/// </summary>
public class BackButton : Button {

	//Background to be activated or deactivated.
	public GameObject pausingBackground;
	//Player to be activated or deactivated.
	public GameObject player;

	/// <summary>
	/// Overrides the PointerDown of Button. This is to handle logic when user taps on this Back Button.
	/// </summary>
	/// <param name="ped">Ped.</param>
	public override void OnPointerDown (PointerEventData ped)
	{
		// Only the shared scale or Animator feedback happens on press; unpausing waits for
		// release.
		base.OnPointerDown (ped);
	}

	/// <summary>
	/// Raises the pointer up event. This is to handle logic when user taps on this Back Button.
	/// </summary>
	/// <param name="ped">Ped.</param>
	public override void OnPointerUp (PointerEventData ped)
	{
		// The base call restores the button's resting scale before the pause screen is hidden.
		base.OnPointerUp (ped);
		//Deactivate the pausing background
		pausingBackground.SetActive(false);
		//Activate the player
		player.SetActive(true);
		//Run the animations of circles
		GameObject[] obstacleArr = GameObject.FindGameObjectsWithTag ("Circle");
		// This resumes every circle Animator that GameController disabled on pause. Each object
		// tagged Circle must carry an Animator.
		foreach (GameObject curObstacle in obstacleArr) {
			curObstacle.GetComponent<Animator>().enabled = true;
		}
		//Let the game continues
		GameController.IsPausing = !GameController.IsPausing;
	}
}
