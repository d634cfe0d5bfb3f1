/*
 * Holds Google Play Games identifiers as compile-time constants that the game's scripts share.
 */
using UnityEngine;

public static class GPGSIds
{
    
	public const string achievement_a = "YOUR_ACHIEVEMENT_A_ID";

    public const string achievement_b = "YOUR_ACHIEVEMENT_B_ID";

    public const string achievement_c = "YOUR_ACHIEVEMENT_C_ID";
    
	public const string achievement_d = "YOUR_ACHIEVEMENT_D_ID";
    
	public const string achievement_e = "YOUR_ACHIEVEMENT_E_ID";

	/// <summary>
	/// GameController reports each final score to this ID, and RankingButton opens the leaderboard
	/// view for it.
	/// </summary>
	public const string leaderboard_leaderboard = "YOUR_LEADERBOARD_ID";
}
