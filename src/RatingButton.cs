using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using GooglePlayGames;

/// <summary>
/// Rating Button component extends from Button class.
/// This class checks for the condition when user presses on rating button such as redirect to app on CHPlay.
/// </summary>
public class RatingButton : Button {

	/// <summary>
	/// Overrides the PointerUp of Button. This is to handle logic when user taps on this RatingButton.
	/// </summary>
	/// <param name="ped">Ped.</param>
	public override void OnPointerUp (PointerEventData ped)
	{
		// The base call restores the scale first. A market: link needs a store app on the device
		// to open it.
		base.OnPointerUp (ped);
		//Open the app on CHPlay
		Application.OpenURL ("market://details?id=com.selvino.thecircle");
	}
}
