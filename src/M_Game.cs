/*
 * Runs the round loop of a rotating-circle game. Start sorts and indexes the box prefabs.
 * StartGame resets per-round state, clears old circles and calls BuildCircleScene, which spends a
 * difficulty budget on boxes, lays them into ten-slot CircleCont rings with one WhiteBox each, and
 * finishes with a ring of BoxBlack. Drags rotate gameCircleCont while a round runs. GameOverIE and
 * LevelUpIE set the static isGameover, destroy the character, switch scenes through M_Menu, and
 * lead to ContinueGame or back into StartGame. aligmentAngle and selectedArcColor persist between
 * builds.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class M_Game : MonoBehaviour {

	/// <summary>
	/// Starts true. StartGame and ContinueGame clear it, and GameOverIE and LevelUpIE set it. While
	/// true, drag rotation and pause handling do nothing.
	/// </summary>
	public static bool isGameover = true;

	public Character[] characterPrefabs;

	public Transform collectedDiamondCont;
	public Transform gameCircleCont;

	public CircleCont circleContPrefab;
	/// <summary>
	/// Start sorts this array by difficultyScore and writes each element's position into
	/// boxArrayIndex. BuildCircleScene relies on boxPrefab[boxArrayIndex] being that same prefab.
	/// </summary>
	public Box[] boxPrefab;
	public BoxBlack boxBlackPrefab;
	public WhiteBox whiteBoxPrefab;

	public GameObject[] ballExposionPartsPrefabs;
	public GameObject[] arc_00_BrokenPrefabs;

	public GameObject whitePointContPrefab;
	public GameObject diamondContPrefab;

	public SpriteRenderer gredientSpriteRenderer;
	public UnityEngine.UI.Image[] gameOverGredientImages;

	public Button scene_04_RewardedVideoButtonImage;

	public Button[] buttonScene_09_RewardedVideo;
	public Button[] buttonScene_09_FreeGift;

	public int brokenCircleCount = 0;
	/// <summary>
	/// Holds the highest boxLevelIndex among the prefabs. BuildCircleScene compares it with Level
	/// to pick its selection mode.
	/// </summary>
	public int maxBoxLevelIndex = 1;

	public Text levelCompletedText;
	public ParticleSystem levelCompleteParticle;
	public GameObject whitePointContFake;
	public static Color selectedArcColor;

	/// <summary>
	/// Copied from settings on every StartGame. It multiplies the drag delta, so its sign sets
	/// which way the circles turn.
	/// </summary>
	public int controlDirection;

	public bool isContinueRewardedVideoWatched = false;

	/// <summary>
	/// Both pickup counters are rerolled in StartGame and carry across all circles of one build.
	/// </summary>
	int nextPickupBoxCount;
	int boxCount;

	/// <summary>
	/// StartGame never resets this, so the previous build's last angle also constrains the first
	/// rotated circle of the next build.
	/// </summary>
	int aligmentAngle;

	void Start () {
		boxPrefab = boxPrefab.OrderBy(qq => qq.difficultyScore).ToArray();
		for (int ii = 0; ii < boxPrefab.Length; ii++) {
			boxPrefab[ii].boxArrayIndex = ii;
		}
		// Needs at least one prefab, because ElementAt(0) on an empty sequence throws.
		maxBoxLevelIndex = boxPrefab.OrderByDescending(qq => qq.boxLevelIndex).Select(qq => qq.boxLevelIndex).ElementAt(0);

		SetUIColor ();
		Application.targetFrameRate = 60;
		M_Menu.I.ChooseScene(10, -1, -1, -1, -1);
	}

	public void StartDelayed(){
		M_Menu.I.ChooseScene(6, -1, -1, -1, -1);
		StartGame(true, "mainmenu");
		Character.I.ResetBallPosition ();
	}

	void OnEnable () {
		FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
	}

	void OnDisable () {
		FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
	}

	void FingerGestures_OnFingerDragMove (int fingerIndex, Vector2 fingerPos, Vector2 delta) {
		// Only finger 0 counts, only during an active round, only with circles present, and only
		// on scene 7 with no second scene selected.
		if (!isGameover && fingerIndex == 0 && gameCircleCont.childCount > 0 && M_Menu.SelectedSN00 == 7 && M_Menu.SelectedSN01 == -1) {
			// A drag across the full screen width turns the container 270 degrees. For example, on
			// a 1080-pixel-wide screen a 108-pixel drag turns it 27 degrees, times
			// controlDirection.
			gameCircleCont.transform.localEulerAngles += new Vector3 (0, 0, controlDirection * delta.x * 270 / Screen.width);
		}
	}

	public void MainMenuDragToPlay () {
		M_Menu.I.ChooseScene(7, -1, -1, -1, -1);
	}

	public void MainMenuDragToPlayNewLevel () {
		M_Menu.I.ChooseScene(7, -1, -1, -1, -1);
	}

	public void GameoverTapToRestart () {
		M_Menu.I.ChooseScene(6, -1, -1, -1, -1);
		StartGame(true, "mainmenu");
	}

	public void StartGame (bool isResetScore, string scene) {
		controlDirection = M_Settings.I.ControlDirection;

		// Integer Random.Range excludes its max, so nextPickupBoxCount is 3 or 4 and boxCount is 0
		// to 2. The counters therefore start one to four apart.
		nextPickupBoxCount = UnityEngine.Random.Range(3, 5);
		boxCount = UnityEngine.Random.Range(0, 3);

		SetUIColor();

		brokenCircleCount = 0;

		gameCircleCont.transform.localEulerAngles = new Vector3(90f, -180f, 36f);
		M_Score.I.LevelUIRefresh();
		M_Score.I.LevelUIProgressionReset();

		// LevelUpIE passes false, so score, diamonds and the continue flag survive across levels.
		if (isResetScore) {
			M_Score.I.ResetScore();
			M_Score.I.LastGameTotalDiamond = 0;
			isContinueRewardedVideoWatched = false;
			M_Score.I.gameStartTime = Time.time;
		}

		// The particle gradient uses the palette for Level + 1 rather than the current level.
		ParticleSystem.MinMaxGradient particleColor = new ParticleSystem.MinMaxGradient(M_Color.I.GetColor(0, M_Score.I.Level + 1), M_Color.I.GetColor(1, M_Score.I.Level + 1));
		ParticleSystem.MainModule main = levelCompleteParticle.main;
		main.startColor = particleColor;

		foreach (GameObject go in GameObject.FindGameObjectsWithTag("BallExposionParts")) {
			Destroy(go);
		}

		isGameover = false;
		// Runs before BuildCircleScene, so circles from the previous round are not kept alongside
		// the new ones.
		DeleteCircleScene();

		// Any string other than these two leaves the menu scene unchanged.
		if (scene == "mainmenu") {
			M_Menu.I.ChooseScene(6, -1, -1, -1, -1);
		} else if (scene == "gamebegin") {
			M_Menu.I.ChooseScene(7, 8, -1, -1, -1);
		}

		Character.I.StartGame();
		BuildCircleScene();

		// LevelUpIE grows the container to scale 9, and this returns it to 1.
		iTween.ScaleTo(gameCircleCont.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.1f, "easetype", iTween.EaseType.spring));

		// Undoes the kinematic freeze that OnApplicationPause can apply and clears any leftover
		// motion.
		Character.I.rb.isKinematic = false;
		Character.I.rb.velocity = new Vector2 (0, 0);
		Character.I.BallEffectRefresh ();
	}

	public void GameOver () {
		StartCoroutine(GameOverIE());
	}

	public IEnumerator GameOverIE () {
		isGameover = true;

		M_Audio.I.PlayOneShot (AudioEventName.WallHit);
		M_Audio.I.PlayOneShot (AudioEventName.GameOver);

		foreach (Box box in FindObjectsOfType<Box>()) {
			box.boxChildBlackMC_00.enabled = true;
		}

		foreach (BoxBlack box in FindObjectsOfType<BoxBlack>()) {
			box.boxBlackChildBlackMC_00.enabled = true;
		}

		// Each piece is pushed along a random direction with x from -20 to 19 and y from 0 to 19,
		// so it never points downward. When both values come out 0, the normalized vector is zero
		// and that piece gets no force.
		GameObject exposionPart = Instantiate(ballExposionPartsPrefabs[0]);
		exposionPart.transform.position = Character.I.transform.position;

		foreach (Transform exposionPiece in exposionPart.transform) {
			exposionPiece.GetComponent<Rigidbody>().AddForce(new Vector2 (UnityEngine.Random.Range(-20, 20), UnityEngine.Random.Range(0, 20)).normalized * 250);
		}

		M_Score.I.WhitePointCombo = 1;
		Character.I.BallEffectRefresh ();
		Destroy(Character.I.gameObject);

		if (M_Settings.I.VibroOnOff) {
			Vibration.Vibrate (500);
		}

		M_GPGS.I.PostScore ();

		iTween.PunchRotation(Camera.main.gameObject, iTween.Hash("amount", new Vector3(5, 5, 5), "time", 0.4f));

		yield return new WaitForSeconds(0.5f);

		// A continue is offered only when the score beats half the best score, a rewarded ad is
		// available, and no continue has been taken this game. For example, with best 40 and score
		// 25, 25 > 20 shows scene 5.
		if (M_Score.I.BestScore*0.5f < M_Score.I.Score && M_Heyzap.I.HZIncentivizedAdIsAvailable() && !isContinueRewardedVideoWatched) {
			M_Menu.I.ChooseScene(5, -1, -1, -1, -1);
		} else {
			GotoGameOverScene ();
		}
	}

	public void GotoGameOverScene (){
		Camera.main.transform.eulerAngles = new Vector3 (30, 0, 0);
		M_Menu.I.ChooseScene(9, -1, -1, -1, -1);
		M_Score.I.StartCoroutine(M_Score.I.GameOverScoreCounter(1f, 0.25f));
		M_Heyzap.I.GameOverInterstitialShow();

		if (M_Score.I.LastGameTotalDiamond > 0) {
			int shownDiamond = 0;
			// The count runs from the old total to the new one at 0.1 s per diamond, capped at
			// 0.75 s. For example, 5 diamonds take 0.5 s and 12 take 0.75 s.
			iTween.ValueTo(gameObject, iTween.Hash("from", (M_Score.I.TotalDiamond - M_Score.I.LastGameTotalDiamond), "to", M_Score.I.TotalDiamond, "time", Mathf.Clamp((M_Score.I.LastGameTotalDiamond * 0.1f), 0, 0.75f), "easetype", iTween.EaseType.linear, "onUpdate", (System.Action<float>)((float newVal) => {
				M_Score.I.gameOverTotalDiamondText.text = ((int)newVal).ToString();

				// The text pulses once for each whole-number step, not on every tween update.
				if (shownDiamond != (int)newVal){
					shownDiamond = (int)newVal;
					iTween.PunchScale(M_Score.I.gameOverTotalDiamondText.gameObject, iTween.Hash("amount", new Vector3(1.025f, 1.025f, 1.025f), "time", 0.09f));
				}
			})));
		}
	}

	/// <summary>
	/// Keeps the existing circles and score and only revives the ball.
	/// </summary>
	public void ContinueGame () {
		M_Menu.I.ChooseScene(7, 8, -1, -1, -1);

		isGameover = false;

		foreach (GameObject go in GameObject.FindGameObjectsWithTag("BallExposionParts")) {
			Destroy(go);
		}

		Character.I.StartGame();
		Character.I.rb.isKinematic = false;
		Character.I.rb.velocity = new Vector2 (0, 0);

		// Needs at least one WhiteBox still under the container, or box is null and the next line
		// throws.
		WhiteBox box = gameCircleCont.GetComponentInChildren<WhiteBox>();

		float notWhiteBoxAngle = box.transform.parent.localEulerAngles.z;
		float parentAngle = box.GetComponentInParent<CircleCont>().transform.localEulerAngles.z;
		// Cancels the white slot's own angle and its circle's angle so that gap faces the ball.
		// For example, slot 72 in a circle at 16 gives z = -268.
		gameCircleCont.transform.localEulerAngles = new Vector3(90, 0, -180 - notWhiteBoxAngle - parentAngle);
	}

	void BuildCircleScene () {
		int cAngle;

		int circleCount = M_Score.I.LevelAddCircle + 1;
		int diffScore = M_Score.I.LevelDifficultyScore;
		List<int> usedBoxArrayIndexes = new List<int> ();
		// Draws boxes until the remaining budget is 1 or less. In the first branch ii is the
		// boxLevelIndex drawn from, and each reachable ii needs a prefab with nonzero difficulty,
		// or ElementAt on an empty list throws. The second branch never picks sorted position 0.
		for (int ii = 1; diffScore > 1; ) {
			if (maxBoxLevelIndex > M_Score.I.Level) {
				List <Box> selectBoxList = boxPrefab.Where(qq => qq.difficultyScore != 0 && qq.boxLevelIndex == ii).ToList ();
				Box selectedBox = selectBoxList.ElementAt(UnityEngine.Random.Range(0, selectBoxList.Count()));
				usedBoxArrayIndexes.Add (selectedBox.boxArrayIndex);
				diffScore -= selectedBox.difficultyScore;
			} else {
				List <Box> selectBoxList = boxPrefab.Where(qq => qq.difficultyScore != 0).OrderBy(qq => qq.boxArrayIndex).ToList ();
				Box selectedBox = selectBoxList.ElementAt(UnityEngine.Random.Range(1, selectBoxList.Count()));
				usedBoxArrayIndexes.Add (selectedBox.boxArrayIndex);
				diffScore -= selectedBox.difficultyScore;
			}

			// Caps the draw at 6.5 boxes per circle, which always fits the nine non-white slots
			// each circle has. For example, one circle stops at 7 boxes and two circles at 13.
			if (usedBoxArrayIndexes.Count >= 6.5f * circleCount) {
				break;
			}

			ii++;
			// For example, at Level 4 ii runs 1, 2, 3 and then is redrawn from 1 to 3. At Level 1,
			// Range(1, 1) returns 1.
			if (ii >= M_Score.I.Level) {
				ii = UnityEngine.Random.Range(1, M_Score.I.Level);
			}
		}

		List<List<int>> tempBoxList = new List<List<int>>();

		// Each entry is {content, slot}: -1 marks the white slot, 0 marks empty, and any other
		// value is a prefab index. The slot number circle*10+position equals the entry's list
		// position, which the assignment below depends on.
		int tempWhiteIndex = 0;
		for (int ii = 0; ii < circleCount; ii++) {
			for (int jj = 0; jj < 10; jj++) {
				if (tempWhiteIndex == jj) {
					tempBoxList.Add(new List<int>() {-1, ii*10+jj});
				} else {
					tempBoxList.Add(new List<int>() {0, ii*10+jj});
				}
			}

			int tempNum = UnityEngine.Random.Range (0, 10);
			bool isSearching = true;
			// Redraws until the next circle's white slot differs from this one's. Circle 0 always
			// has its white slot at 0.
			while (isSearching) {
				if (tempWhiteIndex != tempNum) {
					tempWhiteIndex = tempNum;
					break;
				}
				tempNum = UnityEngine.Random.Range (0, 10);
			}
		}

		for (int ii = 0; ii < usedBoxArrayIndexes.Count; ii++) {
			List<List<int>> selectBoxList = tempBoxList.Where(qq => qq[0] == 0).OrderBy(qq => qq[1]).ToList ();
			List<int> selectedBox = selectBoxList.ElementAt(UnityEngine.Random.Range(0, selectBoxList.Count()));
			// Slots still holding 0 afterwards become boxPrefab[0], the lowest-difficulty prefab
			// after Start's sort.
			tempBoxList[selectedBox[1]] = new List<int>() {usedBoxArrayIndexes[ii], selectedBox[1]};
		}

		for (int ii = 0; ii < circleCount; ii++) {
			CircleCont cc = Instantiate(circleContPrefab, gameCircleCont);
			cc.transform.localPosition = new Vector3 (0, 0, 50);
			cc.transform.localEulerAngles = new Vector3 (0, 0, 0);
			cc.transform.localScale = new Vector3 (0, 0, 0);

			for (int jj = 0; jj < 10; jj++) {
				int num = 10*ii+jj;
				// The prefab's first child must have at least ten slot children.
				Transform tempTransform = cc.transform.GetChild(0).GetChild(jj);
				if (tempBoxList[num][0] == -1) {
					WhiteBox whiteBox = Instantiate(whiteBoxPrefab);
					whiteBox.transform.SetParent(tempTransform);

					whiteBox.transform.localScale = new Vector3 (12.85f, 13f, 39f);
					whiteBox.transform.localPosition = new Vector3 (0, 0, 0);
					whiteBox.transform.localEulerAngles = new Vector3 (0, 180, 0);
				} else {
					bool isDiffEmpty = false;
					Box tempBox = Instantiate(boxPrefab[tempBoxList[num][0]]);
					tempBox.transform.SetParent(tempTransform);

					tempBox.transform.localScale = new Vector3 (12.85f, 13f, 39f);
					tempBox.transform.localPosition = new Vector3 (0, 0, 0);
					tempBox.transform.localEulerAngles = new Vector3 (0, 180, 0);

					tempBox.boxArcRenderer.material.color = selectedArcColor;

					cc.totalBoxCount++;
					// Despite its name, isDiffEmpty is true for boxes with nonzero difficulty,
					// which therefore never receive pickups.
					if (tempBox.difficultyScore != 0) {
						isDiffEmpty = true;
					}

					// When boxCount catches nextPickupBoxCount, the next zero-difficulty box gets a
					// pickup (two in three a white point, otherwise a diamond). Pickups then usually
					// push nextPickupBoxCount further ahead, while non-matching boxes advance
					// boxCount. The first pickup comes after 3–4 boxes from the random start values.
					if (boxCount == nextPickupBoxCount) {
						if (!isDiffEmpty) {
							if (UnityEngine.Random.Range(0, 3) != 0) {
								GameObject temp = Instantiate(whitePointContPrefab);
								temp.transform.SetParent(tempBox.transform);
								temp.transform.localScale = new Vector3 (1, 1, 1);
								temp.transform.localEulerAngles = new Vector3 (0, 0, UnityEngine.Random.Range(-5, 5) * 2);
								tempBox.whitePointCont = temp;
							} else {
								GameObject temp = Instantiate(diamondContPrefab);
								temp.transform.SetParent(tempBox.transform);
								temp.transform.localScale = new Vector3 (1, 1, 1);
								temp.transform.localEulerAngles = new Vector3 (0, 0, UnityEngine.Random.Range(-5, 5) * 2);
								tempBox.whitePointCont = temp;
							}

							// When the counter advances by 0, either on the 1-in-10 skip or a zero
							// roll, it stays equal to boxCount. The next zero-difficulty box then
							// gets a pickup too, with overall odds 0.1 + 0.9 × 1/3 = 0.4.
							if (UnityEngine.Random.Range(0, 10) != 0) {
								nextPickupBoxCount += UnityEngine.Random.Range(0, 3);
							}
						}
					} else {
						if (tempBox.difficultyScore != 0) {
							// Four times in five, a pickup the instance already holds is destroyed
							// and replaced by the shared whitePointContFake reference.
							if (tempBox.whitePointCont != null && UnityEngine.Random.Range(0, 5) != 0) {
								Destroy(tempBox.whitePointCont);
								tempBox.whitePointCont = whitePointContFake;
							}
						} else {
							tempBox.whitePointCont = whitePointContFake;
						}
						boxCount++;
					}
				}
			}

			if (ii != 0) {
				// Casting a float from 1 to 3.75 to int gives 1, 2 or 3, so circles turn 8, 16 or
				// 24 degrees, each different from the previous one. Circle 0 stays at 0.
				cAngle = (int)(UnityEngine.Random.Range(1, 3.75f)) * 8;
				while (aligmentAngle == cAngle) {
					cAngle = (int)(UnityEngine.Random.Range(1, 3.75f)) * 8;
				}
				aligmentAngle = cAngle;

				cc.transform.localEulerAngles = new Vector3 (0, 0, aligmentAngle);
			}
		}


		CircleCont lastCC = Instantiate(circleContPrefab, gameCircleCont);
		lastCC.transform.localPosition = new Vector3 (0, 0, 50);
		lastCC.transform.localScale = new Vector3 (0, 0, 0);

		cAngle = (int)(UnityEngine.Random.Range(1, 3.75f)) * 8;
		while (aligmentAngle == cAngle) {
			cAngle = (int)(UnityEngine.Random.Range(1, 3.75f)) * 8;
		}
		aligmentAngle = cAngle;
		lastCC.transform.localEulerAngles = new Vector3 (0, 0, aligmentAngle);

		// Every slot of the closing circle gets a BoxBlack, with no white gap.
		for (int ii = 0; ii < lastCC.transform.GetChild(0).childCount; ii++) {
			Transform tempTransform = lastCC.transform.GetChild(0).GetChild(ii);

			BoxBlack boxBlack = Instantiate(boxBlackPrefab);
			boxBlack.transform.SetParent(tempTransform);

			boxBlack.transform.localScale = new Vector3 (12.85f, 13f, 39f);
			boxBlack.transform.localPosition = new Vector3 (0, 0, 0);
			boxBlack.transform.localEulerAngles = new Vector3 (0, 180, 0);
		}
	}

	void DeleteCircleScene () {
		// Finds every CircleCont in the scene, not only the children of gameCircleCont.
		foreach (CircleCont cc in FindObjectsOfType<CircleCont>()) {
			Destroy(cc.gameObject);
		}
	}

	public void LevelUpCheck () {
		// Triggers once one or zero circles remain under the container.
		if (gameCircleCont.childCount <= 1) {
			StartCoroutine (LevelUpIE ());
		}
	}

	/// <summary>
	/// The delays total 3.45 s when an interstitial shows and 2.45 s otherwise. The text shows the
	/// level just finished, because Level is incremented only after it.
	/// </summary>
	public IEnumerator LevelUpIE () {
		isGameover = true;

		foreach (GameObject go in GameObject.FindGameObjectsWithTag("ArcBrokenPart")) {
			Destroy(go);
		}

		M_Audio.I.PlayOneShot (AudioEventName.LevelUp);

		iTween.ScaleTo(gameCircleCont.gameObject, iTween.Hash("scale", new Vector3(9, 9, 9), "time", 0.5f, "easetype", iTween.EaseType.easeOutSine));
		Destroy(Character.I.gameObject);

		yield return new WaitForSeconds(0.25f);

		M_Menu.I.ChooseScene (11, -1, -1, -1, -1);

		levelCompletedText.text = "Level " + M_Score.I.Level + " passed!";
		levelCompletedText.transform.localScale = new Vector3 (0, 0, 0);
		iTween.ScaleTo(levelCompletedText.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 1f, "easetype", iTween.EaseType.easeOutSine));
		DeleteCircleScene ();

		yield return new WaitForSeconds(0.7f);

		M_Score.I.Level++;
		SetUIColor ();

		yield return new WaitForSeconds(0.8f);

		if (M_Heyzap.I.LevelUpInterstitialShow()) {
			yield return new WaitForSeconds(1.5f);
		} else {
			yield return new WaitForSeconds(0.5f);
		}

		yield return new WaitForSeconds(0.2f);

		StartGame(false, "gamebegin");
	}

	public void SetUIColor () {
		// The -1 argument asks M_Color for the current palette. The background is that arc color
		// scaled by 1.25.
		selectedArcColor = M_Color.I.GetColor (0, -1);
		Camera.main.backgroundColor = selectedArcColor * 1.25f;

		gredientSpriteRenderer.color = M_Color.I.GetColor (1, -1);

		// Needs at least eight images, set as three of color 0 and one of color 1, twice.
		gameOverGredientImages [0].color = M_Color.I.GetColor (0, -1);
		gameOverGredientImages [1].color = M_Color.I.GetColor (0, -1);
		gameOverGredientImages [2].color = M_Color.I.GetColor (0, -1);
		gameOverGredientImages [3].color = M_Color.I.GetColor (1, -1);

		gameOverGredientImages [4].color = M_Color.I.GetColor (0, -1);
		gameOverGredientImages [5].color = M_Color.I.GetColor (0, -1);
		gameOverGredientImages [6].color = M_Color.I.GetColor (0, -1);
		gameOverGredientImages [7].color = M_Color.I.GetColor (1, -1);

		// A fresh ColorBlock has fadeDuration 0, so these buttons change color instantly.
		ColorBlock cb = new ColorBlock ();
		cb.normalColor = M_Color.I.GetColor (1, -1);
		cb.highlightedColor = M_Color.I.GetColor (1, -1);
		cb.pressedColor = M_Color.I.GetColor (1, -1) * 1.2f;
		cb.disabledColor = Color.gray;
		cb.colorMultiplier = 1;
		scene_04_RewardedVideoButtonImage.colors = cb;

		cb = new ColorBlock ();
		cb.normalColor = M_Color.I.GetColor (0, -1);
		cb.highlightedColor = M_Color.I.GetColor (0, -1);
		cb.pressedColor = M_Color.I.GetColor (0, -1) * 1.2f;
		cb.disabledColor = Color.gray;
		cb.colorMultiplier = 1;
		buttonScene_09_RewardedVideo[0].colors = cb;
		buttonScene_09_RewardedVideo[1].colors = cb;
		buttonScene_09_FreeGift[0].colors = cb;
		buttonScene_09_FreeGift[1].colors = cb;
	}

	void OnApplicationPause (bool pause){
		// Only pauses an active round on scene 7 with no second scene. It freezes the ball and
		// resets its position, and DragToContiuneForPauseScene later unfreezes it.
		if (pause && !isGameover && M_Menu.SelectedSN00 == 7 && M_Menu.SelectedSN01 == -1) {
			M_Menu.I.ChooseSceneMultiple(2);
			Character.I.rb.isKinematic = true;
			Character.I.ResetBallPosition ();
		}
	}

	public void DragToContiuneForPauseScene () {
		M_Menu.I.ChooseScene(7, -1, -1, -1, -1);
		Character.I.rb.isKinematic = false;
	}

	public Vector3 GetWorldPos (Vector2 screenPos) {
		Ray screenRay = Camera.main.ScreenPointToRay (screenPos);
		// Finds where the camera ray meets the plane z = 0. For example, origin z -10 and
		// direction z 0.5 give distance 20. A ray parallel to that plane divides by zero.
		float zDistance = -screenRay.origin.z / screenRay.direction.z;

		return screenRay.GetPoint (zDistance);
	}

	public static M_Game I
	{
		get
		{
			if (II == null)
			{
				// Caches the first lookup in II. If no object is named "M_Game", Find returns null
				// and this line throws.
				II = GameObject.Find("M_Game").GetComponent<M_Game>();
			}
			return II;
		}
	}

	public static M_Game II;
}
