using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Restart Button component extends from Button class
/// </summary>
public class RestartButton : Button {

	/// <summary>
	/// Raises the pointer up event. This is to handle logic when user taps on this Restart Button.
	/// </summary>
	/// <param name="ped">Ped.</param>
	public override void OnPointerUp (PointerEventData ped)
	{
		// animationOnBeginingScene isn't set here, so the reloaded game destroys its entry image.
		base.OnPointerUp (ped);
		//Restart the game
		SceneManager.LoadScene ("PlayingScene");
	}
}
