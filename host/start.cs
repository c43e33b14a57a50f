using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part. It builds each scene as its scene file would hold it (a
/// camera, a canvas and the scene's manager), runs the frame loop, prints what the canvas shows
/// and turns a typed number into a click on that object.
/// </summary>
public static class start {
    public static string scena;
    public static Canvas plocha;

    static void Main() {
        Spusti("menu");
        Console.Write(Obrazovka());
        string riadok;
        while ((riadok = Console.ReadLine()) != null && riadok.Trim() != "q") {
            List<GameObject> klikatelne = Klikatelne();
            if (int.TryParse(riadok, out int cislo) && cislo >= 1 && cislo <= klikatelne.Count) {
                Klikni(klikatelne[cislo - 1]);
            }
            Console.Write(Obrazovka());
        }
    }

    /// <summary>Sets the screen up, loads the scene and runs frames until nothing waits.</summary>
    public static void Spusti(string menoSceny) {
        Screen.width = 800;
        Screen.height = 600;
        SceneManager.build = PostavScenu;
        SceneManager.LoadScene(menoSceny);
        PlayerLoop.RunUntilIdle();
    }

    static void PostavScenu(string menoSceny) {
        scena = menoSceny;
        Camera kamera = new GameObject().AddComponent<Camera>();
        plocha = new GameObject().AddComponent<Canvas>();
        GameObject jadro = new GameObject();
        if (menoSceny == "menu") {
            managerMenu m = jadro.AddComponent<managerMenu>();
            m.plochaMenu = plocha;
            m.kameraMenu = kamera;
        } else if (menoSceny == "game") {
            manager m = jadro.AddComponent<manager>();
            m.plocha = plocha;
            m.kamera = kamera;
        } else if (menoSceny == "select") {
            managerSelect m = jadro.AddComponent<managerSelect>();
            m.plochaSelect = plocha;
            m.kameraSelect = kamera;
        } else if (menoSceny == "congrat") {
            managerCongrat m = jadro.AddComponent<managerCongrat>();
            m.plochaCongrat = plocha;
            m.kameraCongrat = kamera;
        }
    }

    /// <summary>Every object on the canvas, active or not, in drawing order.</summary>
    public static List<GameObject> Objekty() {
        List<GameObject> objekty = new List<GameObject>();
        for (int i = 0; i < plocha.transform.childCount; i++) {
            objekty.Add(plocha.transform.GetChild(i).gameObject);
        }
        return objekty;
    }

    /// <summary>The active objects on the canvas, in drawing order.</summary>
    public static List<GameObject> Plocha() {
        return Objekty().Where(o => o.activeSelf).ToList();
    }

    public static List<GameObject> Klikatelne() {
        return Plocha().Where(o => o.GetComponent<IPointerClickHandler>() != null).ToList();
    }

    /// <summary>Clicks the object as the event system would, then runs frames until nothing waits.</summary>
    public static void Klikni(GameObject objekt) {
        foreach (IPointerClickHandler h in objekt.GetComponents<IPointerClickHandler>()) {
            h.OnPointerClick(new PointerEventData());
        }
        PlayerLoop.RunUntilIdle();
    }

    /// <summary>The scene's name, then a line for each object: click number, sprite or text, position.</summary>
    public static string Obrazovka() {
        string vystup = "== " + scena + " ==\n";
        List<GameObject> klikatelne = Klikatelne();
        foreach (GameObject o in Plocha()) {
            int cislo = klikatelne.IndexOf(o) + 1;
            string obsah = o.GetComponent<Text>() != null ? "\"" + o.GetComponent<Text>().text + "\"" : o.GetComponent<Image>()?.sprite?.name;
            vystup += (cislo > 0 ? cislo.ToString() : "").PadLeft(3) + "  " + (obsah ?? "").PadRight(28)
                + " (" + Math.Round(o.transform.position.x) + ", " + Math.Round(o.transform.position.y) + ")\n";
        }
        return vystup + "number: click, q: quit > ";
    }
}
