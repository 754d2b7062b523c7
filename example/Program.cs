using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using COMMON;

/// <summary>
/// The start: does what Unity does at launch. It begins at the consent gate (the country comes from
/// the device, env GAME_NETWORK_COUNTRY), goes on to the chapter-select screen once consent is given,
/// runs frames, and delivers the taps typed on standard input, one a line, as the screen's buttons
/// would (e.g. "OnAgrre", "OnDisagree", "Set_Chapter_2_Select", "Button_Press 900 360", "Show_ExitPopup",
/// "Set_Yes", "Popup_Close"; "Escape" presses the back key). It prints what the gate shows, each scene
/// the game asks for and each quit, and ends at the end of its input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
            Console.WriteLine("Scene requested: " + scene.name + " (chapter " + Common.Shared.m_SelectChapter + ")");
        Application.quitting += () => Console.WriteLine("Quit requested");

        s_Gate = Screens.ConsentGate();
        Velrovo.Common.gdprCountryCode = PlatformToolsManager.Instance.GetGDPRCountryCode();
        List<MonoBehaviour> screen = new List<MonoBehaviour> { s_Gate };
        s_Gate.StartCoroutine(s_Gate.Initialize(() =>
        {
            Console.WriteLine("Consent passed");
            screen.Clear();
            screen.Add(Screens.ChapterSelect());
            screen.Add(FindAsk());
        }, isIntro: true));
        // The gate waits 1 s on the intro path, then decides.
        Engine.Run(1.2f);
        if (s_Gate.introGDPRCheckObject.activeSelf) Console.WriteLine("Consent screen shown");
        Settle();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words.Length == 3)
                Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
            if (words[0] == "Escape") Input.PressKey(KeyCode.Escape);
            else if (!Screens.Press(screen, words[0])) Console.WriteLine("No button: " + words[0]);
            Settle();
        }
    }

    private static GDPRController s_Gate;

    private static ShopAskPopupController FindAsk() { return UnityEngine.Object.FindObjectOfType<ShopAskPopupController>(); }

    /// <summary>Runs frames until no animation or loading screen holds input, as a player waits for the screen to settle.</summary>
    private static void Settle()
    {
        Engine.Frame();
        for (int i = 0; i < 600 && (Common.Shared.m_isPopupAni || (s_Gate && s_Gate.loadingUI.activeSelf)); i++) Engine.Frame();
        Engine.Run(0.1f);
    }
}
