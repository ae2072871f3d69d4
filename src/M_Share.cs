/*
 * Captures the screen into a texture, shows a preview and shares it through NatShare. The capture
 * coroutine switches M_Menu to scene 12, moves the camera, reads the rendered frame and builds a
 * sprite for the scene 13 preview. Sharing writes a PNG copy, posts the texture with a best-score
 * message, then returns to scene 9 while the camera eases back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.IO;
using System;
using NatShareU;

public class M_Share : MonoBehaviour
{
	public Texture2D screenshot;
	public Image screenShotImage;
	public AspectRatioFitter screenShotAsperctRatioFitter;
	private string appstoreUrl = "https://play.google.com/store/apps/details?id=com.telbetor.breakthehoops";
	public string ScreenshotName = "screenshot.png";

	private float width {
		get {
			return Screen.width;

		}
	}

	private float height {
		get {
			return Screen.height;

		}
	}




	public void ButtonScreenShotClick ()
	{
		// Clicks are ignored while iTween is still moving the main camera.
		if (Camera.main.gameObject.GetComponent<iTween> () != null)
			return;
		StartCoroutine (ButtonScreenShotClickIE ());

	}


	public IEnumerator ButtonScreenShotClickIE ()
	{

		M_Menu.I.ChooseScene (12, -1, -1, -1, -1);
		yield return new WaitForEndOfFrame ();
		Camera.main.transform.position = new Vector3 (0, 20.5f, -26.6f);

		yield return new WaitForEndOfFrame ();
		// The previous preview sprite and texture are released before each new capture, so
		// repeated shots do not accumulate.
		if (screenshot != null)
			Destroy (screenShotImage.sprite);
		Destroy (screenshot);
		screenshot = new Texture2D ((int)width, (int)height, TextureFormat.ARGB32, false);
		// ReadPixels copies the frame as rendered, which is why the coroutine waits for end of
		// frame first.
		screenshot.ReadPixels (new Rect (0, 0, width, height), 0, 0, false);
		screenshot.Apply ();
		yield return new WaitForEndOfFrame ();


		screenShotImage.sprite = Sprite.Create (screenshot, new Rect (0, 0, screenshot.width, screenshot.height), new Vector2 (0.5f, 0.5f));
		yield return new WaitForEndOfFrame ();

		screenShotAsperctRatioFitter.aspectRatio = ((float)screenshot.width / screenshot.height);
		M_Menu.I.ChooseScene (13, -1, -1, -1, -1);

	
	
		// Turning the fitter off and back on a frame later makes it apply the new aspect ratio.
		screenShotAsperctRatioFitter.enabled = false;
		yield return new WaitForEndOfFrame ();
		screenShotAsperctRatioFitter.enabled = true;

	}


	public void ButtonScreenShotSceneBack ()
	{
		M_Menu.I.ChooseScene (9, -1, -1, -1, -1);
		iTween.MoveTo (Camera.main.gameObject, iTween.Hash ("position", new Vector3 (0, 20.5f, -7), "time", 0.5f));
	}


	public void ButtonShareTextureClick ()
	{
		StartCoroutine (ButtonShareTextureClickIE ());
	}

	public IEnumerator ButtonShareTextureClickIE ()
	{
		string screenShotPath = Application.persistentDataPath + "/" + DateTime.Now.ToString ("dd-MM-yyyy_HH-mm-ss") + "_" + ScreenshotName;
		File.WriteAllBytes (screenShotPath, screenshot.EncodeToPNG ());

		// Polls every 0.05 s until the written file exists before sharing.
		while (!File.Exists (screenShotPath))
			yield return new WaitForSeconds (0.05f);
		string subject = Application.productName;
		string body = "OMG! I scored " + M_Score.I.BestScore + " points in #BreakTheHoops! Can you beat my score? " + appstoreUrl;

		NatShare.ShareImage(screenshot, body);

		yield return new WaitForEndOfFrame();
		M_Menu.I.ChooseScene (9, -1, -1, -1, -1);
		iTween.MoveTo (Camera.main.gameObject, iTween.Hash ("position", new Vector3 (0, 20.5f, -7), "time", 0.5f));
	}
}
