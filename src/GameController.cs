using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GoogleMobileAds.Api;

/// <summary>
/// Actual comtroller of the game.
/// </summary>
public class GameController : MonoBehaviour {

	//Array of colors.
	public Color[] colorArr;
	// The color of the scene when ending game
	public Color endingColor;
	//Array of circle size 1.
	public GameObject[] circleSize1Arr;
	//Array of circle size 2.
	public GameObject[] circleSize2Arr;
	//Array of circle size 3.
	public GameObject[] circleSize3Arr;
	//The component that exposed the method of enlarging and shrinking.
	public PlayerMovement playerMovement;
	//Component used to avoid animation on playing button when returning to playing scene when pressing back button.
	public Image playingButtonPreviousScene;
	//Component used to show the score of user.
	public Text scoreText;
	//Background to be activated or deactivated when ending game.
	public GameObject losingBackground;
	//Component used to restart game when ending.
	public RestartButton restartButton;
	//Show the score on ending game.
	public Text endingScoreText;
	//Show the best score on ending game.
	public Text bestScoreText;
	//Show the new badge when the ending score is the best.
	public Image newBadge;
	//Background to be activated or deactivated when pausing.
	public GameObject pausingBackground;
	//Component used to back to game when pausing.
	public BackButton backButton;
	//Static variable that to let all can check for the game is pausing or not.
	public static bool IsPausing;

	//The current level of the game
	private int level;
	//The number of continous appearance of circle
	private int countSpawning;
	//The number of circle that is displaying in the game
	public int countCircle;
	//The index of circle that is displayed before
	private int indexPreviousCircle;
	//The score of the user
	public int score;
	//Check for the existing of the new best score.
	public bool newRecord;
	// Check for user can escape at the ending game
	private bool CanEscape;

	//Ads
	private InterstitialAd interstitial;
	//Request ending scene animation
	public static bool animationOnBeginingScene = true;
	//The number of time user lost the game
	private static int adCount = 1;

