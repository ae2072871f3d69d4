/*
 * Sets up the Play Games platform as the social backend, signs the local user in one second after
 * Start, and lets other code post the best score to a leaderboard and open the leaderboard screen
 * through the lazily cached shared instance.
 */
using UnityEngine;
using GooglePlayGames.BasicApi;
using GooglePlayGames;

public class M_GPGS : MonoBehaviour {

	public static M_GPGS II = null;
	private static readonly PlayGamesClientConfiguration ClientConfiguration = new PlayGamesClientConfiguration.Builder().Build();


	void Start()
	{	
		{
			PlayGamesPlatform.InitializeInstance(ClientConfiguration);
			// recommended for debugging:
			PlayGamesPlatform.DebugLogEnabled = true;
			PlayGamesPlatform.Activate();
			
			// Authenticate is invoked by name one second later, after Activate has made this
			// platform the active social backend.
			Invoke("Authenticate",1);	
		}
	}

	void Authenticate()
	{
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				Debug.Log ("kDebug Authenticated, checking achievements");
			} else {
				Debug.Log ("kDebug Failed to authenticate");
			}
		});
	}


	#region Post Score 
	public void PostScore()
	{
		Social.ReportScore( M_Score.I.BestScore , "YOUR_LEADERBOARD_ID" , PostScoreCallback);
	}

	private void PostScoreCallback (bool success) 
	{
	}
	#endregion

	public void OpenLeadreboardUI()
	{
		Social.ShowLeaderboardUI();
	}
	
	
	public static M_GPGS I
	{
		get
		{
			if(II == null)
			{
				// The first access looks up the scene object named "M_GPGS", so that object must
				// exist; later calls reuse the cached component.
				II = GameObject.Find("M_GPGS").GetComponent<M_GPGS>();
			}
			return II;
		}
	}
}
