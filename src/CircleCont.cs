using UnityEngine;

public class CircleCont : MonoBehaviour {

	public int totalBoxCount;

	void Start () {
		// BuildCircleScene makes each ring at zero scale.
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easetype", iTween.EaseType.spring));
	}

	public void BoxBroken (Box box) {
		// The broken box is still standing here, so the last box of the ring counts 1.
		int standingBoxCount = GetComponentsInChildren<Box>().Length;
		M_Score.I.LevelUIProgression(totalBoxCount, standingBoxCount);

		if (standingBoxCount <= 1) {
			M_Game.I.brokenCircleCount++;
			Destroy(gameObject);
			M_Game.I.LevelUpCheck();
		} else {
			Destroy(box.gameObject);
		}
	}
}
