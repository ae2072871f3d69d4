using System.Linq;
using UnityEngine;

public class M_Menu : MonoBehaviour {

	// One per scene number: 2 pause, 3 gift, 4 shop, 5 continue offer, 6 main menu, 7 play,
	// 8 new-level intro, 9 game over, 10 loading, 11 level passed, 12 and 13 screenshot, 14 settings.
	public GameObject[] scenes;

	public static int SelectedSN00 = -1;
	public static int SelectedSN01 = -1;

	int[] shownScenes = new int[] {-1, -1, -1, -1, -1};
	int[] backScenes = new int[] {-1, -1, -1, -1, -1};

	public void ChooseScene (int sn00, int sn01 = -1, int sn02 = -1, int sn03 = -1, int sn04 = -1) {
		ShowScenes(new int[] {sn00, sn01, sn02, sn03, sn04});
	}

	public void ChooseSceneMultiple (int sn) {
		ShowScenes(new int[] {shownScenes[0], sn, shownScenes[1], shownScenes[2], shownScenes[3]});
	}

	public void GoToBackScene () {
		ShowScenes(backScenes);
	}

	void ShowScenes (int[] sns) {
		backScenes = shownScenes;
		shownScenes = sns;
		SelectedSN00 = sns[0];
		SelectedSN01 = sns[1];

		for (int ii = 0; ii < scenes.Length; ii++) {
			scenes[ii].SetActive(sns.Contains(ii));
		}
	}

	public static M_Menu I
	{
		get
		{
			if (II == null)
			{
				II = GameObject.Find("M_Menu").GetComponent<M_Menu>();
			}
			return II;
		}
	}

	public static M_Menu II;
}
