using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Playing Button component extends from Button class.
/// This class checks for the condition when user presses on playing button such as change the color of image.
/// </summary>
public class PlayingButton : Button {

	//New image instead of old.
	public Sprite circleImg;

	/// <summary>
	/// Overrides the PointerDown of Button. This is to handle logic when user taps on this PlayingButton.
	/// </summary>
	/// <param name="ped">Ped.</param>
	public override void OnPointerDown (PointerEventData ped)
	{
		// No release override exists, so the swapped sprite stays until LoadScene changes the
		// scene.
		base.OnPointerDown (ped);
		//Change the image
		GetComponent<Image> ().sprite = circleImg;
	}

	/// <summary>
	/// Loads the scene.
	/// </summary>
	public void LoadScene(){
		//Change the scene to PlayingScene
		SceneManager.LoadScene ("PlayingScene");
	}
}
