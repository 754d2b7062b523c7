using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using COMMON;

/// <summary>
/// The start: does what Unity does at launch. It builds the chapter-select screen, runs frames, and
/// delivers the taps typed on standard input, one a line, as the screen's buttons would
/// (e.g. "Set_Chapter_2_Select", "Button_Press 900 360", "Show_ExitPopup", "Set_Yes", "Popup_Close").
/// It prints each scene the game asks for and each quit, and ends at the end of its input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
            Console.WriteLine("Scene requested: " + scene.name + " (chapter " + Common.Shared.m_SelectChapter + ")");
        Application.quitting += () => Console.WriteLine("Quit requested");

        Select_Chapter chapter = Screens.ChapterSelect();
        List<MonoBehaviour> screen = new List<MonoBehaviour> { chapter, FindAsk() };
        Settle();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words.Length == 3)
                Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
            if (!Screens.Press(screen, words[0])) Console.WriteLine("No button: " + words[0]);
            Settle();
        }
    }

    private static ShopAskPopupController FindAsk() { return UnityEngine.Object.FindObjectOfType<ShopAskPopupController>(); }

    /// <summary>Runs frames until no animation holds input, as a player waits for the screen to settle.</summary>
    private static void Settle()
    {
        Engine.Frame();
        for (int i = 0; i < 600 && Common.Shared.m_isPopupAni; i++) Engine.Frame();
        Engine.Run(0.1f);
    }
}
