using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class M_Score : MonoBehaviour
{
	public Transform AddScoreCont;
	public Transform diamondMoveAnimPos;
	public Text AddedScoreTextPrefab;
	public Text gameOverTotalDiamondText;
	public Text[] ScoreTexts;
	public Text[] BestScoreText;
	public Text[] TotalDiamondText;

	public Text[] levelCurrentText;
	public Text[] levelNextText;

	public RectTransform[] percentImage;
	public Text percentText_00;
	private Vector2 percentSize;

	public int lastPercent;

	private string[] comboTextArray = new string[]{"Perfect!",
		"Wonderful!",
		"Marvelous!",
		"Gorgeous!" ,
		"Fantastic!",
		"Awesome!" ,
		"Spectacular!" ,
		"Great!" ,
		"Splendid!" ,
		"Terrific!",
		"Fabulous!",
		"Smooth!" ,
		"Awesome!",
		"Exquisite!",
		"Amazing!",
		"Unstoppable!",
		"God job!",
		"Yeah!",
		"Wow!" 
	};

	public static M_Score II;

	public int TotalDiamond {
		get {
			return PlayerPrefs.GetInt ("TotalDiamond", 0);
		}
		set {
			PlayerPrefs.SetInt ("TotalDiamond", value);

			foreach (Text item in TotalDiamondText) {
				item.text = value.ToString ();
			}

		
		}
	}


	public int LastGameTotalDiamond {
		get {
			return PlayerPrefs.GetInt ("LastGameTotalDiamond", 0);
		}
		set {
			PlayerPrefs.SetInt ("LastGameTotalDiamond", value);
		}
	}


	public int Score {
		get {
			return PlayerPrefs.GetInt ("Score", 0);
		}
		set {
			PlayerPrefs.SetInt ("Score", value);


			// BestScore is only ever raised here, so setting Score back to 0 keeps the best.
			if (value > BestScore)
				BestScore = value;




			foreach (Text item in ScoreTexts) {
				item.text = value.ToString ();
			}
		}
	}

	public int BestScore {
		get {
			return PlayerPrefs.GetInt ("BestScore", 0);
		}
		set {
			PlayerPrefs.SetInt ("BestScore", value);

			foreach (Text item in BestScoreText) {
				item.text = "Best : " + value.ToString ();
			}

		}


	}


	public int Level {
		get {
			return PlayerPrefs.GetInt ("Level", -99);
		}
		set {
			PlayerPrefs.SetInt ("Level", value);	
		}
	}





	/// <summary>
	/// Gives 0 for levels 0 to 4; above that, (Level + 5) / 10 is integer division. Level 5 gives
	/// 10/10 = 1, then sqrt 1 + 1 = 2, log10 = 0.301, times 10 rounds to 3, minus 2 gives 1. Level
	/// 15 gives 2, then sqrt 2 + 1 ≈ 2.414, log10 ≈ 0.383, times 10 rounds to 4, so 2.
	/// </summary>
	public int LevelAddCircle {
		get {

			if (Level >= 0 && Level <= 4)
				return 0;

			else
				return -2 + Mathf.RoundToInt (Mathf.Log10 (Mathf.Sqrt ((Level + 5) / 10) + 1) * 10);

		}
	}



	public int LevelDifficultyScore {

		// determine score according to game time
		get {

			if (Level >= 1 && Level <= 2) {
			
				return Level;
			
			}


			float speedShareAccuracy = 2.5f;


			// gameStartTime has to be set when a round begins, because the multiplier grows with
			// the time elapsed since then.
			float gameDuration = Time.time - gameStartTime;


			if (gameDuration < 20)
				speedShareAccuracy = 2f;

			else if (gameDuration >= 20 && gameDuration < 30)
				speedShareAccuracy = 3f;

			else if (gameDuration >= 30 && gameDuration < 40)
				speedShareAccuracy = 5f;

			else if (gameDuration >= 40 && gameDuration < 45)
				speedShareAccuracy = 6.1f;

			else if (gameDuration >= 45 && gameDuration < 50)
				speedShareAccuracy = 7.3f;

			else if (gameDuration >= 50 && gameDuration < 55)
				speedShareAccuracy = 8.6f;

			else if (gameDuration >= 55)
				speedShareAccuracy = 10f;




			// For example, Level 9 at 35 s uses 5, so round(3 × 5) + 1 = 16.
			return Mathf.RoundToInt (Mathf.Sqrt (Level) * speedShareAccuracy) + 1;

		}
	}


	public void AddScore (int s)
	{
		
		Score = Score + s;
	}


	public void AddScore (int s, Vector3 beginPos, bool isComboHit)
	{
		AddScore (s);

		// The popup starts 2 units above beginPos at zero scale, tilted by a random whole angle
		// from -60 to 59 degrees.
		Text t = Instantiate (AddedScoreTextPrefab, AddScoreCont);

		t.text = "+" + s;
		t.transform.position = beginPos + new Vector3 (0, 2, 0);
		t.transform.localScale = new Vector3 (0, 0, 0);
		t.transform.localEulerAngles = new Vector3 (0, 0, Random.Range (-60, 60));

		// A combo hit shows the number on the first child and puts a random praise word on the
		// main text; the child pops in after 0.1 s.
		if (isComboHit) {
			t.transform.GetChild (0).gameObject.SetActive (true);
			t.transform.GetChild (0).GetComponent<Text> ().text = "+" + s;
			t.text = comboTextArray [Random.Range (0, comboTextArray.Length)];

			iTween.MoveFrom (t.transform.GetChild (0).gameObject, iTween.Hash ("position", new Vector3 (0, 0, 0), "time", 0.2f, "delay", 0.1f, "islocal", true, "easetype", iTween.EaseType.spring));
			iTween.ScaleFrom (t.transform.GetChild (0).gameObject, iTween.Hash ("scale", new Vector3 (0, 0, 0), "time", 0.2f, "delay", 0.1f, "islocal", true, "easetype", iTween.EaseType.spring));
			iTween.RotateFrom (t.transform.GetChild (0).gameObject, iTween.Hash ("rotation", new Vector3 (0, 0, Random.Range (-30, 30)), "time", 0.2f, "delay", 0.1f, "islocal", true, "easetype", iTween.EaseType.spring));
		} else {
			t.transform.GetChild (0).gameObject.SetActive (false);
		}

		// In the first 0.25 s the popup turns upright, grows to double size and rises 8.5 units.
		// From 0.25 s it drifts to a random local x and shrinks to half over 1.2 s, while alpha
		// fades from 0.55 s to 1.35 s, ahead of the 1.5 s Destroy.
		iTween.RotateTo (t.gameObject, iTween.Hash ("rotation", new Vector3 (0, 0, 0), "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo (t.gameObject, iTween.Hash ("scale", new Vector3 (2, 2, 2), "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (t.gameObject, iTween.Hash ("position", beginPos + new Vector3 (0, 8.5f, 0), "time", 0.25f, "islocal", false, "easetype", iTween.EaseType.linear));

		iTween.MoveTo (t.gameObject, iTween.Hash ("position", new Vector3 (Random.Range (-400, 400), 0, 0), "time", 1.2f, "delay", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeOutSine));
		iTween.ScaleTo (t.gameObject, iTween.Hash ("scale", new Vector3 (1, 1, 1) * 0.5f, "time", 1.2f, "delay", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeOutSine));
		iTween.ColorTo (t.gameObject, iTween.Hash ("a", 0, "time", 0.8f, "delay", 0.55f, "islocal", true, "easetype", iTween.EaseType.linear));


		// The fade reuses the first outline's colour for two outlines on both the text and its
		// child, so each of them needs at least two Outline components.
		Color c = t.GetComponents<Outline> () [0].effectColor;
		iTween.ValueTo (t.gameObject, iTween.Hash ("from", 1, "to", 0, "time", 0.8f, "delay", 0.55f, "easetype", iTween.EaseType.linear, "onUpdate", (System.Action<float>)((float newVal) => {
			t.GetComponents<Outline> () [0].effectColor = new Color (c.r, c.g, c.b, newVal);
			t.transform.GetChild (0).GetComponents<Outline> () [0].effectColor = new Color (c.r, c.g, c.b, newVal);

			t.GetComponents<Outline> () [1].effectColor = new Color (c.r, c.g, c.b, newVal);
			t.transform.GetChild (0).GetComponents<Outline> () [1].effectColor = new Color (c.r, c.g, c.b, newVal);
		})));

		Destroy (t.gameObject, 1.5f);




	}

	public float gameStartTime;

	public IEnumerator GameOverScoreCounter (float _time, float _delay)
	{

		foreach (Text item in ScoreTexts) {
			item.text = string.Empty;
		}
		yield return new WaitForSeconds (_delay);

		// The value is cached because the tween callback overwrites Score on every step.
		int cacheScore = Score;

		iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", cacheScore, "time", _time, "easetype", iTween.EaseType.easeInSine, "onUpdate", (System.Action<float>)((float fakeScore) => {
			Score = (int)fakeScore;

		})));			


		yield return new WaitForSeconds (_time);
		// Sets the exact total once the tween ends, since each update truncates the tweened float
		// to an int.
		Score = cacheScore;

	}

	public int WhitePointCombo = 1;

	public void ResetScore ()
	{

		// Stops any running GameOverScoreCounter so it cannot write Score after the reset.
		StopAllCoroutines ();
		StartCoroutine (ResetScoreIE ());
	}

	private IEnumerator ResetScoreIE ()
	{
		// Destroy only takes effect at frame end, so the count-up tween could still write Score
		// this frame; zeroing therefore waits until it is gone.
		foreach (iTween it in gameObject.GetComponents<iTween>()) {
			Destroy (it);
		}
		yield return new WaitForEndOfFrame ();
		Score = 0;
		WhitePointCombo = 1;
	}

	public void LevelUIRefresh ()
	{
		levelCurrentText [0].text = Level.ToString ();
		levelNextText [0].text = (Level + 1).ToString ();

		levelCurrentText [1].text = Level.ToString ();
		levelNextText [1].text = (Level + 1).ToString ();
	}

	public void LevelUIProgressionReset ()
	{
		percentImage [0].sizeDelta = new Vector2 (0, percentSize.y);
		percentImage [1].sizeDelta = new Vector2 (0, percentSize.y);
		percentText_00.text = "0% Completed";
	}

	public void LevelUIProgression (int totalBoxCount, int currentBoxCount)
	{

		float levelProgressionWEAddCircle = 100f / (LevelAddCircle + 1);
		// Each broken circle is worth 100 / (LevelAddCircle + 1) percent, plus the cleared share
		// of boxes in the current circle. With LevelAddCircle 1, one broken circle, 10 boxes and 6
		// left: 50 + (11 − 6) / 10 × 50 = 75%.
		float newProgression = (100f * M_Game.I.brokenCircleCount / (LevelAddCircle + 1)) + (((float)((totalBoxCount + 1) - (currentBoxCount)) / totalBoxCount) * levelProgressionWEAddCircle);

		percentImage [0].sizeDelta = new Vector2 (percentSize.x * newProgression * 0.01f, percentSize.y);
		percentImage [1].sizeDelta = new Vector2 (percentSize.x * newProgression * 0.01f, percentSize.y);


		lastPercent = Mathf.RoundToInt (newProgression);
		percentText_00.text = lastPercent + "% Completed";
	}

	public static M_Score I {
		get {

			if (II == null) {
				II = GameObject.Find ("M_Score").GetComponent<M_Score> ();

				// On first launch this seeds Level 1 and zero scores, so Level does not stay at
				// its -99 default.
				if (PlayerPrefs.GetInt ("firstopen", 0) == 0) {
					II.Level = 1;
					II.Score = 0;
					II.BestScore = 0;
					PlayerPrefs.SetInt ("firstopen", 1);



				}

				II.BestScore = II.BestScore;
				II.Score = II.Score;

				II.percentSize = II.percentImage [0].sizeDelta;
			}

			return II;


		}
	}



	void Awake ()
	{

		// These self-assignments run the setters, which write the stored values into their Text
		// fields at startup.
		BestScore = BestScore;
		Score = Score;
		TotalDiamond = TotalDiamond;
	}
}
