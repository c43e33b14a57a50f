/*
 * Builds a character-selection screen entirely from code. Start reads the saved score and chosen
 * character from PlayerPrefs, creates every UI element under plochaSelect, and starts an intro
 * animation. ZobrazSupera redraws the browsing state for zobrazenySuper: arrow sprites, lock state
 * and the score line. It also writes each clickable element's linkSelect id. Clicks come back
 * through KliknutieLinku, which branches on that id character to browse, confirm a character,
 * reset saved progress or return to the menu scene, while Animacia fades two overlay panels out as
 * the chosen avatar slides into the top bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class managerSelect : MonoBehaviour {
	/// <summary>
	/// Set in Awake to the first instance; any later instance destroys its own GameObject, so one
	/// stays in the scene.
	/// </summary>
	public static managerSelect jadroSelect;

	[Header("Referencie")]
	public Canvas plochaSelect;
	public Camera kameraSelect;

	GameObject avatarSupera;
	GameObject table_up2;
	GameObject table_down2;
	GameObject sipkaL;
	GameObject sipkaR;
	GameObject super;
	GameObject resetAvatar;

	List<GameObject> skore;

	/// <summary>
	/// The confirmed choice, saved under the "super" key and shown in avatarSupera at the top.
	/// </summary>
	int aktualnySuper;
	/// <summary>
	/// The index being browsed, which can also equal managerMenu.bodySuperov.Length, a page past
	/// the last character that shows the reset tile instead.
	/// </summary>
	int zobrazenySuper;
	/// <summary>
	/// Saved score, compared against each managerMenu.bodySuperov entry to decide whether a
	/// character is unlocked.
	/// </summary>
	int pocetBodov;
	int velkostSupera;

	void Start() {
		if (PlayerPrefs.HasKey("skore")) {
			pocetBodov = PlayerPrefs.GetInt("skore");
		}
		else {
			pocetBodov = 0;
		}

		if (PlayerPrefs.HasKey("super")) {
			aktualnySuper = PlayerPrefs.GetInt("super");
		}
		else {
			aktualnySuper = 0;
		}

		// Base size in pixels for most elements, rounded down by integer division; an
		// 800-pixel-high screen gives 200.
		velkostSupera = Screen.height / 4;

		zobrazenySuper = aktualnySuper;

		kameraSelect.backgroundColor = Random.ColorHSV();


		//createSupera
		avatarSupera = new GameObject();
		avatarSupera.AddComponent<CanvasRenderer>();
		avatarSupera.transform.SetParent(plochaSelect.transform, false);
		avatarSupera.AddComponent<Image>();
		avatarSupera.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(velkostSupera, velkostSupera);
		avatarSupera.GetComponent<Image>().sprite = Resources.Load<Sprite>(managerMenu.menaSuperov[aktualnySuper]);

		GameObject menu = new GameObject();
		menu.AddComponent<CanvasRenderer>();
		menu.transform.SetParent(plochaSelect.transform, false);
		menu.AddComponent<linkSelect>();
		menu.GetComponent<linkSelect>().id = 'm';
		menu.AddComponent<Image>();
		menu.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(velkostSupera / 2, velkostSupera / 2);
		menu.GetComponent<Image>().sprite = Resources.Load<Sprite>("menu");
		// With velkostSupera 200 this button is 100 pixels wide, centred at x 50 and y height-60,
		// so its top edge sits 10 pixels below the screen top.
		menu.transform.position = new Vector2((velkostSupera/2)/2,Screen.height-10-(velkostSupera/2)/2);

		GameObject table_up = new GameObject();
		table_up.AddComponent<CanvasRenderer>();
		table_up.transform.SetParent(plochaSelect.transform, false);
		table_up.AddComponent<Image>();
		table_up.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(Screen.width, Screen.height/20);
		table_up.GetComponent<Image>().sprite = Resources.Load<Sprite>("table");
		// Centred at height-10-velkostSupera, which is the bottom edge of the slot avatarSupera
		// rises into during Animacia.
		table_up.transform.position = new Vector2(Screen.width/2, Screen.height - 10 - velkostSupera);

		GameObject table_down = new GameObject();
		table_down.AddComponent<CanvasRenderer>();
		table_down.transform.SetParent(plochaSelect.transform, false);
		table_down.AddComponent<Image>();
		table_down.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(Screen.width, Screen.height - velkostSupera - Screen.height / 20 / 2);
		table_down.GetComponent<Image>().sprite = Resources.Load<Sprite>("point");
		table_down.transform.position = new Vector2(Screen.width / 2, Screen.height / 2 - 10 - velkostSupera / 2 - Screen.height / 20 / 2 / 2);

		sipkaR = new GameObject();
		sipkaR.AddComponent<CanvasRenderer>();
		sipkaR.transform.SetParent(plochaSelect.transform, false);
		sipkaR.AddComponent<Image>();
		sipkaR.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(4 * velkostSupera / 5, 4 * velkostSupera / 5);
		// Arrows sit at one quarter and three quarters of the width; their sprite and id are
		// assigned later by ZobrazSupera.
		sipkaR.transform.position = new Vector2(Screen.width / 2 + Screen.width / 4,Screen.height / 4);
		sipkaR.AddComponent<linkSelect>();


		sipkaL = new GameObject();
		sipkaL.AddComponent<CanvasRenderer>();
		sipkaL.transform.SetParent(plochaSelect.transform, false);
		sipkaL.AddComponent<Image>();
		sipkaL.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(4 * velkostSupera / 5, 4 * velkostSupera / 5);
		sipkaL.transform.position = new Vector2(Screen.width / 2 - Screen.width / 4, Screen.height / 4);
		sipkaL.AddComponent<linkSelect>();

		skore = new List<GameObject>();

		// Two identical text objects that later receive the same string each refresh.
		for (int i = 0; i < 2; i++) {
			skore.Add(new GameObject());
			skore[i].AddComponent<CanvasRenderer>();
			skore[i].AddComponent<RectTransform>();
			skore[i].transform.SetParent(plochaSelect.transform, false);
			skore[i].AddComponent<Text>();
			skore[i].GetComponent<Text>().font = Resources.Load<Font>("font");
			skore[i].GetComponent<Text>().fontSize = velkostSupera / 5;
			skore[i].GetComponent<Text>().fontStyle = FontStyle.Bold;
			skore[i].GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
			skore[i].GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, velkostSupera / 4);
			skore[i].GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
		}
		skore[0].GetComponent<Text>().color = new Color(0, 0, 150);
		skore[0].transform.position = new Vector2(Screen.width / 2, (Screen.height / 3 - velkostSupera*0.6f)/2);
		skore[1].GetComponent<Text>().color = new Color(150, 0, 150);
		// The second copy is shifted down-left by velkostSupera/70 pixels (2 for a size of 200)
		// and, being created later, draws over the first.
		skore[1].transform.position = new Vector2(skore[0].transform.position.x-velkostSupera/70, skore[0].transform.position.y - velkostSupera / 70);

		// The reset tile and super share the same centre; ZobrazSupera keeps exactly one of them
		// active.
		resetAvatar = new GameObject();
		resetAvatar.AddComponent<CanvasRenderer>();
		resetAvatar.transform.SetParent(plochaSelect.transform, false);
		resetAvatar.AddComponent<linkSelect>();
		resetAvatar.GetComponent<linkSelect>().id = 'd';
		resetAvatar.AddComponent<Image>();
		resetAvatar.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(velkostSupera, velkostSupera);
		resetAvatar.GetComponent<Image>().sprite = Resources.Load<Sprite>("kiblikyBW");
		resetAvatar.transform.position = new Vector2(Screen.width/2,Screen.height/2);

		super = new GameObject();
		super.AddComponent<CanvasRenderer>();
		super.transform.SetParent(plochaSelect.transform, false);
		super.AddComponent<Image>();
		super.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(velkostSupera, velkostSupera);
		super.transform.position = new Vector2(Screen.width / 2, Screen.height / 2);
		super.AddComponent<linkSelect>();

		// Needs sipkaR, sipkaL, skore, resetAvatar and super to exist, so it runs only after all
		// of them are built.
		ZobrazSupera();

		// Second copies of the two panels, created last so they draw above every other child of
		// the canvas. Animacia fades them out and disables them, revealing the selector while the
		// first copies remain as background.
		this.table_up2 = new GameObject();
		this.table_up2.AddComponent<CanvasRenderer>();
		this.table_up2.transform.SetParent(plochaSelect.transform, false);
		this.table_up2.AddComponent<Image>();
		this.table_up2.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(Screen.width, Screen.height / 20);
		this.table_up2.GetComponent<Image>().sprite = Resources.Load<Sprite>("table");
		this.table_up2.transform.position = new Vector2(Screen.width / 2, Screen.height - 10 - velkostSupera);

		this.table_down2 = new GameObject();
		this.table_down2.AddComponent<CanvasRenderer>();
		this.table_down2.transform.SetParent(plochaSelect.transform, false);
		this.table_down2.AddComponent<Image>();
		this.table_down2.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(Screen.width, Screen.height - velkostSupera - Screen.height / 20 / 2);
		this.table_down2.GetComponent<Image>().sprite = Resources.Load<Sprite>("point");
		this.table_down2.transform.position = new Vector2(Screen.width / 2, Screen.height / 2 - 10 - velkostSupera / 2 - Screen.height / 20 / 2 / 2);

		// The offset 10 matches the 10-pixel top margin used for the menu button and top bar.
		StartCoroutine(Animacia(10));
	}

	/// <summary>
	/// An id of '0' matches no branch in KliknutieLinku, so greyed arrows and locked characters
	/// ignore clicks.
	/// </summary>
	void ZobrazSupera() {
		//spracuvanie sipok
		if (zobrazenySuper < managerMenu.bodySuperov.Length) {
			// Active up to index Length-1, so browsing can step onto the reset page at Length but
			// no further.
			sipkaR.GetComponent<Image>().sprite = Resources.Load<Sprite>("sipkaRC");
			sipkaR.GetComponent<linkSelect>().id = 'r';
		}
		else {
			sipkaR.GetComponent<Image>().sprite = Resources.Load<Sprite>("sipkaRBW");
			sipkaR.GetComponent<linkSelect>().id = '0';
		}

		if (zobrazenySuper > 0) {
			sipkaL.GetComponent<Image>().sprite = Resources.Load<Sprite>("sipkaLC");
			sipkaL.GetComponent<linkSelect>().id = 'l';
		}
		else {
			sipkaL.GetComponent<Image>().sprite = Resources.Load<Sprite>("sipkaLBW");
			sipkaL.GetComponent<linkSelect>().id = '0';
		}

		// On the reset page there is no threshold to show; returning here also skips the array
		// lookups below, which have no entry at this index.
		if (zobrazenySuper == managerMenu.bodySuperov.Length) {
			resetAvatar.SetActive(true);
			super.SetActive(false);
			skore[0].GetComponent<Text>().text = "RESET SCORE";
			skore[1].GetComponent<Text>().text = skore[0].GetComponent<Text>().text;
			return;
		}

		resetAvatar.SetActive(false);
		super.SetActive(true);
		
		// For example, 120 points and a threshold of 100 shows "120 / 100".
		skore[0].GetComponent<Text>().text = pocetBodov+" / "+ managerMenu.bodySuperov[zobrazenySuper];
		skore[1].GetComponent<Text>().text = skore[0].GetComponent<Text>().text;


		super.GetComponent<Image>().sprite = Resources.Load<Sprite>(managerMenu.menaSuperov[zobrazenySuper]);

		//zatvorenie
		if (pocetBodov < managerMenu.bodySuperov[zobrazenySuper]) {
			// Locked: the black tint turns the sprite into a dark shape and it cannot be chosen.
			super.GetComponent<Image>().color = Color.black;
			super.GetComponent<linkSelect>().id = '0';
		}
		else {
			super.GetComponent<Image>().color = Color.white;
			super.GetComponent<linkSelect>().id = 'c';
		}
	}

	/// <summary>
	/// Fades table_up2 and table_down2 from opaque while avatarSupera fades in and rises by
	/// velkostSupera into its slot below the margin posun. Each step moves velkostSupera/50 pixels
	/// and shifts alpha by 0.02, so about 50 steps cover both the climb and the fade. With
	/// velkostSupera 200, posun 10 and an 800-pixel screen, the avatar moves from y 490 to 690 in
	/// 4-pixel steps.
	/// </summary>
	IEnumerator Animacia(int posun) {

		//priprava na animaciu
		Color tmpColorTableUp = table_up2.GetComponent<Image>().color;
		// Alpha is forced to 1 first because a previous run left these panels faded.
		tmpColorTableUp.a = 1f;
		table_up2.GetComponent<Image>().color = tmpColorTableUp;

		Color tmpColorTableDown = table_down2.GetComponent<Image>().color;
		tmpColorTableDown.a = 1f;
		table_down2.GetComponent<Image>().color = tmpColorTableDown;

		Color tmpColorSuper = avatarSupera.GetComponent<Image>().color;
		tmpColorSuper.a = 0f;
		avatarSupera.GetComponent<Image>().color = tmpColorSuper;

		//avatar na poziciu vypadu
		avatarSupera.transform.position = new Vector2(Screen.width / 2, Screen.height - posun - velkostSupera / 2 - velkostSupera);

		//animacia
		while (avatarSupera.transform.position.y < Screen.height - posun - velkostSupera / 2) {
			tmpColorTableUp.a -= 0.02f;
			table_up2.GetComponent<Image>().color = tmpColorTableUp;

			tmpColorTableDown.a -= 0.02f;
			table_down2.GetComponent<Image>().color = tmpColorTableDown;

			tmpColorSuper.a += 0.02f;
			avatarSupera.GetComponent<Image>().color = tmpColorSuper;

			avatarSupera.transform.position = new Vector2(avatarSupera.transform.position.x, avatarSupera.transform.position.y + velkostSupera / 50f);

			// Each step waits 0.02 s, so the whole run takes about a second, longer when frames
			// are slow.
			yield return new WaitForSeconds(0.02f);
		}

		//deaktivacia stoliciek
		table_up2.SetActive(false);
		// Disabled once faded so they stop covering the selector; KliknutieLinku re-enables them
		// before each new run.
		table_down2.SetActive(false);

		//navratenie priehladnosti supera
		tmpColorSuper.a = 1f;
		// Set to exactly 1 because the repeated 0.02 float steps may stop just short of it.
		avatarSupera.GetComponent<Image>().color = tmpColorSuper;

	}

	/// <summary>
	/// Runs before Start, so the singleton check happens before any UI is built.
	/// </summary>
	void Awake() {
		if (jadroSelect == null) {
			jadroSelect = this;
		}
		else if (jadroSelect != this) {
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Branches on the id that ZobrazSupera or Start wrote into the clicked element.
	/// </summary>
	public void KliknutieLinku(linkSelect odkaz) {
		
		if(odkaz.id == 'c') {
			// Confirms the browsed character, saves it, and replays the intro so the new avatar
			// slides into the top bar.
			aktualnySuper = zobrazenySuper;
			PlayerPrefs.SetInt("super", aktualnySuper);
			avatarSupera.GetComponent<Image>().sprite = Resources.Load<Sprite>(managerMenu.menaSuperov[aktualnySuper]);
			table_up2.SetActive(true);
			table_down2.SetActive(true);
			StartCoroutine(Animacia(10));
		}
		else if(odkaz.id == 'r') {
			// The arrow ids guarantee this stays within 0 to Length, since ZobrazSupera sets '0'
			// at either end.
			zobrazenySuper++;
			ZobrazSupera();
		}
		else if (odkaz.id == 'l') {
			zobrazenySuper--;
			ZobrazSupera();
		}
		else if (odkaz.id == 'd') {
			// Clears both saved values before leaving, so the next Start reads score 0 and
			// character 0.
			PlayerPrefs.SetInt("super", 0);
			PlayerPrefs.SetInt("skore", 0);
			SceneManager.LoadScene("menu");
		}
		else if (odkaz.id == 'm') {
			SceneManager.LoadScene("menu");
		}
	}


}
