using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Main menu: holds the game's tables of card and opponent sprites and the opponents' score
/// thresholds, builds its UI in code, and routes clicks from linkMenu components by their id.
/// </summary>
public class managerMenu : MonoBehaviour {
	public static managerMenu jadroMenu;

	// Faces 0..23 in the order of manager.ZistiFarbu and ZistiCislo: suits z, c, g, a in blocks
	// of six, ranks 9, t, j, q, k, a within each block. Index 24 is the card back.
	public static string[] menaKariet = {
		"z9", "zt", "zj", "zq", "zk", "za",
		"c9", "ct", "cj", "cq", "ck", "ca",
		"g9", "gt", "gj", "gq", "gk", "ga",
		"a9", "at", "aj", "aq", "ak", "aa",
		"zozadu"
	};

	// Each opponent's avatar and the score that unlocks it; the first is open from the start,
	// and reaching the last leads to the congratulations scene.
	public static string[] menaSuperov = { "super0", "super1", "super2", "super3" };
	public static int[] bodySuperov = { 0, 2, 4, 6 };

	[Header("Referencie")]
	public Canvas plochaMenu;
	public Camera kameraMenu;

	void Start() {
		int aktualnySuper;
		if (PlayerPrefs.HasKey("super")) {
			aktualnySuper = PlayerPrefs.GetInt("super");
		}
		else {
			aktualnySuper = 0;
		}

		int velkostSupera = Screen.height / 4;

		kameraMenu.backgroundColor = Random.ColorHSV();

		GameObject avatarSupera = new GameObject();
		avatarSupera.AddComponent<CanvasRenderer>();
		avatarSupera.transform.SetParent(plochaMenu.transform, false);
		avatarSupera.AddComponent<Image>();
		avatarSupera.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(velkostSupera, velkostSupera);
		avatarSupera.GetComponent<Image>().sprite = Resources.Load<Sprite>(menaSuperov[aktualnySuper]);
		avatarSupera.transform.position = new Vector2(Screen.width / 2, Screen.height - 10 - velkostSupera / 2);

		// 'p' starts a game, 's' opens the selection screen.
		char[] idOdkazov = { 'p', 's' };
		string[] obrazkyOdkazov = { "sipkaRC", "vyber" };
		for (int i = 0; i < 2; i++) {
			GameObject odkaz = new GameObject();
			odkaz.AddComponent<CanvasRenderer>();
			odkaz.transform.SetParent(plochaMenu.transform, false);
			odkaz.AddComponent<linkMenu>();
			odkaz.GetComponent<linkMenu>().id = idOdkazov[i];
			odkaz.AddComponent<Image>();
			odkaz.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(4 * velkostSupera / 5, 4 * velkostSupera / 5);
			odkaz.GetComponent<Image>().sprite = Resources.Load<Sprite>(obrazkyOdkazov[i]);
			odkaz.transform.position = new Vector2((i + 1) * Screen.width / 3, Screen.height / 3);
		}
	}

	void Awake() {
		// Only the first instance is kept; any later one destroys its own GameObject.
		if (jadroMenu == null) {
			jadroMenu = this;
		}
		else if (jadroMenu != this) {
			Destroy(gameObject);
		}
	}

	public void KliknutieLinku(linkMenu odkaz) {
		if (odkaz.id == 'p') {
			SceneManager.LoadScene("game");
		}
		else if (odkaz.id == 's') {
			SceneManager.LoadScene("select");
		}
	}
}
