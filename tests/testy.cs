/*
 * Drives the game through the static API of start in xUnit facts. Each fact writes the saved score
 * and opponent, loads a scene with start.Spusti, then clicks and reads the canvas. Every click
 * runs frames until nothing waits, so the assertions see the settled state. Cards are found as
 * card components among all canvas children, hidden or not, and grouped by their typ letter.
 * Nastav then overwrites a card's farba and hodnota to pick the faces a case needs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Goes through the start's own scenes and clicks: loads a scene, runs frames until nothing waits,
/// clicks objects and reads the canvas. Faces of dealt cards are set where a case needs them.
/// </summary>
public class testy {
    /// <summary>
    /// Both keys are written before loading because PlayerPrefs keeps its values in a static cache
    /// and in PlayerPrefs.txt, so a fact would otherwise start from what the previous one saved.
    /// </summary>
    static void Spusti(string scena, int skore, int super) {
        PlayerPrefs.SetInt("skore", skore);
        PlayerPrefs.SetInt("super", super);
        start.Spusti(scena);
    }

    // Cards of one typ, active or not, in the order of their index in their list.
    static List<card> Karty(char typ) {
        // Canvas order is drawing order and can change. Sorting by cislo gives indexes such as
        // Karty('h')[0] that do not.
        return start.Objekty().Select(o => o.GetComponent<card>()).Where(k => k != null && k.typ == typ).OrderBy(k => k.cislo).ToList();
    }

    // The centre's faces (not the suit tiles), bottom first.
    static List<card> Stred() {
        // Objects of typ 'k' can also show a suit tile such as "cerven", so only sprites named in
        // menaKariet count here.
        return Karty('k').Where(k => managerMenu.menaKariet.Contains(Obrazok(k.gameObject))).ToList();
    }

    static card Vrch() { return Stred().Last(); }

    /// <summary>
    /// Null when there is no Image or no sprite, so it can be compared with a name without a check.
    /// </summary>
    static string Obrazok(GameObject o) { return o.GetComponent<Image>()?.sprite?.name; }

    static List<string> Texty() {
        // Only active Text objects are read, so hidden labels never match an assertion.
        return start.Plocha().Where(o => o.GetComponent<Text>() != null).Select(o => o.GetComponent<Text>().text).ToList();
    }

    static void Klikni(string obrazok) {
        // Last takes the matching clickable drawn on top. With no match it throws, which fails the
        // fact.
        start.Klikni(start.Klikatelne().Last(o => Obrazok(o) == obrazok));
    }

    static void Klikni(card karta) { start.Klikni(karta.gameObject); }

    /// <summary>
    /// Only the two fields change; the sprite keeps its dealt name. For example, "zq" gives farba
    /// 'z' and hodnota 'q'.
    /// </summary>
    static void Nastav(card karta, string tvar) {
        karta.farba = tvar[0];
        karta.hodnota = tvar[1];
    }

    /// <summary>
    /// Faces repeat in turn: five cards with ("ct", "za") get ct, za, ct, za, ct, and a single face
    /// sets every card.
    /// </summary>
    static void Nastav(List<card> karty, params string[] tvary) {
        for (int i = 0; i < karty.Count; i++) {
            Nastav(karty[i], tvary[i % tvary.Length]);
        }
    }

    /// <summary>
    /// Counts active backs that carry no card component, minus 3. The facts compare the result with
    /// the number of 's' cards.
    /// </summary>
    static int PocetZozadu() { return start.Plocha().Count(o => Obrazok(o) == "zozadu" && o.GetComponent<card>() == null) - 3; }

    // The player plays five cards of one suit while the opponent, holding nothing that fits, draws.
    static void VyhrajHru() {
        Nastav(Vrch(), "z9");
        Nastav(Karty('s'), "c9");
        Nastav(Karty('b'), "c9");
        // Every face has suit z and there is no queen, since a queen opens the suit choice. After
        // the first play, no c9 shares a suit or rank with the top.
        foreach (string tvar in new[] { "zt", "zj", "zk", "za", "zt" }) {
            Nastav(Karty('h')[0], tvar);
            Klikni(Karty('h')[0]);
        }
    }

    [Fact]
    public void MenuVediDoHryAjNaVyber() {
        // Saved opponent 0 shows super0. sipkaRC is the 'p' link and vyber is the 's' link.
        Spusti("menu", 0, 0);
        Assert.Contains(start.Plocha(), o => Obrazok(o) == "super0");
        Klikni("sipkaRC");
        Assert.Equal("game", start.scena);
        Assert.Equal(5, Karty('h').Count);

        Spusti("menu", 0, 0);
        Klikni("vyber");
        Assert.Equal("select", start.scena);
    }

    [Fact]
    public void RozdanieDavaPatAPatJednuDoStreduATrinastDoBalika() {
        Spusti("game", 0, 0);
        Assert.Equal(5, Karty('h').Count(k => k.gameObject.activeSelf));
        Assert.Equal(5, PocetZozadu());
        Assert.True(Karty('s').All(k => !k.gameObject.activeSelf));
        Assert.Single(Stred());
        Assert.Equal(13, Karty('b').Count(k => !k.gameObject.activeSelf));
        // The 24 faces, without the back at index 24, must each be dealt exactly once across typs
        // h, k, s and b; both lists are compared sorted.
        Assert.Equal(managerMenu.menaKariet.Take(24).OrderBy(m => m), start.Objekty().Where(o => o.GetComponent<card>()?.typ is 'h' or 'k' or 's' or 'b').Select(Obrazok).OrderBy(m => m));
    }

    [Fact]
    public void ZahranaKartaIdeDoStreduASuperOdpovie() {
        Spusti("game", 0, 0);
        Nastav(Vrch(), "z9");
        Nastav(Karty('h'), "ct", "za");
        Nastav(Karty('s'), "c9", "gt", "zk", "gj", "ct");

        // ct on z9 shares neither suit nor rank, so the hand stays at five and the centre is
        // unchanged.
        Klikni(Karty('h')[0]);
        Assert.Equal(5, Karty('h').Count);
        Assert.Single(Stred());

        // za fits suit z, and of c9, gt, zk, gj, ct only zk at index 2 fits za, so the opponent
        // answers with it.
        card zahrana = Karty('h')[1];
        card odpoved = Karty('s')[2];
        Klikni(zahrana);
        Assert.Equal(4, Karty('h').Count);
        Assert.Equal(new[] { zahrana, odpoved }, Stred().Skip(1));
        Assert.True(odpoved.gameObject.activeSelf);
        Assert.Equal(4, PocetZozadu());
    }

    [Fact]
    public void TahanieZBalikaPridaKartuASuperTahaTiez() {
        Spusti("game", 0, 0);
        Nastav(Vrch(), "z9");
        Nastav(Karty('s'), "ct");
        Nastav(Karty('b'), "ct");

        // ct fits neither suit z nor rank 9, so both sides draw: the hands reach six and the pile
        // drops from 13 to 11.
        Klikni(Karty('n')[0]);
        Assert.Equal(6, Karty('h').Count);
        Assert.Equal(6, Karty('s').Count);
        Assert.Equal(6, PocetZozadu());
        Assert.Equal(11, Karty('b').Count);
    }

    [Fact]
    public void DamaUkazeFarbyAKliknutaFarbaPlatiPreSupera() {
        Spusti("game", 0, 0);
        Nastav(Vrch(), "z9");
        Nastav(Karty('h')[0], "zq");
        Nastav(Karty('s'), "zk", "ck", "gt", "ak", "ck");
        // gt is the opponent's only card of suit g, so it is the answer once "gula" is clicked.
        card gula = Karty('s')[2];

        Klikni(Karty('h')[0]);
        Assert.Equal(new[] { "zelen", "cerven", "gula", "zalud" }, Karty('f').Where(k => k.gameObject.activeSelf).Select(k => Obrazok(k.gameObject)));

        Klikni("gula");
        Assert.DoesNotContain(Karty('f'), k => k.gameObject.activeSelf);
        Assert.Same(gula, Vrch());

        // A suit clicked before all four tiles show ends the choice: the rest stay hidden.
        Spusti("game", 0, 0);
        Nastav(Vrch(), "z9");
        Nastav(Karty('h')[0], "zq");
        // Running frames only until one tile is active stops partway through the reveal, so the
        // click lands while the other tiles still wait.
        Karty('h')[0].OnPointerClick(null);
        PlayerLoop.RunUntilIdle(() => Karty('f').Any(k => k.gameObject.activeSelf));
        Klikni(Karty('f').Single(k => k.gameObject.activeSelf));
        Assert.DoesNotContain(Karty('f'), k => k.gameObject.activeSelf);
    }

    [Fact]
    public void SuperovaDamaPomenujeFarbuJehoPrvejKarty() {
        Spusti("game", 0, 0);
        Nastav(Vrch(), "z9");
        Nastav(Karty('s'), "ck", "aq", "gt");
        Nastav(Karty('h'), "zk", "ct");

        // Neither ck nor gt fits z9, so the opponent plays aq and the centre shows "cerven", the
        // tile expected for its first card ck.
        Klikni(Karty('n')[0]);
        Assert.Equal('q', Vrch().hodnota);
        Assert.Contains(start.Plocha(), o => Obrazok(o) == "cerven" && o.GetComponent<card>().typ == 'k');

        // zk is refused under that queen, so the hand stays at six; ct is then played.
        Klikni(Karty('h')[0]);
        Assert.Equal(6, Karty('h').Count);
        Klikni(Karty('h')[1]);
        Assert.Equal(5, Karty('h').Count);
    }

    [Fact]
    public void VyhraPridaBodAProhraNie() {
        Spusti("game", 0, 0);
        VyhrajHru();
        Assert.Contains("YOU WIN   =", Texty());
        Assert.Equal(1, PlayerPrefs.GetInt("skore"));
        Klikni("kibliky");
        Assert.Equal("menu", start.scena);

        // Every opponent card fits suit z, so five draws let it play out first, and the saved
        // score stays 1.
        Spusti("game", 1, 0);
        Nastav(Vrch(), "z9");
        Nastav(Karty('s'), "zt", "zj", "zk", "za", "zt");
        for (int i = 0; i < 5; i++) {
            Klikni(Karty('n')[0]);
        }
        Assert.Contains("YOU LOSE   <", Texty());
        Assert.Contains("SCORE: 1", Texty());
        Assert.Equal(1, PlayerPrefs.GetInt("skore"));
        Klikni("kiblikyBW");
        Assert.Equal("menu", start.scena);
    }

    [Fact]
    public void VyberListujeZamykaAVyberieOtvorenehoSupera() {
        // Score 2 meets bodySuperov[1] = 2 but not bodySuperov[2] = 4. So super1 can be chosen,
        // while clicking super2 leaves the saved opponent at 1.
        Spusti("select", 2, 0);
        Klikni("sipkaRC");
        Assert.Contains("2 / 2", Texty());
        Klikni("super1");
        Assert.Equal(1, PlayerPrefs.GetInt("super"));
        Assert.Equal("super1", Obrazok(start.Plocha()[0]));

        Klikni("sipkaRC");
        Assert.Contains("2 / 4", Texty());
        Klikni("super2");
        Assert.Equal(1, PlayerPrefs.GetInt("super"));

        Klikni("sipkaLC");
        Assert.Contains("2 / 2", Texty());
    }

    [Fact]
    public void ResetNulujeSkoreAjSupera() {
        Spusti("select", 3, 1);
        // Paging reaches the last opponent, whose page offers RESET SCORE; its kiblikyBW link
        // clears both keys and returns to the menu.
        for (int i = 1; i < managerMenu.bodySuperov.Length; i++) {
            Klikni("sipkaRC");
        }
        Assert.Contains("RESET SCORE", Texty());
        Klikni("kiblikyBW");
        Assert.Equal("menu", start.scena);
        Assert.Equal(0, PlayerPrefs.GetInt("skore"));
        Assert.Equal(0, PlayerPrefs.GetInt("super"));
        Assert.Contains(start.Plocha(), o => Obrazok(o) == "super0");
    }

    [Fact]
    public void PoslednyPrahVediNaGratulaciuAOdtialDoMenu() {
        // With the last threshold at 6, the score starts at 5, and the win reaches it.
        int posledny = managerMenu.bodySuperov[managerMenu.bodySuperov.Length - 1];
        Spusti("game", posledny - 1, 0);
        VyhrajHru();
        Klikni("kibliky");
        Assert.Equal("congrat", start.scena);
        Assert.Contains("CONGRATULATIONS   SCORE: " + posledny, Texty());
        Klikni("menu");
        Assert.Equal("menu", start.scena);
    }

    [Fact]
    public void OdkazMenuZHryAjZVyberu() {
        Spusti("game", 0, 0);
        Klikni("menu");
        Assert.Equal("menu", start.scena);

        Spusti("select", 0, 0);
        Klikni("menu");
        Assert.Equal("menu", start.scena);
    }

    [Fact]
    public void PravidlaZahraniaHodnotaDamaAPodDamouLenZvolenaFarba() {
        Spusti("game", 0, 0);
        Nastav(Vrch(), "z9");
        Nastav(Karty('s'), "gj");
        Nastav(Karty('b'), "gj");

        Nastav(Karty('h')[0], "c9");
        Klikni(Karty('h')[0]);
        Assert.Equal(4, Karty('h').Count);

        Nastav(Karty('h')[0], "aq");
        Klikni(Karty('h')[0]);
        Klikni("zalud");
        Assert.Equal(3, Karty('h').Count);

        Nastav(Karty('h')[0], "ck");
        Klikni(Karty('h')[0]);
        Assert.Equal(3, Karty('h').Count);

        Nastav(Karty('h')[0], "cq");
        Klikni(Karty('h')[0]);
        Klikni("zalud");
        Assert.Equal(2, Karty('h').Count);

        Nastav(Karty('h')[0], "at");
        Klikni(Karty('h')[0]);
        Assert.Single(Karty('h'));
    }

    [Fact]
    public void SuperHraHodnotuPredFarbouFarbuPredDamouAPodDamouZvolenuFarbu() {
        Spusti("game", 0, 0);
        Nastav(Vrch(), "z9");
        Nastav(Karty('s'), "zk", "c9", "aq", "ct", "gj");
        List<card> superove = Karty('s');

        // Against z9 the opponent plays c9 by rank before zk by suit or its queen aq. On c9 it
        // then plays ct by suit.
        Klikni(Karty('n')[0]);
        Assert.Same(superove[1], Vrch());

        Klikni(Karty('n')[0]);
        Assert.Same(superove[3], Vrch());

        Nastav(Karty('h')[0], "zq");
        Klikni(Karty('h')[0]);
        Klikni("gula");
        // After zq and "gula", only gj of suit g answers.
        Assert.Same(superove[4], Vrch());
    }

    [Fact]
    public void PrazdnyBalikSaObnoviSVrchnouKartouAJednaKartaVStredeKonciHru() {
        Spusti("game", 0, 0);
        Nastav(Vrch(), "z9");
        Nastav(Karty('s'), "ca");
        Nastav(Karty('b'), "ca");
        card spodna = Vrch();
        Nastav(Karty('h')[0], "zt");
        card vrchna = Karty('h')[0];
        Klikni(vrchna);
        // Playing zt makes the opponent draw once, and six draws take twelve more, emptying the
        // 13-card pile.
        for (int i = 0; i < 6; i++) {
            Klikni(Karty('n')[0]);
        }
        Assert.Empty(Karty('b'));

        // The next draw rebuilds the pile from the centre below its top. The bottom card reaches
        // the hand and only zt stays in the centre.
        Klikni(Karty('n')[0]);
        Assert.Equal(new[] { vrchna }, Stred());
        Assert.Contains(spodna, Karty('h'));
        Assert.Contains("YOU WIN   =", Texty());

        // The opponent meets the empty pile: the centre goes back to the pile but for its top.
        Spusti("game", 0, 0);
        Nastav(Vrch(), "z9");
        Nastav(Karty('s'), "cj");
        // Only the first opponent card, za, fits the played zt; the other cj cards never do.
        Nastav(Karty('s')[0], "za");
        Nastav(Karty('b'), "cj");
        Nastav(Karty('h')[0], "zt");
        Klikni(Karty('h')[0]);
        card vrchSupera = Vrch();
        for (int i = 0; i < 7; i++) {
            Klikni(Karty('n')[0]);
        }
        // Seven draws later the centre holds only the opponent's top card and one card is back in
        // the pile.
        Assert.Equal(new[] { vrchSupera }, Stred());
        Assert.Single(Karty('b'));

        Spusti("game", 0, 0);
        Nastav(Vrch(), "z9");
        Nastav(Karty('s'), "ca");
        Nastav(Karty('b'), "ca");
        for (int i = 0; i < 7; i++) {
            Klikni(Karty('n')[0]);
        }
        Assert.Contains("YOU LOSE   <", Texty());
    }

    [Fact]
    public void VyhraNaPrahuOdomkneSuperaAVediNaVyber() {
        // Score 1 plus the win meets bodySuperov[1] = 2, which saves opponent 1 and sends kibliky
        // to the selection scene.
        Spusti("game", 1, 0);
        VyhrajHru();
        Klikni("kibliky");
        Assert.Equal("select", start.scena);
        Assert.Equal(1, PlayerPrefs.GetInt("super"));
        Assert.Equal("super1", Obrazok(start.Plocha()[0]));
    }
}
