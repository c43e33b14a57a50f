/*
 * Builds the congratulations screen entirely in code when the scene starts: a random camera
 * background, a centred kibliky image, a score label with a shadow copy and a menu button, all
 * sized from a quarter of the screen height. Awake runs first and claims the static jadroCongrat
 * slot, then Start reads the score saved under the PlayerPrefs key skore. The menu button carries
 * a linkCongrat with id 'm', and KliknutieLinku turns that id into loading the menu scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Congratulations screen, reached once the score stands at the last opponent's threshold:
/// builds its UI in code and routes clicks from linkCongrat components by their id character.
/// </summary>
public class managerCongrat : MonoBehaviour {
	public static managerCongrat jadroCongrat;

	[Header("Referencie")]
	public Canvas plochaCongrat;
	public Camera kameraCongrat;

	void Start() {
		int pocetBodov;
		if (PlayerPrefs.HasKey("skore")) {
			pocetBodov = PlayerPrefs.GetInt("skore");
		}
		else {
			pocetBodov = 0;
		}

		// Every size below derives from this value, which uses integer division: at a screen
		// height of 1080 it is 270, so the image is 324 square, the font 54 and each label 67
		// high.
		int velkostSupera = Screen.height / 4;

		kameraCongrat.backgroundColor = Random.ColorHSV();

		GameObject kibliky = new GameObject();
		kibliky.AddComponent<CanvasRenderer>();
		kibliky.transform.SetParent(plochaCongrat.transform, false);
		kibliky.AddComponent<Image>();
		kibliky.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(velkostSupera * 1.2f, velkostSupera * 1.2f);
		kibliky.GetComponent<Image>().sprite = Resources.Load<Sprite>("kibliky");
		kibliky.transform.position = new Vector2(Screen.width / 2, Screen.height / 2);

		// The second label repeats the first's text, offset down and to the left as a shadow.
		List<GameObject> skore = new List<GameObject>();
		for (int i = 0; i < 2; i++) {
			skore.Add(new GameObject());
			skore[i].AddComponent<CanvasRenderer>();
			skore[i].AddComponent<RectTransform>();
			skore[i].transform.SetParent(plochaCongrat.transform, false);
			skore[i].AddComponent<Text>();
			skore[i].GetComponent<Text>().font = Resources.Load<Font>("font");
			skore[i].GetComponent<Text>().fontSize = velkostSupera / 5;
			skore[i].GetComponent<Text>().fontStyle = FontStyle.Bold;
			skore[i].GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
			skore[i].GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, velkostSupera / 4);
			skore[i].GetComponent<Text>().text = "CONGRATULATIONS   SCORE: " + pocetBodov;
		}
		skore[0].GetComponent<Text>().color = new Color(0, 0, 150);
		// The label's centre sits at half of a third of the height minus 0.6 of velkostSupera: at
		// 1080 pixels that is (360 - 162) / 2 = 99.
		skore[0].transform.position = new Vector2(Screen.width / 2, (Screen.height / 3 - velkostSupera * 0.6f) / 2);
		skore[1].GetComponent<Text>().color = new Color(150, 0, 150);
		// The shadow offset also uses integer division, so it is 3 pixels at 270 and zero whenever
		// velkostSupera is under 70.
		skore[1].transform.position = new Vector2(skore[0].transform.position.x - velkostSupera / 70, skore[0].transform.position.y - velkostSupera / 70);

		GameObject menu = new GameObject();
		menu.AddComponent<CanvasRenderer>();
		menu.transform.SetParent(plochaCongrat.transform, false);
		menu.AddComponent<linkCongrat>();
		menu.GetComponent<linkCongrat>().id = 'm';
		menu.AddComponent<Image>();
		menu.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(velkostSupera / 2, velkostSupera / 2);
		menu.GetComponent<Image>().sprite = Resources.Load<Sprite>("menu");
		// The button is half of velkostSupera square and hugs the top-left corner: at 270 it is
		// 135 square, centred at x 67 and y 1080 - 10 - 67 = 1003.
		menu.transform.position = new Vector2((velkostSupera / 2) / 2, Screen.height - 10 - (velkostSupera / 2) / 2);
	}

	void Awake() {
		// Only the first instance is kept; any later one destroys its own GameObject.
		if (jadroCongrat == null) {
			jadroCongrat = this;
		}
		else if (jadroCongrat != this) {
			Destroy(gameObject);
		}
	}

	public void KliknutieLinku(linkCongrat odkaz) {
		// Only id 'm' does anything; any other id is ignored.
		if (odkaz.id == 'm') {
			SceneManager.LoadScene("menu");
		}
	}
}
