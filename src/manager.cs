/*
 * Runs one round of a two-player card game against a computer opponent. The deck has 24 cards in
 * four suits and six values, drawn as UI Images on the canvas plocha. Start reads saved progress
 * from PlayerPrefs, builds the screen and launches AnimaciaRozdaniaKariet, which shuffles, deals
 * and then sets hracKlika so KliknutieKarty accepts card clicks. Each player move ends with an
 * animation coroutine that calls SuperovTah, and the opponent's move ends with an animation that
 * sets hracKlika again, so turns alternate through that flag. The card lists and the two count
 * fields are shared state that every move keeps in step by hand. An empty hand or an exhausted
 * deck leads to animaciaSkore, whose result image sends the next click through KliknutieLinku to
 * another scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Public entry points KliknutieKarty and KliknutieLinku take a card or link component and act on
/// its typ or id; everything else is driven from Start through coroutines.
/// </summary>
public class manager : MonoBehaviour {
    /// <summary>
    /// Static handle to the active manager, assigned in Awake.
    /// </summary>
    public static manager jadro;
    [Header("Referencie")]
    public Canvas plocha;
    /// <summary>
    /// Only its background colour is used, randomised once per round in Start.
    /// </summary>
    public Camera kamera;

    /// <summary>
    /// Opponent portrait; its position also sets where the falling drops of the win animation
    /// start.
    /// </summary>
    GameObject avatarSupera;

    /// <summary>
    /// animaciaSkore raises its sibling index step by step so it is drawn over the board at the end
    /// of the round.
    /// </summary>
    GameObject table_down;

    /// <summary>
    /// Four face-down images forming the decorative draw stack; only index 3 gets a card component
    /// and reacts to clicks.
    /// </summary>
    List<GameObject> kartyZozadu = new List<GameObject>();

    /// <summary>
    /// Four suit tiles in the order z, c, g, a, so tile index i matches cisloFarby and the tile's
    /// card.cislo.
    /// </summary>
    List<GameObject> volbaFarby = new List<GameObject>();
    /// <summary>
    /// Draw pile of inactive card objects, taken from the end when drawing and refilled from the
    /// center pile when it runs out.
    /// </summary>
    List<GameObject> listBalikoveKarty = new List<GameObject>();
    /// <summary>
    /// Center pile in play order; the last element is the top card that every legality check reads.
    /// </summary>
    List<GameObject> listStredneKarty = new List<GameObject>();
    /// <summary>
    /// Player's hand; each card's cislo is kept equal to its index here so a click can find it in
    /// the list.
    /// </summary>
    List<GameObject> listHracoveKarty = new List<GameObject>();
    /// <summary>
    /// Opponent's cards as face-up objects that stay inactive until played; index-aligned with
    /// listSuperoveKartyZozadu.
    /// </summary>
    List<GameObject> listSuperoveKarty = new List<GameObject>();
    /// <summary>
    /// Face-down images shown for the opponent's hand; removing a card must remove the same index
    /// from both lists.
    /// </summary>
    List<GameObject> listSuperoveKartyZozadu = new List<GameObject>();

    /// <summary>
    /// Sizes derive from Screen.height alone, e.g. an 800 px screen gives cards 100 px high and 80
    /// px wide and a 200 px avatar.
    /// </summary>
    int vyskaKarty;
    int sirkaKarty;
    int velkostSupera;

    /// <summary>
    /// These mirror listHracoveKarty.Count and listSuperoveKarty.Count; every add or remove changes
    /// both, and the slot layout formulas divide by them.
    /// </summary>
    int pocetKarietHraca;
    int pocetKarietSupera;

    /// <summary>
    /// Index into managerMenu.menaSuperov for the avatar sprite, read from the saved key super.
    /// </summary>
    int aktualnySuper;
    /// <summary>
    /// Points read from the saved key skore; a win adds one and saves it again.
    /// </summary>
    int pocetBodov;

    /// <summary>
    /// Suit in force while a queen lies on top of the center pile; '0' means none has been picked
    /// yet.
    /// </summary>
    char farbaZvolenejKarty;
    /// <summary>
    /// Turn gate: true only while the player may play or draw; each player move clears it and the
    /// end of the opponent's move sets it again.
    /// </summary>
    bool hracKlika;

    /// <summary>
    /// Keeps one manager: the first to wake claims jadro and any other instance destroys its own
    /// GameObject. Unity's overloaded == treats a destroyed object as null, so a manager in a
    /// reloaded scene can claim the handle again.
    /// </summary>
    void Awake() {
        if (jadro == null) {
            jadro = this;
        } else if (jadro != this) {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Maps a deck index 0-23 to its suit in blocks of six: 0-5 'z', 6-11 'c', 12-17 'g', 18 and up
    /// 'a'. For example index 9 gives 'c'.
    /// </summary>
    char ZistiFarbu(int poradie) {
        if (poradie < 6) {
            return 'z';
        } else if (poradie < 12) {
            return 'c';
        } else if (poradie < 18) {
            return 'g';
        } else {
            return 'a';
        }
    }
    
    /// <summary>
    /// Maps a deck index to its value by index mod 6, in the order '9', 't', 'j', 'q', 'k', 'a';
    /// together with ZistiFarbu each of the 24 indices names a distinct card. Index 9 gives 9 % 6 =
    /// 3, so 'q', the queen of 'c'.
    /// </summary>
    char ZistiCislo(int poradie) {
        if (poradie % 6 == 0) {
            return '9';
        } else if (poradie % 6 == 1) {
            return 't';
        } else if (poradie % 6 == 2) {
            return 'j';
        } else if (poradie % 6 == 3) {
            return 'q';
        } else if (poradie % 6 == 4) {
            return 'k';
        } else {
            return 'a';
        }
    }

    /// <summary>
    /// Reads saved progress, builds the static parts of the screen and starts two coroutines that
    /// run side by side, the avatar fade-in and the deal. No card click is accepted until the deal
    /// coroutine sets hracKlika.
    /// </summary>
    void Start() {

        vyskaKarty = Screen.height / 8;
        sirkaKarty = Screen.height / 10;
        velkostSupera = Screen.height / 4;

        // Both hands start with five cards, and the deal reads its slices of poradieKariet using
        // these counts.
        pocetKarietHraca = 5;
        pocetKarietSupera = 5;

        farbaZvolenejKarty = '0';
        hracKlika = false;

        // Missing keys start a fresh run with zero points and opponent index 0.
        if (PlayerPrefs.HasKey("skore")) {
            pocetBodov = PlayerPrefs.GetInt("skore");
        } else {
            pocetBodov = 0;
        }

        if (PlayerPrefs.HasKey("super")) {
            aktualnySuper = PlayerPrefs.GetInt("super");
        } else {
            aktualnySuper = 0;
        }

        kamera.backgroundColor = Random.ColorHSV();

        // The avatar image is created here but placed and faded in by AnimaciaAvataraSupera.
        avatarSupera = new GameObject();
        avatarSupera.AddComponent<CanvasRenderer>();
        avatarSupera.transform.SetParent(plocha.transform, false);
        avatarSupera.AddComponent<Image>();
        avatarSupera.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(velkostSupera, velkostSupera);
        // aktualnySuper must be a valid index into managerMenu.menaSuperov.
        avatarSupera.GetComponent<Image>().sprite = Resources.Load<Sprite>(managerMenu.menaSuperov[aktualnySuper]);

        StartCoroutine(AnimaciaAvataraSupera(10));

        // Strip across the full width just under the avatar area, one twentieth of the screen
        // high.
        GameObject table_up = new GameObject();
        table_up.AddComponent<CanvasRenderer>();
        table_up.transform.SetParent(plocha.transform, false);
        table_up.AddComponent<Image>();
        table_up.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(Screen.width, Screen.height / 20);
        table_up.GetComponent<Image>().sprite = Resources.Load<Sprite>("table");
        table_up.transform.position = new Vector2(Screen.width / 2, Screen.height - 10 - velkostSupera);

        // Board background below the strip; its height is the screen minus the avatar size minus
        // half the strip, e.g. 800 - 200 - 20 = 580.
        table_down = new GameObject();
        table_down.AddComponent<CanvasRenderer>();
        table_down.transform.SetParent(plocha.transform, false);
        table_down.AddComponent<Image>();
        table_down.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(Screen.width, Screen.height - velkostSupera - Screen.height / 20 / 2);
        table_down.GetComponent<Image>().sprite = Resources.Load<Sprite>("point");
        // Centred in the space below the strip: for an 800 px screen, y = 400 - 10 - 100 - 10 =
        // 280.
        table_down.transform.position = new Vector2(Screen.width / 2, Screen.height / 2 - 10 - velkostSupera / 2 - Screen.height / 20 / 2 / 2);

        // Menu button at the top-left; its link id 'm' makes KliknutieLinku load the menu scene.
        GameObject menu = new GameObject();
        menu.AddComponent<CanvasRenderer>();
        menu.transform.SetParent(plocha.transform, false);
        menu.AddComponent<link>();
        menu.GetComponent<link>().id = 'm';
        menu.AddComponent<Image>();
        menu.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(velkostSupera / 2, velkostSupera / 2);
        menu.GetComponent<Image>().sprite = Resources.Load<Sprite>("menu");
        menu.transform.position = new Vector2(velkostSupera / 2 / 2, Screen.height - 10 - velkostSupera / 2 / 2);

        // The deal starts in the same frame as the avatar animation; both coroutines yield
        // independently.
        StartCoroutine(AnimaciaRozdaniaKariet());
    }

    /// <summary>
    /// Slides the avatar up by one avatar height while fading it in. Each 0.02 s step adds
    /// velkostSupera/50 to y and 0.02 to alpha, so it takes about 50 steps and one second. posun is
    /// the gap kept from the top edge. Alpha is forced to 1 afterwards because the loop stops on
    /// position, not on alpha.
    /// </summary>
    IEnumerator AnimaciaAvataraSupera(int posun) {
        Color tmpColor = avatarSupera.GetComponent<Image>().color;
        tmpColor.a = 0;
        avatarSupera.GetComponent<Image>().color = tmpColor;
        // With an 800 px screen and posun 10, the avatar starts at y = 800 - 10 - 100 - 200 = 490
        // and stops at 690.
        avatarSupera.transform.position = new Vector2(Screen.width / 2, Screen.height - posun - (velkostSupera / 2) - velkostSupera);

        while (avatarSupera.transform.position.y < Screen.height - posun - (velkostSupera / 2)) {
            avatarSupera.transform.position = new Vector2(avatarSupera.transform.position.x, avatarSupera.transform.position.y + (velkostSupera / 50f));
            tmpColor.a += 0.02f;
            avatarSupera.GetComponent<Image>().color = tmpColor;
            yield return new WaitForSeconds(0.02f);
        }
        tmpColor.a = 1;
        avatarSupera.GetComponent<Image>().color = tmpColor;
    }

    /// <summary>
    /// Shuffles the 24 deck indices and deals them in a fixed order: position 0 to the center pile,
    /// 1-5 to the player, 6-10 to the opponent and the remaining 13 to the draw pile. Each visible
    /// card is animated from the deck spot. Afterwards it builds the four suit tiles and only then
    /// sets hracKlika, so clicks during the deal are ignored.
    /// </summary>
    IEnumerator AnimaciaRozdaniaKariet() {
        // Four backs stacked with a 10 px offset each, 0.2 s apart; index 24 of
        // managerMenu.menaKariet is the sprite used for every face-down card.
        for (int i = 0; i < 4; i++) {
            kartyZozadu.Add(new GameObject());
            kartyZozadu[i].AddComponent<CanvasRenderer>();
            kartyZozadu[i].AddComponent<Image>();
            kartyZozadu[i].transform.SetParent(plocha.transform, false);
            kartyZozadu[i].GetComponent<Image>().rectTransform.sizeDelta = new Vector2(sirkaKarty, vyskaKarty);
            kartyZozadu[i].GetComponent<Image>().sprite = Resources.Load<Sprite>(managerMenu.menaKariet[24]);
            kartyZozadu[i].transform.position = new Vector2(2*(Screen.width/3) + (10+i*10), Screen.height/3 + (i*10));
            yield return new WaitForSeconds(0.2f);
        }

        // Only the top card of the decorative face-down stack gets a card component. It keeps
        // typ 'n', so a click on it goes to the draw branch in KliknutieKarty.
        kartyZozadu[3].AddComponent<card>();

        // Builds a random permutation: each card i goes into a random slot that is still -1,
        // retrying on taken slots. The -1 fill is what tells a free slot apart from one holding
        // card 0.
        int[] poradieKariet = new int[24];
        for (int i = 0; i < 24; i++) {
            poradieKariet[i] = -1;
        }
		for (int i = 0; i < 24; i++) {
            int miesto;
			do {
                miesto = Random.Range(0, 24);
			} while (poradieKariet[miesto] != -1);
            poradieKariet[miesto] = i;
		}

		// The first shuffled card opens the center pile as typ 'k' with a small random tilt.
		listStredneKarty.Add(new GameObject());
        listStredneKarty[0].AddComponent<CanvasRenderer>();
        listStredneKarty[0].AddComponent<Image>();
        listStredneKarty[0].transform.SetParent(plocha.transform, false);
        listStredneKarty[0].GetComponent<Image>().rectTransform.sizeDelta = new Vector2(sirkaKarty, vyskaKarty);
        listStredneKarty[0].GetComponent<Image>().sprite = Resources.Load<Sprite>(managerMenu.menaKariet[poradieKariet[0]]);
        listStredneKarty[0].AddComponent<card>();
        listStredneKarty[0].GetComponent<card>().typ = 'k';
        listStredneKarty[0].GetComponent<card>().hodnota = ZistiCislo(poradieKariet[0]);
        listStredneKarty[0].GetComponent<card>().farba = ZistiFarbu(poradieKariet[0]);
        listStredneKarty[0].GetComponent<card>().cislo = 0;
        listStredneKarty[0].transform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(-10, 10)));
        listStredneKarty[0].transform.position = new Vector2(2*(Screen.width/3) + 40, Screen.height/3 + 30);

        // Moves 1/50 of the horizontal and vertical span per 0.01 s step until x passes the pile
        // spot, then snaps there so rounding cannot leave the card off target.
        while (listStredneKarty[0].transform.position.x > Screen.width/3-10) {
            listStredneKarty[0].transform.position = new Vector2(listStredneKarty[0].transform.position.x - ((2*(Screen.width/3) + 40 - (Screen.width/3-10))/50f), listStredneKarty[0].transform.position.y - ((Screen.height/3 + 30 - Screen.height/3)/50f));
            yield return new WaitForSeconds(0.01f);
        }
        listStredneKarty[0].transform.position = new Vector2(Screen.width / 3 - 10, Screen.height / 3);
        
		// A queen as the opening card has no chooser, so its own suit becomes the suit in force.
		if (listStredneKarty[0].GetComponent<card>().hodnota == 'q') {
            farbaZvolenejKarty = listStredneKarty[0].GetComponent<card>().farba;
        }

        // Player cards are dealt face up with typ 'h' and cislo equal to i, and fly in one at a
        // time.
        for (int i = 0; i < pocetKarietHraca; i++) {
            listHracoveKarty.Add(new GameObject());
            listHracoveKarty[i].AddComponent<CanvasRenderer>();
            listHracoveKarty[i].AddComponent<Image>();
            listHracoveKarty[i].transform.SetParent(plocha.transform, false);
            listHracoveKarty[i].GetComponent<Image>().rectTransform.sizeDelta = new Vector2(sirkaKarty, vyskaKarty);
            listHracoveKarty[i].GetComponent<Image>().sprite = Resources.Load<Sprite>(managerMenu.menaKariet[poradieKariet[i+1]]);
			listHracoveKarty[i].AddComponent<card>();
            listHracoveKarty[i].GetComponent<card>().typ = 'h';
            listHracoveKarty[i].GetComponent<card>().hodnota = ZistiCislo(poradieKariet[i+1]);
            listHracoveKarty[i].GetComponent<card>().farba = ZistiFarbu(poradieKariet[i+1]);
            listHracoveKarty[i].GetComponent<card>().cislo = i;
            listHracoveKarty[i].transform.position = new Vector2(2*(Screen.width/3) + 40, Screen.height/3 + 30);

            // Each of about 40 steps covers 1/40 of the path to slot i. Slot x is sirkaKarty +
            // i*step + (step/2 - sirkaKarty/2) with step = (W - sirkaKarty)/count. For W = 1000,
            // an 80 px card and five cards, step is 184 and the slots fall at 132, 316, 500, 684
            // and 868; y is (800/3 - 50)/2 = 108 on an 800 px screen.
            while (listHracoveKarty[i].transform.position.y > (Screen.height/3-vyskaKarty/2)/2) {
                listHracoveKarty[i].transform.position = new Vector2(listHracoveKarty[i].transform.position.x - ((2*(Screen.width/3) + 40 -(sirkaKarty + i*((Screen.width-sirkaKarty)/pocetKarietHraca) + ((Screen.width-sirkaKarty)/pocetKarietHraca/2 - sirkaKarty/2)))/40f), listHracoveKarty[i].transform.position.y - ((Screen.height/3 + 30 - (Screen.height/3-vyskaKarty/2)/2)/40f));
                yield return new WaitForSeconds(0.01f);
            }
            listHracoveKarty[i].transform.position = new Vector2(sirkaKarty + i*((Screen.width-sirkaKarty)/pocetKarietHraca) + ((Screen.width-sirkaKarty)/pocetKarietHraca/2 - sirkaKarty/2), (Screen.height/3-vyskaKarty/2)/2);
        }

        // Each opponent card gets a face-up object that waits inactive at its slot, and a separate
        // face-down copy that is the one animated and shown.
        for (int i = 0; i < pocetKarietSupera; i++) {
			listSuperoveKarty.Add(new GameObject());
            listSuperoveKarty[i].AddComponent<CanvasRenderer>();
            listSuperoveKarty[i].AddComponent<Image>();
            listSuperoveKarty[i].transform.SetParent(plocha.transform, false);
            listSuperoveKarty[i].GetComponent<Image>().rectTransform.sizeDelta = new Vector2(sirkaKarty, vyskaKarty);
            listSuperoveKarty[i].GetComponent<Image>().sprite = Resources.Load<Sprite>(managerMenu.menaKariet[poradieKariet[i+1+pocetKarietHraca]]);
			listSuperoveKarty[i].transform.position = new Vector2(sirkaKarty + i*((Screen.width-sirkaKarty)/pocetKarietSupera) + ((Screen.width-sirkaKarty)/pocetKarietSupera/2 - sirkaKarty/2), 2*(Screen.height/3) - vyskaKarty);
			listSuperoveKarty[i].AddComponent<card>();
            listSuperoveKarty[i].GetComponent<card>().typ = 's';
            listSuperoveKarty[i].GetComponent<card>().hodnota = ZistiCislo(poradieKariet[i+1+pocetKarietHraca]);
            listSuperoveKarty[i].GetComponent<card>().farba = ZistiFarbu(poradieKariet[i+1+pocetKarietHraca]);
            listSuperoveKarty[i].GetComponent<card>().cislo = i;
            listSuperoveKarty[i].SetActive(false);

            listSuperoveKartyZozadu.Add(new GameObject());
            listSuperoveKartyZozadu[i].AddComponent<CanvasRenderer>();
            listSuperoveKartyZozadu[i].AddComponent<Image>();
            listSuperoveKartyZozadu[i].transform.SetParent(plocha.transform, false);
            listSuperoveKartyZozadu[i].GetComponent<Image>().rectTransform.sizeDelta = new Vector2(sirkaKarty, vyskaKarty);
            listSuperoveKartyZozadu[i].GetComponent<Image>().sprite = Resources.Load<Sprite>(managerMenu.menaKariet[24]);
            listSuperoveKartyZozadu[i].transform.position = new Vector2(2*(Screen.width/3) + 40, Screen.height/3 + 30);

            // The y step is the span divided by -40, so the back moves upward: with H = 800 and
            // 100 px cards it goes from 296 toward 432 at 3.4 px per step.
            while (listSuperoveKartyZozadu[i].transform.position.y < 2*(Screen.height/3) - vyskaKarty) {
                listSuperoveKartyZozadu[i].transform.position = new Vector2(listSuperoveKartyZozadu[i].transform.position.x - ((2*(Screen.width/3) + 40 -(sirkaKarty + i*((Screen.width-sirkaKarty)/pocetKarietSupera) + ((Screen.width-sirkaKarty)/pocetKarietSupera/2 - sirkaKarty/2)))/40f), listSuperoveKartyZozadu[i].transform.position.y + ((Screen.height/3 + 30 - (2*(Screen.height/3) - vyskaKarty))/(-40f)));
                yield return new WaitForSeconds(0.01f);
            }
			listSuperoveKartyZozadu[i].transform.position = new Vector2(sirkaKarty + i*((Screen.width-sirkaKarty)/pocetKarietSupera) + ((Screen.width-sirkaKarty)/pocetKarietSupera/2 - sirkaKarty/2), 2*(Screen.height/3) - vyskaKarty);
        }

        // 24 - (5 + 5 + 1) = 13 draw-pile cards, inactive and parked at the deck spot, which is
        // where a later draw animation starts from.
        for (int i = 0; i < (24-(pocetKarietSupera + pocetKarietHraca + 1)); i++) {
            listBalikoveKarty.Add(new GameObject());
            listBalikoveKarty[i].AddComponent<CanvasRenderer>();
            listBalikoveKarty[i].AddComponent<Image>();
            listBalikoveKarty[i].transform.SetParent(plocha.transform, false);
            listBalikoveKarty[i].GetComponent<Image>().rectTransform.sizeDelta = new Vector2(sirkaKarty, vyskaKarty);
            listBalikoveKarty[i].GetComponent<Image>().sprite = Resources.Load<Sprite>(managerMenu.menaKariet[poradieKariet[i+1+pocetKarietHraca+pocetKarietSupera]]);
            listBalikoveKarty[i].transform.position = new Vector2(2*(Screen.width/3) + 40, Screen.height/3 + 30);
            listBalikoveKarty[i].AddComponent<card>();
            listBalikoveKarty[i].GetComponent<card>().typ = 'b';
            listBalikoveKarty[i].GetComponent<card>().hodnota = ZistiCislo(poradieKariet[i+1+pocetKarietHraca+pocetKarietSupera]);
            listBalikoveKarty[i].GetComponent<card>().farba = ZistiFarbu(poradieKariet[i+1+pocetKarietHraca+pocetKarietSupera]);
            listBalikoveKarty[i].SetActive(false);
        }

        // Suit tiles get hodnota 'q' and cislo equal to their index; they start hidden, and their
        // typ is set only when they are shown.
        for (int i = 0; i < 4; i++) {
            volbaFarby.Add(new GameObject());
            volbaFarby[i].AddComponent<CanvasRenderer>();
            volbaFarby[i].AddComponent<Image>();
            volbaFarby[i].transform.SetParent(plocha.transform, false);
            volbaFarby[i].AddComponent<card>();
            volbaFarby[i].GetComponent<card>().hodnota = 'q';
            volbaFarby[i].GetComponent<card>().cislo = i;
            volbaFarby[i].SetActive(false);
        }

        volbaFarby[0].GetComponent<card>().farba = 'z';
        volbaFarby[0].GetComponent<Image>().sprite = Resources.Load<Sprite>("zelen");
        volbaFarby[1].GetComponent<card>().farba = 'c';
        volbaFarby[1].GetComponent<Image>().sprite = Resources.Load<Sprite>("cerven");
        volbaFarby[2].GetComponent<card>().farba = 'g';
        volbaFarby[2].GetComponent<Image>().sprite = Resources.Load<Sprite>("gula");
        volbaFarby[3].GetComponent<card>().farba = 'a';
        volbaFarby[3].GetComponent<Image>().sprite = Resources.Load<Sprite>("zalud");

        // Input opens only here, after every dealt card is in place.
        hracKlika = true;
    }
    
    /// <summary>
    /// Animates the card the player just drew, which KliknutieKarty has already appended, from the
    /// deck spot to the new last slot. It then lays out the whole hand again, because the slot
    /// width shrinks with one more card. Drawing ends the player's turn, so it hands over to
    /// SuperovTah.
    /// </summary>
    IEnumerator AnimaciaPridaniaKarty() {
        while (listHracoveKarty[pocetKarietHraca-1].transform.position.y > (Screen.height/3-vyskaKarty/2)/2) {
            listHracoveKarty[pocetKarietHraca-1].transform.position = new Vector2(listHracoveKarty[pocetKarietHraca-1].transform.position.x - ((2*(Screen.width/3) + 40 - (sirkaKarty + (pocetKarietHraca-1)*((Screen.width-sirkaKarty)/pocetKarietHraca) + ((Screen.width-sirkaKarty)/pocetKarietHraca/2 - sirkaKarty/2)))/40f), listHracoveKarty[pocetKarietHraca-1].transform.position.y - ((Screen.height/3 + 30 - (Screen.height/3-vyskaKarty/2)/2)/40f));
            yield return new WaitForSeconds(0.01f);
        }
        listHracoveKarty[pocetKarietHraca - 1].transform.position = new Vector2(sirkaKarty + (pocetKarietHraca-1)*((Screen.width-sirkaKarty)/pocetKarietHraca) + ((Screen.width-sirkaKarty)/pocetKarietHraca/2 - sirkaKarty/2), (Screen.height/3-vyskaKarty/2)/2);
        
		// Slot width depends on pocetKarietHraca, so every earlier card shifts left to make room.
		for (int i = 0; i < pocetKarietHraca; i++) {
			listHracoveKarty[i].transform.position = new Vector2(sirkaKarty + i*((Screen.width-sirkaKarty)/pocetKarietHraca) + ((Screen.width-sirkaKarty)/pocetKarietHraca/2 - sirkaKarty/2), 
				(Screen.height/3-vyskaKarty/2)/2);
        }

        SuperovTah();
    }

    /// <summary>
    /// Creates the face-down copy for the card SuperovTah just added to listSuperoveKarty, appended
    /// at index pocetKarietSupera - 1 so the two lists stay aligned. After flying it in and laying
    /// out all backs again, it gives the turn back to the player.
    /// </summary>
    IEnumerator AnimaciaPridaniaKartySuperovi() {
        listSuperoveKartyZozadu.Add(new GameObject());
        listSuperoveKartyZozadu[pocetKarietSupera - 1].AddComponent<CanvasRenderer>();
        listSuperoveKartyZozadu[pocetKarietSupera - 1].AddComponent<Image>();
        listSuperoveKartyZozadu[pocetKarietSupera - 1].transform.SetParent(plocha.transform, false);
        listSuperoveKartyZozadu[pocetKarietSupera - 1].GetComponent<Image>().rectTransform.sizeDelta = new Vector2(sirkaKarty, vyskaKarty);
        listSuperoveKartyZozadu[pocetKarietSupera - 1].GetComponent<Image>().sprite = Resources.Load<Sprite>(managerMenu.menaKariet[24]);
        listSuperoveKartyZozadu[pocetKarietSupera - 1].transform.position = new Vector2(2*(Screen.width/3) + 40, Screen.height/3 + 30);

        while (listSuperoveKartyZozadu[pocetKarietSupera - 1].transform.position.y < 2*(Screen.height/3) - vyskaKarty) {
            listSuperoveKartyZozadu[pocetKarietSupera - 1].transform.position = new Vector2(listSuperoveKartyZozadu[pocetKarietSupera - 1].transform.position.x - ((2*(Screen.width/3) + 40 -(sirkaKarty + (pocetKarietSupera - 1)*((Screen.width-sirkaKarty)/pocetKarietSupera) + ((Screen.width-sirkaKarty)/pocetKarietSupera/2 - sirkaKarty/2)))/40f), listSuperoveKartyZozadu[pocetKarietSupera - 1].transform.position.y + ((Screen.height/3 + 30 - (2*(Screen.height/3) - vyskaKarty))/(-40f)));
            yield return new WaitForSeconds(0.01f);
        }
        listSuperoveKartyZozadu[pocetKarietSupera - 1].transform.position = new Vector2(sirkaKarty + (pocetKarietSupera - 1)*((Screen.width-sirkaKarty)/pocetKarietSupera) + ((Screen.width-sirkaKarty)/pocetKarietSupera/2 - sirkaKarty/2), 2*(Screen.height/3) - vyskaKarty);
        
        for (int i = 0; i < pocetKarietSupera; i++) {
			listSuperoveKartyZozadu[i].transform.position = new Vector2(sirkaKarty + i*((Screen.width-sirkaKarty)/pocetKarietSupera) + ((Screen.width-sirkaKarty)/pocetKarietSupera/2 - sirkaKarty/2), 2*(Screen.height/3) - vyskaKarty);
        }

        hracKlika = true;
    }

    /// <summary>
    /// Moves the card the player just played from its hand spot up to the center pile, then decides
    /// what follows. An empty hand starts the win animation. A queen opens the suit chooser and
    /// leaves hracKlika false, so only a suit tile can be clicked. Any other card passes the turn
    /// to SuperovTah.
    /// </summary>
    IEnumerator AnimaciaOdobratiaKarty() {
        Vector2 povodnaPozicia = listStredneKarty[listStredneKarty.Count-1].transform.position;

        // Each step is 1/50 of the offset from the start spot to the pile; the loop stops once y
        // reaches H/3, since hand cards lie below the pile.
        while (listStredneKarty[listStredneKarty.Count-1].transform.position.y < Screen.height/3) {
            listStredneKarty[listStredneKarty.Count-1].transform.position = new Vector2(listStredneKarty[listStredneKarty.Count-1].transform.position.x - ((povodnaPozicia.x - (Screen.width/3-10))/50), listStredneKarty[listStredneKarty.Count-1].transform.position.y + ((Screen.height/3 - povodnaPozicia.y)/50));
            yield return new WaitForSeconds(0.01f);
        }
        listStredneKarty[listStredneKarty.Count-1].transform.position = new Vector2(Screen.width / 3 - 10, Screen.height / 3);

        if (listHracoveKarty.Count == 0) {
            StartCoroutine(animaciaSkore(true));
            yield return new WaitForSeconds(0.5f);
        } else if (listStredneKarty[listStredneKarty.Count-1].GetComponent<card>().hodnota == 'q') {
            // Suit letter to tile index: 'z' 0, 'c' 1, 'g' 2, and anything else, including the
            // unset '0', 3.
            int cisloFarby;
			if (farbaZvolenejKarty == 'z') {
                cisloFarby = 0;
            } else if (farbaZvolenejKarty == 'c') {
                cisloFarby = 1;
            } else if (farbaZvolenejKarty == 'g') {
                cisloFarby = 2;
            } else {
                cisloFarby = 3;
            }
            volbaFarby[cisloFarby].SetActive(false);
            // The tiles form a 2x2 grid centred on the pile, z top-left, c top-right, g
            // bottom-left, a bottom-right, each offset by a third of the card width and height.
            volbaFarby[0].transform.position = new Vector2((Screen.width/3-10) - (sirkaKarty/3f), (Screen.height/3) + (vyskaKarty/3f));
            volbaFarby[1].transform.position = new Vector2((Screen.width/3-10) + (sirkaKarty/3f), (Screen.height/3) + (vyskaKarty/3f));
            volbaFarby[2].transform.position = new Vector2((Screen.width/3-10) - (sirkaKarty/3f), (Screen.height/3) - (vyskaKarty/3f));
            volbaFarby[3].transform.position = new Vector2((Screen.width/3-10) + (sirkaKarty/3f), (Screen.height/3) - (vyskaKarty/3f));
            foreach (GameObject item in volbaFarby) {
                item.GetComponent<card>().typ = 'f';
                item.GetComponent<Image>().rectTransform.sizeDelta = new Vector2((2*sirkaKarty/3f), (2*vyskaKarty/3f));
                // A sibling index past the end moves the tile to the last place, so it draws above
                // the cards.
                item.GetComponent<Image>().rectTransform.SetSiblingIndex(99);
                item.SetActive(true);
                yield return new WaitForSeconds(0.3f);
                // A suit clicked meanwhile hides or marks this tile and ends the choice, so the
                // remaining tiles stay hidden.
                if (!item.activeSelf || item.GetComponent<card>().typ != 'f') {
                    break;
                }
            }
        } else {
            SuperovTah();
        }
    }

    /// <summary>
    /// Moves the opponent's played card down to the pile. For a queen it picks the suit itself and
    /// shows the matching tile full size on the pile as typ 'k', so the tile cannot be clicked. An
    /// empty opponent hand then starts the loss animation; otherwise the player gets the turn.
    /// </summary>
    IEnumerator AnimaciaOdobratiaKartySupera() {
        Vector2 povodnaPozicia = listStredneKarty[listStredneKarty.Count-1].transform.position;

        // Opponent cards lie above the pile, so this loop runs while y is still above H/3.
        while (listStredneKarty[listStredneKarty.Count-1].transform.position.y > Screen.height/3) {
            listStredneKarty[listStredneKarty.Count-1].transform.position = new Vector2(listStredneKarty[listStredneKarty.Count-1].transform.position.x - ((povodnaPozicia.x - (Screen.width/3-10))/50), listStredneKarty[listStredneKarty.Count-1].transform.position.y + ((Screen.height/3 - povodnaPozicia.y)/50));
            yield return new WaitForSeconds(0.01f);
        }
        listStredneKarty[listStredneKarty.Count-1].transform.position = new Vector2(Screen.width / 3 - 10, Screen.height / 3);

        if (listStredneKarty[listStredneKarty.Count-1].GetComponent<card>().hodnota == 'q') {
            // The chosen suit is that of listSuperoveKarty[0], so if the player draws instead of
            // playing, SuperovTah finds that card by the suit in force; with an empty hand the
            // queen's own suit is used.
            if (pocetKarietSupera != 0) {
                farbaZvolenejKarty = listSuperoveKarty[0].GetComponent<card>().farba;
            } else {
                farbaZvolenejKarty = listStredneKarty[listStredneKarty.Count - 1].GetComponent<card>().farba;
            }

            int cisloFarby;
            if (farbaZvolenejKarty == 'z') {
				cisloFarby = 0;
			} else if (farbaZvolenejKarty == 'c') {
				cisloFarby = 1;
			} else if (farbaZvolenejKarty == 'g') {
				cisloFarby = 2;
			} else {
				cisloFarby = 3;
			}
            volbaFarby[cisloFarby].transform.position = new Vector2(Screen.width / 3 - 10, Screen.height / 3);
            volbaFarby[cisloFarby].GetComponent<card>().typ = 'k';
            volbaFarby[cisloFarby].GetComponent<Image>().rectTransform.sizeDelta = new Vector2(sirkaKarty, vyskaKarty);
            volbaFarby[cisloFarby].GetComponent<Image>().rectTransform.SetSiblingIndex(99);
            volbaFarby[cisloFarby].SetActive(true);
        }

        // This check comes after the queen handling, so a final queen still shows its tile before
        // the loss animation starts.
        if (listSuperoveKarty.Count == 0) {
            StartCoroutine(animaciaSkore(false));
            yield return new WaitForSeconds(0.5f);
        } else {
            hracKlika = true;
        }
    }

    /// <summary>
    /// Ends the round. Over 50 steps of 0.04 s it moves table_down through sibling indices 0-49 so
    /// it is drawn over more and more of the board. It then shows the result image with link id 'w'
    /// or 'l' and two pairs of texts. On a win it adds one point, saves skore and animates ten
    /// drops from the avatar onto the image. Play continues only through a click on that image or
    /// the menu button.
    /// </summary>
    IEnumerator animaciaSkore(bool win) {
        for (int i = 0; i < 50; i++) {
            table_down.GetComponent<Image>().rectTransform.SetSiblingIndex(i);
            yield return new WaitForSeconds(0.04f);
        }

        List<GameObject> skore = new List<GameObject>();
        // Texts 1 and 3 repeat texts 0 and 2 shifted down-left by velkostSupera/70, which gives
        // the lettering a shadow.
        for (int i = 0; i < 4; i++) {
            skore.Add(new GameObject());
            skore[i].AddComponent<CanvasRenderer>();
            skore[i].AddComponent<RectTransform>();
            skore[i].transform.SetParent(plocha.transform, false);
            skore[i].AddComponent<Text>();
            skore[i].GetComponent<Text>().font = Resources.Load<Font>("font");
            skore[i].GetComponent<Text>().fontSize = velkostSupera / 5;
            skore[i].GetComponent<Text>().fontStyle = FontStyle.Italic;
            skore[i].GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
            skore[i].GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, velkostSupera/4);
            skore[i].GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        }
        skore[0].GetComponent<Text>().color = new Color(0, 0, 150);
        skore[0].transform.position = new Vector2(Screen.width/2, (((Screen.height/3) - velkostSupera*0.6f)/2));
        skore[1].GetComponent<Text>().color = new Color(150, 0, 150);
        skore[1].transform.position = new Vector2(skore[0].transform.position.x - (velkostSupera/70), skore[0].transform.position.y - (velkostSupera/70));
        skore[2].GetComponent<Text>().color = skore[0].GetComponent<Text>().color;
        skore[2].transform.position = new Vector2(Screen.width/2, 2*Screen.height/3 - skore[2].GetComponent<Text>().fontSize);
        skore[3].GetComponent<Text>().color = skore[1].GetComponent<Text>().color;
        skore[3].transform.position = new Vector2(skore[2].transform.position.x - (velkostSupera/70), skore[2].transform.position.y - (velkostSupera/70));
        
        GameObject kibliky = new GameObject();
        kibliky.AddComponent<CanvasRenderer>();
        kibliky.transform.SetParent(plocha.transform, false);
        kibliky.AddComponent<link>();
        kibliky.AddComponent<Image>();
        kibliky.GetComponent<Image>().rectTransform.sizeDelta = new Vector2((velkostSupera*1.2f), (velkostSupera*1.2f));
        kibliky.transform.position = new Vector2(Screen.width/2, Screen.height/3);
        if (win) {
            kibliky.GetComponent<Image>().sprite = Resources.Load<Sprite>("kibliky");
            kibliky.GetComponent<link>().id = 'w';
        } else {
            kibliky.GetComponent<Image>().sprite = Resources.Load<Sprite>("kiblikyBW");
            kibliky.GetComponent<link>().id = 'l';
        }
        Color tmpColor = kibliky.GetComponent<Image>().color;
        tmpColor.a = 0;
        kibliky.GetComponent<Image>().color = tmpColor;
        
        // Fade-in of 0.02 alpha per 0.02 s step, about one second in all.
        while (tmpColor.a < 1) {
            tmpColor.a += 0.02f;
            kibliky.GetComponent<Image>().color = tmpColor;
            yield return new WaitForSeconds(0.02f);
        }
        tmpColor.a = 1;
        kibliky.GetComponent<Image>().color = tmpColor;

        if (win) {
            // The text shows the old total with +1 appended before pocetBodov is raised and saved
            // just below.
            skore[0].GetComponent<Text>().text = "SCORE: " + pocetBodov + "+1";
            skore[1].GetComponent<Text>().text = skore[0].GetComponent<Text>().text;
            skore[2].GetComponent<Text>().text = "YOU WIN   =";
            skore[3].GetComponent<Text>().text = skore[2].GetComponent<Text>().text;
            pocetBodov += 1;
            PlayerPrefs.SetInt("skore", pocetBodov);
            
            GameObject kvapka = new GameObject();
            kvapka.AddComponent<CanvasRenderer>();
            kvapka.transform.SetParent(plocha.transform, false);
            kvapka.AddComponent<Image>();
            kvapka.GetComponent<Image>().sprite = Resources.Load<Sprite>("kvapka");
            // The step is fixed once, before the drop is first moved to the avatar, as one
            // fifteenth of its vertical distance from the result image.
            float tmpVzdialenost = ((kvapka.transform.position.y - kibliky.transform.position.y) / 15);
            
            // Ten drops in sequence: each starts at a random x across the avatar's width at the
            // avatar's height and falls until it passes the image. Its size is a random int from
            // velkostSupera/2 up to but not including 2*velkostSupera, shaped 15% wide and 20%
            // high, so with velkostSupera 200 a size of 300 gives a 45 by 60 drop.
            for (int i = 0; i < 10; i++) {
                kvapka.transform.position = new Vector2(Random.Range(avatarSupera.transform.position.x - (velkostSupera / 2), avatarSupera.transform.position.x + (velkostSupera / 2)), avatarSupera.transform.position.y);
                float tmpVelkost = Random.Range((velkostSupera / 2), (velkostSupera * 2));
                kvapka.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(tmpVelkost * 0.15f, tmpVelkost * 0.2f);
                while (kvapka.transform.position.y > kibliky.transform.position.y) {
                    kvapka.transform.position = new Vector2(kvapka.transform.position.x, kvapka.transform.position.y - tmpVzdialenost);
                    yield return new WaitForSeconds(0.01f);
                }
            }
            kvapka.SetActive(false);
        } else {
            skore[0].GetComponent<Text>().text = "SCORE: " + pocetBodov;
            skore[1].GetComponent<Text>().text = skore[0].GetComponent<Text>().text;
            skore[2].GetComponent<Text>().text = "YOU LOSE   <";
            skore[3].GetComponent<Text>().text = skore[2].GetComponent<Text>().text;
        }
    }

    /// <summary>
    /// Opponent move, taking the first match in hand order. On a queen it looks for the suit in
    /// force; otherwise it looks for the same value, then the same suit, and if nothing matched it
    /// takes its first queen. With no playable card it draws one, recycling the center pile when
    /// the draw pile is empty, and ends through AnimaciaPridaniaKartySuperovi; otherwise it plays
    /// the card and ends through AnimaciaOdobratiaKartySupera.
    /// </summary>
    void SuperovTah() {
        // -1 means no card chosen; a found value is the card's cislo, which equals its index in
        // listSuperoveKarty.
        int cislo_karty_urcene_na_tah = -1;
        
        if (listStredneKarty[listStredneKarty.Count - 1].GetComponent<card>().hodnota == 'q') {
            for (int i = 0; i < pocetKarietSupera; i++) {
                if (farbaZvolenejKarty == listSuperoveKarty[i].GetComponent<card>().farba) {
                    cislo_karty_urcene_na_tah = listSuperoveKarty[i].GetComponent<card>().cislo;
                    break;
                }
            }
        } else {
            for (int i = 0; i < pocetKarietSupera; i++) {
                if (listStredneKarty[listStredneKarty.Count - 1].GetComponent<card>().hodnota == listSuperoveKarty[i].GetComponent<card>().hodnota) {
                    cislo_karty_urcene_na_tah = listSuperoveKarty[i].GetComponent<card>().cislo;
                    break;
                }
            }

            // Value is tried before suit, so a same-value card of another suit is preferred over a
            // same-suit card.
            if (cislo_karty_urcene_na_tah == -1) {
                for (int i = 0; i < pocetKarietSupera; i++) {
                    if (listStredneKarty[listStredneKarty.Count - 1].GetComponent<card>().farba == listSuperoveKarty[i].GetComponent<card>().farba) {
                        cislo_karty_urcene_na_tah = listSuperoveKarty[i].GetComponent<card>().cislo;
                        break;
                    }
                }
            }
        }

        // Fallback when nothing matched: the first queen in hand, which is legal on any top card,
        // including another queen.
        if (cislo_karty_urcene_na_tah == -1) {
            for (int i = 0; i < pocetKarietSupera; i++) {
                if (listSuperoveKarty[i].GetComponent<card>().hodnota == 'q') {
                    cislo_karty_urcene_na_tah = listSuperoveKarty[i].GetComponent<card>().cislo;
                    break;
                }
            }
        }
        
        // With an empty draw pile and a single center card nothing can be drawn, so the round
        // ends: the player loses only when holding more cards than the opponent, and a tie counts
        // as a win.
        if (cislo_karty_urcene_na_tah == -1) {
            if (listBalikoveKarty.Count == 0) {
                if (listStredneKarty.Count == 1) {
                    if (pocetKarietHraca > pocetKarietSupera) {
                        StartCoroutine(animaciaSkore(false));
                    } else {
                        StartCoroutine(animaciaSkore(true));
                    }
                    return;
                } else {
                    // Recycling moves the center pile back card by card from the top, hidden and
                    // untilted, so listBalikoveKarty[0] is the old top card, which goes straight
                    // back as the only center card. The draw below then takes the end of the list,
                    // the old bottom card.
                    while (listStredneKarty.Count != 0) {
                        listBalikoveKarty.Add(listStredneKarty[listStredneKarty.Count - 1]);
                        listStredneKarty.RemoveAt(listStredneKarty.Count-1);
                        listBalikoveKarty[listBalikoveKarty.Count - 1].GetComponent<card>().typ = 'b';
                        listBalikoveKarty[listBalikoveKarty.Count - 1].GetComponent<card>().cislo = listBalikoveKarty.Count-1;
                        listBalikoveKarty[listBalikoveKarty.Count - 1].GetComponent<Image>().rectTransform.SetSiblingIndex(99);
                        listBalikoveKarty[listBalikoveKarty.Count - 1].transform.rotation = Quaternion.identity;
                        listBalikoveKarty[listBalikoveKarty.Count - 1].transform.position = new Vector2(2*(Screen.width/3) + 40, Screen.height/3 + 30);
                        listBalikoveKarty[listBalikoveKarty.Count - 1].SetActive(false);
                    }
                    foreach (GameObject item in volbaFarby) {
                        item.SetActive(false);
                    }
                    listStredneKarty.Add(listBalikoveKarty[0]);
                    listBalikoveKarty.RemoveAt(0);
                    listStredneKarty[0].GetComponent<card>().typ = 'k';
                    listStredneKarty[0].GetComponent<card>().cislo = 0;
                    listStredneKarty[0].transform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(-10, 10)));
                    listStredneKarty[0].transform.position = new Vector2(Screen.width / 3 - 10, Screen.height / 3);
                    listStredneKarty[0].SetActive(true);
                }
            }

            // The count is raised first so the slot formula below already uses the new hand size.
            pocetKarietSupera++;
            listSuperoveKarty.Add(listBalikoveKarty[listBalikoveKarty.Count - 1]);
            listBalikoveKarty.RemoveAt(listBalikoveKarty.Count - 1);
            listSuperoveKarty[pocetKarietSupera - 1].GetComponent<card>().typ = 's';
            listSuperoveKarty[pocetKarietSupera - 1].GetComponent<card>().cislo = pocetKarietSupera-1;
            listSuperoveKarty[pocetKarietSupera - 1].GetComponent<Image>().rectTransform.SetSiblingIndex(99);
            listSuperoveKarty[pocetKarietSupera - 1].transform.position = new Vector2(sirkaKarty + (pocetKarietSupera-1)*((Screen.width-sirkaKarty)/pocetKarietSupera) + ((Screen.width-sirkaKarty)/pocetKarietSupera/2 - sirkaKarty/2), 2*(Screen.height/3) - vyskaKarty);
            // The face-up object stays hidden; AnimaciaPridaniaKartySuperovi adds the visible
            // back.
            listSuperoveKarty[pocetKarietSupera - 1].SetActive(false);
            
            for (int i = 0; i < pocetKarietSupera; i++) {
                listSuperoveKarty[i].transform.position = new Vector2(sirkaKarty + i*((Screen.width-sirkaKarty)/pocetKarietSupera) + ((Screen.width-sirkaKarty)/pocetKarietSupera/2 - sirkaKarty/2), 
                    2*(Screen.height/3) - vyskaKarty);
            }

            StartCoroutine(AnimaciaPridaniaKartySuperovi());
        } else {
            // Playing shows the hidden face-up object in place of its back at the same index, then
            // removes that index from both hand lists.
            listSuperoveKarty[cislo_karty_urcene_na_tah].SetActive(true);
            listSuperoveKartyZozadu[cislo_karty_urcene_na_tah].SetActive(false);
            listSuperoveKartyZozadu.RemoveAt(cislo_karty_urcene_na_tah);
            listStredneKarty.Add(listSuperoveKarty[cislo_karty_urcene_na_tah]);
            listSuperoveKarty.RemoveAt(cislo_karty_urcene_na_tah);
            pocetKarietSupera--;
            listStredneKarty[listStredneKarty.Count-1].GetComponent<card>().typ = 'k';
            listStredneKarty[listStredneKarty.Count-1].GetComponent<card>().cislo = listStredneKarty.Count-1;
            listStredneKarty[listStredneKarty.Count-1].transform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(-10, 10)));
            listStredneKarty[listStredneKarty.Count-1].GetComponent<Image>().rectTransform.SetSiblingIndex(99);

            // Reindexes cislo after the removal so it again equals each card's list index, and
            // lays out both lists on the smaller slot count.
            for (int i = 0; i < pocetKarietSupera; i++) {
                listSuperoveKarty[i].GetComponent<card>().cislo = i;
                listSuperoveKarty[i].transform.position = new Vector2(sirkaKarty + i*((Screen.width-sirkaKarty)/pocetKarietSupera) + ((Screen.width-sirkaKarty)/pocetKarietSupera/2 - sirkaKarty/2), 2*(Screen.height/3) - vyskaKarty);
                listSuperoveKartyZozadu[i].transform.position = new Vector2(sirkaKarty + i*((Screen.width-sirkaKarty)/pocetKarietSupera) + ((Screen.width-sirkaKarty)/pocetKarietSupera/2 - sirkaKarty/2), 2*(Screen.height/3) - vyskaKarty);
            }
            
			StartCoroutine(AnimaciaOdobratiaKartySupera());
        }
    }

    /// <summary>
    /// Handles a click on any card component. While hracKlika is true, typ 'n' (the deck) draws a
    /// card and typ 'h' tries to play that hand card. Typ 'f' suit tiles are handled only while it
    /// is false, which is the state a played queen leaves behind. Other typ values, such as 'k' for
    /// pile cards, do nothing.
    /// </summary>
    public void KliknutieKarty(card karta) {
        if (hracKlika) {
            if (karta.typ == 'n') {
                hracKlika = false;
                // Same end-of-round and recycle rule as in SuperovTah; a tie in hand size counts
                // as the player's win.
                if (listBalikoveKarty.Count == 0) {
                    if (listStredneKarty.Count == 1) {
                        if (pocetKarietHraca > pocetKarietSupera) {
                            StartCoroutine(animaciaSkore(false));
                        } else {
                            StartCoroutine(animaciaSkore(true));
                        }
                        return;
                    } else {
                        while (listStredneKarty.Count != 0) {
                            listBalikoveKarty.Add(listStredneKarty[listStredneKarty.Count - 1]);
                            listStredneKarty.RemoveAt(listStredneKarty.Count-1);
                            listBalikoveKarty[listBalikoveKarty.Count - 1].GetComponent<card>().typ = 'b';
                            listBalikoveKarty[listBalikoveKarty.Count - 1].GetComponent<card>().cislo = listBalikoveKarty.Count-1;
                            listBalikoveKarty[listBalikoveKarty.Count - 1].GetComponent<Image>().rectTransform.SetSiblingIndex(99);
                            listBalikoveKarty[listBalikoveKarty.Count - 1].transform.rotation = Quaternion.identity;
                            listBalikoveKarty[listBalikoveKarty.Count - 1].transform.position = new Vector2(2*(Screen.width/3) + 40, Screen.height/3 + 30);
                            listBalikoveKarty[listBalikoveKarty.Count - 1].SetActive(false);
                        }
                        foreach (GameObject item in volbaFarby) {
                            item.SetActive(false);
                        }
                        listStredneKarty.Add(listBalikoveKarty[0]);
                        listBalikoveKarty.RemoveAt(0);
                        listStredneKarty[0].GetComponent<card>().typ = 'k';
                        listStredneKarty[0].GetComponent<card>().cislo = 0;
                        listStredneKarty[0].transform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(-10, 10)));
                        listStredneKarty[0].transform.position = new Vector2(Screen.width / 3 - 10, Screen.height / 3);
                        listStredneKarty[0].SetActive(true);
                    }
                }
                // The drawn card is appended with cislo equal to its new index, brought to the
                // front and made visible at the deck spot, where AnimaciaPridaniaKarty picks it
                // up.
                pocetKarietHraca++;
                listHracoveKarty.Add(listBalikoveKarty[listBalikoveKarty.Count - 1]);
                listBalikoveKarty.RemoveAt(listBalikoveKarty.Count - 1);
                listHracoveKarty[pocetKarietHraca - 1].GetComponent<card>().typ = 'h';
                listHracoveKarty[pocetKarietHraca - 1].GetComponent<card>().cislo = pocetKarietHraca-1;
                listHracoveKarty[pocetKarietHraca - 1].GetComponent<Image>().rectTransform.SetSiblingIndex(99);
                listHracoveKarty[pocetKarietHraca - 1].SetActive(true);
                StartCoroutine(AnimaciaPridaniaKarty());
            } else if (karta.typ == 'h') {
                bool boloKlikniete = false;

                // Legality: a queen on top requires the suit in force or another queen; otherwise
                // suit or value must match, and a queen may be played on anything. On a 'c' nine,
                // a 'g' nine or any queen is accepted but a 'g' king is not.
                if (listStredneKarty[listStredneKarty.Count - 1].GetComponent<card>().hodnota == 'q') {
                    if ((farbaZvolenejKarty == karta.farba) || (karta.hodnota == 'q')) {
                        boloKlikniete = true;
                    }
                } else if ((listStredneKarty[listStredneKarty.Count - 1].GetComponent<card>().farba == karta.farba)
                    || (listStredneKarty[listStredneKarty.Count - 1].GetComponent<card>().hodnota == karta.hodnota)
                    || (karta.hodnota == 'q')) {
					boloKlikniete = true;
                }

                if (boloKlikniete) {
                    hracKlika = false;
                    // karta.cislo is used as the list index, which relies on the reindexing done
                    // after every removal.
                    listStredneKarty.Add(listHracoveKarty[karta.cislo]);
                    listHracoveKarty.RemoveAt(karta.cislo);
                    pocetKarietHraca--;
                    listStredneKarty[listStredneKarty.Count-1].GetComponent<card>().typ = 'k';
                    listStredneKarty[listStredneKarty.Count-1].GetComponent<card>().cislo = listStredneKarty.Count-1;
                    listStredneKarty[listStredneKarty.Count-1].transform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(-10, 10)));
                    listStredneKarty[listStredneKarty.Count-1].GetComponent<Image>().rectTransform.SetSiblingIndex(99);

                    // Reindexes and lays out the remaining hand on the new count; with an empty
                    // hand the loop does nothing and AnimaciaOdobratiaKarty declares the win.
                    for (int i = 0; i < pocetKarietHraca; i++) {
                        listHracoveKarty[i].GetComponent<card>().cislo = i;
                        listHracoveKarty[i].transform.position = new Vector2(sirkaKarty + i*((Screen.width-sirkaKarty)/pocetKarietHraca) + ((Screen.width-sirkaKarty)/pocetKarietHraca/2 - sirkaKarty/2), 
                            (Screen.height/3-vyskaKarty/2)/2);
                    }

                    StartCoroutine(AnimaciaOdobratiaKarty());
                }
            }
        } else if (karta.typ == 'f') {
            // Choosing a suit hides all four tiles, then shows the chosen one full size on the
            // pile as typ 'k' so it cannot be clicked again, records its suit and passes the turn.
            foreach (GameObject farba in volbaFarby) {
                farba.SetActive(false);
            }
            volbaFarby[karta.cislo].transform.position = new Vector2(Screen.width / 3 - 10, Screen.height / 3);
            volbaFarby[karta.cislo].GetComponent<card>().typ = 'k';
            volbaFarby[karta.cislo].GetComponent<Image>().rectTransform.sizeDelta = new Vector2(sirkaKarty, vyskaKarty);
            volbaFarby[karta.cislo].SetActive(true);
            farbaZvolenejKarty = volbaFarby[karta.cislo].GetComponent<card>().farba;
            SuperovTah();
        }
    }

    /// <summary>
    /// Routes clicks on link components. Id 'm' opens the menu. For the result image, a score equal
    /// to the last entry of managerMenu.bodySuperov opens the congrat scene whether the round was
    /// won or lost. After a win, the first entry equal to the score becomes the saved opponent
    /// index super and the select scene opens; otherwise the menu opens.
    /// </summary>
    public void KliknutieLinku(link odkaz) {
        if (odkaz.id == 'm') {
            SceneManager.LoadScene("menu");
        } else {
            if (pocetBodov == managerMenu.bodySuperov[managerMenu.bodySuperov.Length-1]) {
				SceneManager.LoadScene("congrat");
            } else if (odkaz.id == 'w') {
                // If bodySuperov held 0, 3 and 6 and a win raised the score to 3, super becomes 1;
                // a score of 4 matches nothing and leads to the menu.
                for (int i = 0; i < managerMenu.bodySuperov.Length; i++) {
                    if (pocetBodov == managerMenu.bodySuperov[i]) {
                        PlayerPrefs.SetInt("super", i);
                        SceneManager.LoadScene("select");
                        return;
                    }
                }
                SceneManager.LoadScene("menu");
            } else {
                SceneManager.LoadScene("menu");
            }
        }
    }
}
