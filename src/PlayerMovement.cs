using UnityEngine;

/// <summary>
/// Player movement.
/// </summary>
public class PlayerMovement : MonoBehaviour {

	//Check for losing
	public bool endGame;
	//Sound of ending
	public AudioClip endingSound;

	//Reference to the sound source
	AudioSource audioSource;
	//Maximum size of player
	public float maxSize = 1.7f;
	//Minimum size of player
	public float minSize = 0.3f;
	//Offset of player to increase or decrease per frame
	public float offset = 0.015f;
	//Check for player's state to change the size
	public bool IsEnlarging = true;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		// Start overrides the inspector value of offset, so the per-frame step is 0.01 until the
		// game ends.
		offset = 0.01f;
		audioSource = GetComponent<AudioSource> ();
	}
	
	/// <summary>
	/// Update is called every frame, if the MonoBehaviour is enabled.
	/// </summary>
	void Update () {
		//If it is not losing state
		if (!endGame) {
			//Check for state to enlarge then check it when it is at max size to call the method of ending game
			//And play the sound of ending game
			//Otherwise, shrink condition, the code is the same
			if (IsEnlarging) {
					// Size changes per frame, not per second, so Time.timeScale doesn't speed it
					// up. E.g. 0.7 units at 0.01 take 70 frames.
					Bigger ();
				// Passing maxSize or minSize ends the game. PlayerController also sets endGame on
				// a missed tap.
				if (transform.localScale.x >= maxSize) {
					endGame = true;
					PlayEndingSound ();
				}
				} else {
					Smaller ();
					if (transform.localScale.x <= minSize) {
						endGame = true;
					PlayEndingSound ();
					}
			}
		} else {
			//Increase the offset to let the size bigger faster
			offset = 0.2f;
			// After a loss the player keeps growing by 0.2 per frame, and GameController shows the
			// losing screen at x scale 10.
			EndingMove();
		}
	}

	/// <summary>
	/// Make player bigger.
	/// </summary>
	public void EndingMove(){
		Bigger ();
	}

	//Increases player's offset per frame
	private void Bigger(){
		// Only x and y change, since Vector3(x, y) leaves z at 0.
		transform.localScale += new Vector3 (offset, offset);
	}

	//Decreases player's offset per frame
	private void Smaller(){
		transform.localScale -= new Vector3 (offset, offset);
	}

	//Play the ending sound if playing sound is enabled by users
	private void PlayEndingSound(){
		if (MusicButton.SoundEnabled == 0) {
			return;
		}
		audioSource.Stop ();
		audioSource.clip = endingSound;
        audioSource.volume = 1f;
        audioSource.Play ();
	}
}
