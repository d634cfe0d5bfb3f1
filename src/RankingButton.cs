using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using GooglePlayGames;

/// <summary>
/// Ranking Button component extends from Button class.
/// This class checks for the condition when user presses on ranking button such as show UI leaderboardUI.
/// </summary>
public class RankingButton : Button {

	/// <summary>
	/// Overrides the PointerUp of Button. This is to handle logic when user taps on this RankingButton.
	/// </summary>
	/// <param name="ped">Ped.</param>
	public override void OnPointerUp (PointerEventData ped)
	{
		// The leaderboard is shown through the instance that GPGController activated, under the
		// same id that GameController reports scores to.
		base.OnPointerUp (ped);
		//Show leaderboard
		PlayGamesPlatform.Instance.ShowLeaderboardUI(GPGSIds.leaderboard_leaderboard);
	}

}
