using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Home Button component extends from Button class.
/// </summary>
public class HomeButton : Button {

	/// <summary>
	/// Overrides the PointerDown of Button. This is to handle logic HomeButton when user taps on this Home Button.
	/// </summary>
	/// <param name="ped">Ped.</param>
	public override void OnPointerDown (PointerEventData ped)
	{
		// Only the shared press feedback happens here; navigation waits for release.
		base.OnPointerDown (ped);
	}

	/// <summary>
	/// Raises the pointer up event. This is to handle logic HomeButton when user taps on this Home Button.
	/// </summary>
	/// <param name="ped">Ped.</param>
	public override void OnPointerUp (PointerEventData ped)
	{
		// The flag must be set before LoadScene so the next PlayingScene keeps its entry image
		// rather than destroying it.
		base.OnPointerUp (ped);
		//Request animation when to enter begining scene
		GameController.animationOnBeginingScene = true;

		//Change scene to BeginingScene
		SceneManager.LoadScene ("BeginingScene");
	}
}
