/*
 * A box that ends the game when the ball hits it; it also holds its black child renderer.
 */
using UnityEngine;

public class BoxBlack : MonoBehaviour {

	public Renderer boxBlackChildBlackMC_00;
}
