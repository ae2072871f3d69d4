using UnityEngine;

public class Character : MonoBehaviour {

	public Rigidbody rb;
	public GameObject ballEffect;

	Vector3 startPosition;

	void Awake () {
		startPosition = transform.position;
	}

	public void StartGame () {
		ResetBallPosition();
	}

	public void ResetBallPosition () {
		transform.position = startPosition;
		rb.velocity = new Vector3(0, 0, 0);
	}

	public void BallEffectRefresh () {
		// The effect shows from the second white point in a row onward: a combo of 2 turns it on,
		// while 0 or 1 keeps it off.
		ballEffect.SetActive(M_Score.I.WhitePointCombo > 1);
	}

	void OnCollisionEnter (Collision collision) {
		WhiteBox whiteBox = collision.gameObject.GetComponent<WhiteBox>();
		if (whiteBox != null) {
			whiteBox.WhiteBoxArcShake();
			M_Audio.I.PlayOneShot(AudioEventName.WhiteWallHit);
		}

		// The boxes count only in play, with no scene over it.
		if (M_Game.isGameover || M_Menu.SelectedSN00 != 7 || M_Menu.SelectedSN01 != -1) {
			// The white box shake above still happens outside play; only the box scoring and game
			// over below are skipped.
			return;
		}

		Box box = collision.gameObject.GetComponent<Box>();
		if (collision.gameObject.GetComponent<BoxBlack>() != null) {
			M_Game.I.GameOver();
		} else if (box != null) {
			BreakBox(box);
		}
	}

	void BreakBox (Box box) {
		GameObject brokenArc = Instantiate(M_Game.I.arc_00_BrokenPrefabs[Random.Range(0, M_Game.I.arc_00_BrokenPrefabs.Length)]);
		brokenArc.transform.position = box.transform.position;

		M_Audio.I.PlayOneShot(AudioEventName.WallHit);
		M_Score.I.AddScore(1, box.transform.position, false);

		GameObject pickup = box.whitePointCont;
		// A box whose pickup is M_Game's whitePointContFake object gives no reward, even though
		// whitePointCont is set.
		if (pickup != null && pickup != M_Game.I.whitePointContFake) {
			if (pickup.tag == "Diamond") {
				pickup.transform.SetParent(M_Game.I.collectedDiamondCont);
				// The diamond is first moved under collectedDiamondCont, so it is no longer a
				// child of the box, and then tweened to the score's diamond anchor over half a
				// second.
				iTween.MoveTo(pickup, iTween.Hash("position", M_Score.I.diamondMoveAnimPos.position, "time", 0.5f));
				M_Audio.I.PlayOneShot(AudioEventName.DiamondHit);
				M_Score.I.TotalDiamond++;
				M_Score.I.LastGameTotalDiamond++;
			} else {
				M_Audio.I.PlayOneShot(AudioEventName.WhitePointHit);
				// The score uses the combo before it is raised: with a combo of 2 the hit scores 2
				// and the combo becomes 3.
				M_Score.I.AddScore(M_Score.I.WhitePointCombo, box.transform.position, true);
				M_Score.I.WhitePointCombo++;
				BallEffectRefresh();
			}
		}

		// The CircleCont is found by walking up the parents, so every box that can be broken has
		// to sit somewhere under a ring.
		box.GetComponentInParent<CircleCont>().BoxBroken(box);
	}

	public static Character I
	{
		get
		{
			// The ball is destroyed at game over, at a level pass and on a shop choice; the next use
			// makes the selected one.
			if (II == null)
			{
				II = Instantiate(M_Game.I.characterPrefabs[M_Shop.I.selectedCharacterIndex]);
			}
			return II;
		}
	}

	public static Character II;
}