	/// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    void Awake(){
		// The flag is static and outlives scene loads. The first PlayingScene load after it is set
		// true keeps playingButtonPreviousScene and clears the flag. A restart from the losing
		// screen finds it false and destroys the image.
		if (!animationOnBeginingScene) {
			Destroy (playingButtonPreviousScene); 
		} else {
			animationOnBeginingScene = false;
		}
	}

    /// <summary>
    /// Start is called on the frame when a script is enabled just before any of the Update methods is called the first time.
    /// </summary>
    void Start () {
		//Game initialization
		level = 1;
		// countSpawning counts the spawn rounds left in the current level.
		countSpawning = 10; //10 -> 15 -> 20 -> Set hard
		countCircle = 0;
		// Spawn1Circle rejects indices within 1 of this value or exactly 4 away, so a start of 3
		// rules out 2, 3, 4 and 7.
		indexPreviousCircle = 3; //Can be any presenting value
		score = 0;
		newRecord = false;
		// IsPausing is static and survives scene loads, so every new game has to clear it.
		IsPausing = false;
		CanEscape = false;
		//Load ads when this game is the one to show them at its end
		if (adCount % 3 == 0) {
			// adCount starts at 1 and rises once per loss. An interstitial is loaded only for the
			// 3rd, 6th, 9th game and so on.
			RequestInterstitial ();
		}
	}
	
	/// <summary>
	/// Update is called every frame, if the MonoBehaviour is enabled.
	/// </summary>
	void Update () {
		//If user press back button and the game is not at ending.
		if (Input.GetKeyDown (KeyCode.Escape) && !playerMovement.endGame) {
			// Pausing works by deactivating the player and disabling circle Animators.
			// Time.timeScale is left as it is.
			if (!IsPausing) {
				//Activate backgound
				pausingBackground.SetActive(true);
				//Deactivate the player
				playerMovement.gameObject.SetActive(false);
				//Stop the animation of the game circles
				SetActiveAllObstaclesAnimation(false);
			} 
			else {
				//Deactivate backgound
				pausingBackground.SetActive(false);
				//Activate the player
				playerMovement.gameObject.SetActive(true);
				//Start animation of the game circles
				SetActiveAllObstaclesAnimation(true);
			}
			//Pause or continue
			IsPausing = !IsPausing;
		} 
		//If user has lost
		if (playerMovement.endGame == true) {
			//Change color of game's scene
			Camera.main.backgroundColor = endingColor;
			//For the case when user presses back button, it will come back to the BeginingScene.
			if (CanEscape == true && Input.GetKeyDown (KeyCode.Escape)) {
				// This path is open only after the losing screen has set CanEscape. The flag is
				// set before leaving so the next PlayingScene keeps its entry image.
				animationOnBeginingScene = true;
				SceneManager.LoadScene ("BeginingScene");
			}
			//For the case that player has lost, all animations in the game should be deactivated
			if (CanEscape == false) {
				//If the player has grown large enough, the losing background should be activate with appropriate components.
				//The restart button and top score is understandable as code.
				if (playerMovement.gameObject.transform.localScale.x >= 10) {
					// The block is reached when the post-loss growth passes x scale 10, e.g. about
					// 42 frames from 1.7 at 0.2 per frame. CanEscape is set first so the block
					// runs only once.
					CanEscape = true;
					//Activate the losing background
					losingBackground.SetActive (true);
					//Stop the animation of the game circles
					SetActiveAllObstaclesAnimation (false);
					//Show new badge if new score is the best
					newBadge.enabled = newRecord;
					//Show the score of user
					endingScoreText.text = score.ToString();
					//Show the best score
					bestScoreText.text = "BEST: " + PlayerPrefs.GetInt ("Highscore").ToString ();
					//Report the score to the leaderboard
					Social.ReportScore(score, GPGSIds.leaderboard_leaderboard , (bool success) => {
						if (success) {
							// handle success
							Debug.Log("Report score successfully");
						}
						else {
							// handle faiure
							Debug.Log("Failed to report score");
						}
					});
					//Deactivate the player
					playerMovement.gameObject.SetActive(false);
					//Show ads when lose the game # 3n
					if (adCount % 3 == 0 && interstitial.IsLoaded ()) {
						// interstitial exists only when Start saw adCount % 3 == 0. adCount
						// changes only after this check, so the left side of && guards the call on
						// interstitial.
						interstitial.Show ();
						Debug.Log ("INTERSTITIAL SHOWED");
					}
					//Increase the number of time user loses
					adCount++;
				}
			}

		}
		//Check for conditions to spawn new circles in the game
		if (countCircle <= 0 && countSpawning == 0) {
			// A level ends when its rounds are used up and every circle is gone. After level 3 the
			// cycle goes back to 1 and Time.timeScale rises by 0.1, e.g. 1.0 → 1.1 → 1.2.
			// Time.timeScale is global and persists across scene loads.
			level++;
			//For continous appearance until the game is loss
			if (level > 3){
				Time.timeScale += 0.1f;
				level = 1;
			}
			switch (level) {
				case 1:
					countSpawning = 10;
					break;
				case 2:
					countSpawning = 15;
					break;
				case 3:
					countSpawning = 20;
					break;
			}
		} else if (countCircle <= 0) {
			// A new round spawns only once countCircle is back to 0. Level 1 passes false, so its
			// circles never get the HaveAnimation trigger.
			switch(level){
				case 1:
					SpawnOnLevel1(false);
					break;
				case 2:
					SpawnOnLevel2(true);
					break;
				case 3:
					SpawnOnLevel3(true);
					break;
			}
			// This counts rounds, not circles: a round of two or three circles uses up one.
			countSpawning--;
		}
		//Display score
		scoreText.text = score.ToString ();
	}

	/// <summary>
	/// Spawn1s the circle.
	/// </summary>
	/// <param name="circleArr">Circle arr.</param>
	/// <param name="haveAnimation">If set to <c>true</c> have animation.</param>
	void Spawn1Circle(GameObject[] circleArr, bool haveAnimation){
		//Generate random until the random index is valid
		int randomIndex;
		// The loop rerolls while the index is within 1 of the previous one or exactly 4 away. If
		// every index of circleArr is rejected, the loop never ends.
		do{
			randomIndex = Random.Range(0, circleArr.Length);
		}while (Mathf.Abs(randomIndex - indexPreviousCircle) <= 1 || Mathf.Abs(randomIndex-indexPreviousCircle) == 4);

		//Check for changing size of player and call this function in the PlayMovement
		if (indexPreviousCircle < randomIndex) {
			// A higher index than before makes the player grow; an equal or lower index makes it
			// shrink.
			playerMovement.IsEnlarging = true;
		} else {
			playerMovement.IsEnlarging = false;
		}
		//Initialize new circle
		GameObject g = (GameObject)GameObject.Instantiate(circleArr[randomIndex], Vector3.zero, Quaternion.identity);

		//Spawn new color
		int randomColorIndex = Random.Range (0, colorArr.Length);
		// One random color per round is shared by the new circles and the score text.
		g.GetComponent<SpriteRenderer>().color = colorArr[randomColorIndex];
		scoreText.color = colorArr [randomColorIndex];

		//For animation
		if (haveAnimation) {
			g.GetComponent<Animator>().SetTrigger("HaveAnimation");
			if (randomIndex > indexPreviousCircle){
				// Enlarge is set opposite to IsEnlarging: while the player grows, the circle
				// animates with Enlarge false.
				g.GetComponent<Animator>().SetBool("Enlarge", false);
			}
			else {
				g.GetComponent<Animator>().SetBool("Enlarge", true);
			}
		}
		//Update state of new circle
		indexPreviousCircle = randomIndex;
		// PlayerController lowers countCircle again on each successful tap.
		countCircle++;	
	}

	/// <summary>
	/// Spawn2s the circle.
	/// </summary>
	/// <param name="circleArr">Circle arr.</param>
	/// <param name="haveAnimation">If set to <c>true</c> have animation.</param>
	void Spawn2Circle(GameObject[] circleArr, bool haveAnimation){
		//Always find the exact index, if the index is in the array, just ignore
		int randomFirstIndex = circleArr.Length - 1 - indexPreviousCircle;
		// The pick starts from the mirror of the previous index, and a mirror exactly 2 away is
		// pushed one step further out. E.g. with 5 entries and previous 1, the mirror 3 becomes 4,
		// and the pair is 4 and 3.
		if (Mathf.Abs(randomFirstIndex - indexPreviousCircle) == 2) {
			if (randomFirstIndex > indexPreviousCircle) {
				randomFirstIndex++;
			} else {
				randomFirstIndex--;
			}
		}
		// The pair also uses randomFirstIndex - 1, so an index of 0 is lifted to 1. E.g. with 5
		// entries and previous 3, the mirror 1 is pushed to 0 and then back to 1.
		if (randomFirstIndex - 1 < 0) {
			randomFirstIndex++;
		}

		//Check for changing size of player and call this function in the PlayMovement
		if (indexPreviousCircle < randomFirstIndex) {
			playerMovement.IsEnlarging = true;
		} else {
			playerMovement.IsEnlarging = false;
		}

		//Initialize new circle
		GameObject g = (GameObject)GameObject.Instantiate(circleArr[randomFirstIndex], Vector3.zero, Quaternion.identity);
		GameObject g2 = (GameObject)GameObject.Instantiate(circleArr[randomFirstIndex - 1], Vector3.zero, Quaternion.identity);

		//Spawn new color
		int randomColorIndex = Random.Range (0, colorArr.Length);
		g.GetComponent<SpriteRenderer>().color = colorArr[randomColorIndex];
		g2.GetComponent<SpriteRenderer>().color = colorArr[randomColorIndex];
		scoreText.color = colorArr [randomColorIndex];

		//For animation
		if (haveAnimation) {
			g.GetComponent<Animator>().SetTrigger("HaveAnimation");
			g2.GetComponent<Animator>().SetTrigger("HaveAnimation");
			if (randomFirstIndex > indexPreviousCircle){
				g.GetComponent<Animator>().SetBool("Enlarge", false);
				g2.GetComponent<Animator>().SetBool("Enlarge", false);
			}
			else {
				g.GetComponent<Animator>().SetBool("Enlarge", true);
				g2.GetComponent<Animator>().SetBool("Enlarge", true);
			}
		}

		//Update state of new circle
		indexPreviousCircle = randomFirstIndex;
		// Two circles are counted, so both must be tapped before the next round.
		countCircle += 2;
		
	}

	/// <summary>
	/// Spawn3s the circle.
	/// </summary>
	/// <param name="circleArr">Circle arr.</param>
	/// <param name="haveAnimation">If set to <c>true</c> have animation.</param>
	void Spawn3Circle(GameObject[] circleArr, bool haveAnimation){
		//Always find the exact index, if the index is in the array, just ignore
		int randomFirstIndex = 2;
		// By default the set uses indices 2, 1 and 0. After index 0 it starts at Length - 1, which
		// for a three-entry array is 2 again.
		if (indexPreviousCircle == 0) {
			randomFirstIndex = circleArr.Length - 1; //This is only available for the case 3 circles
		}

		//Initialize new circle
		GameObject g = (GameObject)GameObject.Instantiate(circleArr[randomFirstIndex], Vector3.zero, Quaternion.identity);
		GameObject g2 = (GameObject)GameObject.Instantiate(circleArr[randomFirstIndex - 1], Vector3.zero, Quaternion.identity);
		// randomFirstIndex must be at least 2 for this index to stay in range.
		GameObject g3 = (GameObject)GameObject.Instantiate(circleArr[randomFirstIndex - 2], Vector3.zero, Quaternion.identity);

		//Spawn new color
		int randomColorIndex = Random.Range (0, colorArr.Length);
		g.GetComponent<SpriteRenderer>().color = colorArr[randomColorIndex];
		g2.GetComponent<SpriteRenderer>().color = colorArr[randomColorIndex];
		g3.GetComponent<SpriteRenderer>().color = colorArr[randomColorIndex];
		scoreText.color = colorArr [randomColorIndex];

		//For animation
		if (haveAnimation) {
			g.GetComponent<Animator>().SetTrigger("HaveAnimation");
			g2.GetComponent<Animator>().SetTrigger("HaveAnimation");
			g3.GetComponent<Animator>().SetTrigger("HaveAnimation");
			if (randomFirstIndex > indexPreviousCircle){
				g.GetComponent<Animator>().SetBool("Enlarge", false);
				g2.GetComponent<Animator>().SetBool("Enlarge", false);
				g3.GetComponent<Animator>().SetBool("Enlarge", false);
				// Unlike the one- and two-circle spawns, IsEnlarging changes here only when
				// haveAnimation is true; level 3 always passes true.
				playerMovement.IsEnlarging = true;
			}
			else {
				g.GetComponent<Animator>().SetBool("Enlarge", true);
				g2.GetComponent<Animator>().SetBool("Enlarge", true);
				g3.GetComponent<Animator>().SetBool("Enlarge", true);
				playerMovement.IsEnlarging = false;
			}
		}
			
		//Update state of new circle	
		indexPreviousCircle = randomFirstIndex;
		// Three circles are counted, so all three must be tapped before the next round.
		countCircle += 3;
	}

	/// <summary>
	/// Spawns number of circle on level1.
	/// </summary>
	/// <param name="haveAnimation">If set to <c>true</c> have animation.</param>
	void SpawnOnLevel1(bool haveAnimation){
		Spawn1Circle (circleSize1Arr, haveAnimation);
	}

	/// <summary>
	/// Spawns number of circle on level 2
	/// </summary>
	/// <param name="haveAnimation">If set to <c>true</c> have animation.</param>
	void SpawnOnLevel2(bool haveAnimation){
		//Generate random circle number between 1 and 2
		if (Random.Range (0, 2) == 1 && indexPreviousCircle != 2) {
			// A pair is possible only when the previous index isn't 2; otherwise, and on a lost
			// coin flip, one circle spawns.
			Spawn2Circle(circleSize2Arr, haveAnimation);
		}
		else {
			Spawn1Circle(circleSize2Arr, haveAnimation);
		}
	}

	/// <summary>
	/// Spawns number of circle on level 3
	/// </summary>
	/// <param name="haveAnimation">If set to <c>true</c> have animation.</param>
	void SpawnOnLevel3(bool haveAnimation){
		// A three-circle set follows only a circle at either end of circleSize3Arr. Otherwise
		// level 3 falls back to the level 2 choice, drawing from circleSize2Arr.
		if (indexPreviousCircle == 0 || indexPreviousCircle == circleSize3Arr.Length - 1) {
			Spawn3Circle(circleSize3Arr, haveAnimation);
		}
		else {
			SpawnOnLevel2(haveAnimation);
		}
	}

	/// <summary>
	/// Sets all obstacle encompass with circle tag to active or deactive the animation.
	/// </summary>
	/// <param name="state">If set to <c>true</c> state.</param>
	void SetActiveAllObstaclesAnimation(bool state){
		// This covers every object tagged Circle, including ones that are fading, and each must
		// have an Animator.
		GameObject[] obstacleArr = GameObject.FindGameObjectsWithTag ("Circle");
		foreach (GameObject curObstacle in obstacleArr) {
			curObstacle.GetComponent<Animator>().enabled = state;
		}
	}

	//Ads
	public void RequestInterstitial(){
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

		//Create an interstitial.
		this.interstitial = new InterstitialAd (adUnitId);
		AdRequest request =  new AdRequest.Builder()
			.AddTestDevice("YOUR_TEST_DEVICE_ID")
				.Build();
		// Loading starts at game start so the ad has the whole game to arrive. Show is skipped if
		// the ad isn't loaded yet.
		this.interstitial.LoadAd(request);

		Debug.Log ("INTERSTITIAL REQUESTED");
	}
}
