using UnityEngine;

/// <summary>
/// Player controller.
/// </summary>
public class PlayerController : MonoBehaviour {

	//Reference to the shared script
	public TapingButton tapingButton; 
	//Reference to the shared script
	public GameController gameController;
	//Rapping sound.
	public AudioClip tappingSound;
	//Ending sound.
	public AudioClip endingSound;
    //Processing sound.
    private AudioSource audioSource;
	//Reference to the shared script
	private PlayerMovement playerMovement;
	//Animation corresponding to entering the circle.
	private Animator anim;

	void Start () {
		playerMovement = GetComponent<PlayerMovement> ();
        audioSource = GetComponent<AudioSource>();
	}
	
	/// <summary>
	/// Update is called every frame, if the MonoBehaviour is enabled.
	/// </summary>
	void Update () {
		//If user taps on the screen
		if (tapingButton.IsPressing) {
			// anim holds the Animator of the circle the player overlaps now. If it is null at tap
			// time, the tap is a miss and the game ends.
			if(anim != null){
				//Raps sound.
				PlayTappingSound();
				//Reference to ObstacleController to trigger function to paly animation
				anim.transform.gameObject.GetComponent<PolygonCollider2D>().isTrigger = false;
                // The circle's collider leaves trigger mode before the fade so the same circle
                // isn't counted again.
                anim.SetTrigger("Fade");
				//Update score
				gameController.score++;
				//Compare the current score with the previous best score on the device. 
				//If the best score is less than the current score -> save the current score as the best score.
				if(gameController.score > PlayerPrefs.GetInt("Highscore")){
					// The best score is saved on each point above it, not at game end, so it stays
					// even if the app is quit mid-game.
					gameController.newRecord = true;
					PlayerPrefs.SetInt("Highscore", gameController.score);
				}
				//To decrement to number of circle displaying on the screen
				gameController.countCircle--;
			}else{
				//Ending sound.
				PlayEndingSound();
				//The case when user misses, ending the game
				playerMovement.endGame = true;
				//Disable this script. So that this action will do only once
				this.enabled = false;
			}
			// The tap is consumed in the same frame, so one tap counts at most once, even when
			// sound is off.
			tapingButton.IsPressing = false;
		}
	}

	/// <summary>
	/// Raises the trigger enter2 d event.
	/// </summary>
	/// <param name="other">Other.</param>
	void OnTriggerEnter2D (Collider2D other)
	{
		// With overlapping circles only the last one entered is kept, and leaving any circle
		// clears it.
		anim = other.gameObject.GetComponent<Animator>();
	}

	/// <summary>
	/// Raises the trigger exit2 d event.
	/// </summary>
	/// <param name="other">Other.</param>
	void OnTriggerExit2D (Collider2D other)
	{
		anim = null;
	}

	
	private void PlayTappingSound(){
		if (MusicButton.SoundEnabled == 0)
			return;
		// The tapping and ending sounds share one AudioSource, so each stops whatever is playing
		// before starting its own clip.
		audioSource.Stop ();
		audioSource.clip = tappingSound;
		audioSource.volume = 0.5f;
		audioSource.Play ();
	}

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
