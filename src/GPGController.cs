using UnityEngine;
using GooglePlayGames;

/// <summary>
/// GPG controller. 
/// </summary>
public class GPGController : MonoBehaviour {

	/// <summary>
	/// The flag is static so activation and sign-in run once per app run, even when this scene
	/// loads again.
	/// </summary>
	private static bool activated = false;
    /// <summary>
    /// Start code
    /// </summary>
    void Start(){
		// Activate must run before Authenticate and before any Social.ReportScore.
		if (!activated) {
			activated = true;
			PlayGamesPlatform.Activate ();
			// authenticate user:
			Social.localUser.Authenticate((bool success) => {
				if (success){
					// handle success
					Debug.Log("Login successful!");
				}
				else{
					// handle failure to authenticate
					Debug.LogWarning("Failed to sign in with Google Play Games.");
				}
			});
		}
	}

}
