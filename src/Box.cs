using UnityEngine;

public class Box : MonoBehaviour {

	public int difficultyScore;
	public int boxLevelIndex;
	public int boxArrayIndex;

	public Renderer boxChildBlackMC_00;
	public Renderer boxArcRenderer;

	// The pickup on this box: a white point, a diamond, or M_Game's whitePointContFake for none.
	public GameObject whitePointCont;
}
