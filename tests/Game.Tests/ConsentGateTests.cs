/*
 * Tests for the consent gate. StartGate sets the stub device's network country, copies the country
 * code that the platform tools report into the shared code, and runs Initialize. The tests check
 * who sees the consent screen, what agreeing and declining store in prefs, and what the restart,
 * info-page and developer-page calls do. Declining ends the process, so that step also runs in a
 * child process fed with typed taps. The EU-check request goes to a real local HTTP server.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Servers;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using Velrovo;
using Xunit;
using Debug = UnityEngine.Debug;

public class ConsentGateTests
{
    private const string DeveloperPage = "http://play.google.com/store/apps/dev?id=DEVELOPER_ID";

    /// <summary>Starts the gate as the example does: the country from the device, then Initialize on the intro path.</summary>
    private static GDPRController StartGate(string _country, Action _onAgree)
    {
        AndroidJavaObject.NetworkCountryIso = _country;
        Velrovo.Common.gdprCountryCode = PlatformToolsManager.Instance.GetGDPRCountryCode();
        GDPRController gate = Screens.ConsentGate();
        gate.StartCoroutine(gate.Initialize(_onAgree, true));
        // 1.2 seconds of frames let the Initialize coroutine finish before the test looks at the
        // gate.
        TestHelpers.Run(1.2f);
        return gate;
    }

    /// <summary>Runs the example in its own process with the device's country and the typed taps.</summary>
    private static (string output, int exitCode) RunExample(string _country, string _taps)
    {
        // The test assembly itself is started under dotnet. The country reaches the child through
        // an environment variable, because the stub field set in this process cannot.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + typeof(Screens).Assembly.Location + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false
        };
        start.Environment["GAME_NETWORK_COUNTRY"] = _country;
        using (Process process = Process.Start(start))
        {
            process.StandardInput.WriteLine(_taps);
            process.StandardInput.Close();
            // Output is read to its end before WaitForExit, so a full output pipe cannot stall the
            // child; the wait is capped at 30 seconds.
            string output = process.StandardOutput.ReadToEnd();
            Assert.True(process.WaitForExit(30000));
            return (output, process.ExitCode);
        }
    }

    /// <summary>Runs frames while the request is on the wire, until something is logged.</summary>
    private static void RunUntilLogged()
    {
        // Each of at most 500 frames is followed by 10 ms of real sleep, so a request that never
        // logs gets at least five seconds of real time.
        for (int i = 0; i < 500 && Debug.Logs.Count == 0; i++)
        {
            TestHelpers.Run(1f / 60f);
            Thread.Sleep(10);
        }
    }

    [Fact]
    public void A_non_EU_or_unknown_country_passes_straight_through()
    {
        foreach (string country in new[] { "none", "UN", "us" })
        {
            TestHelpers.Reset();
            bool agreed = false;
            GDPRController gate = StartGate(country, () => agreed = true);
            // None of these counts as EU: the callback has run by the end of Initialize, and
            // neither screen is left showing.
            Assert.True(agreed);
            Assert.False(gate.loadingUI.activeSelf);
            Assert.False(gate.introGDPRCheckObject.activeSelf);
        }
    }

    [Fact]
    public void An_EU_player_agrees_once_and_the_next_start_passes_without_the_screen()
    {
        TestHelpers.Reset();
        int agreed = 0;
        GDPRController gate = StartGate("DE", () => agreed++);
        Assert.True(gate.introGDPRCheckObject.activeSelf);
        Assert.False(gate.loadingUI.activeSelf);
        // An EU country shows the consent screen, records the EU flag and holds the callback back
        // until the player agrees.
        Assert.True(Prefs.GetBoolean(PrefsKeys.is_GDPR_EU_Country, false));
        Assert.Equal(0, agreed);

        gate.OnAgrre();
        Assert.False(gate.introGDPRCheckObject.activeSelf);
        Assert.True(Prefs.GetBoolean(PrefsKeys.isAgreeGDPR, false));
        Assert.Equal(1, agreed);

        // There is no reset before this second start, so the stored agreement is still there and
        // the gate calls back at once without the screen.
        GDPRController next = StartGate("DE", () => agreed++);
        Assert.False(next.introGDPRCheckObject.activeSelf);
        Assert.Equal(2, agreed);
    }

    [Fact]
    public void Declining_clears_the_agreement_shows_loading_and_ends_the_process()
    {
        // Up to just before the end, in this process: the end itself kills the process it runs in.
        TestHelpers.Reset();
        GDPRController gate = StartGate("DE", null);
        gate.OnDisagree();
        TestHelpers.Run(0.4f);
        // Declining stores isAgreeGDPR as an explicit false: the key exists, and the default of
        // true is not what comes back.
        Assert.True(PlayerPrefs.HasKey(PrefsKeys.isAgreeGDPR));
        Assert.False(Prefs.GetBoolean(PrefsKeys.isAgreeGDPR, true));
        Assert.True(gate.loadingUI.activeSelf);
        TestHelpers.Reset();

        foreach (string tap in new[] { "OnDisagree", "Escape" })
        {
            (string output, int exitCode) = RunExample("DE", tap);
            Assert.Equal("Consent screen shown" + Environment.NewLine, output);
            Assert.Equal(137, exitCode);
        }
    }

    [Fact]
    public void GDPR_Start_logs_the_EU_check_answer_or_the_request_error()
    {
        TestHelpers.Reset();
        int port;
        // The local server answers local requests with the country de, and WebHosts sends the
        // component's host to that server's port.
        using (EuCheckServer server = new EuCheckServer(new Dictionary<string, string> { { "127.0.0.0/8", "de" } }))
        {
            port = server.Port;
            WebHosts.Map("gdpr.example:33364", "127.0.0.1:" + port);
            TestHelpers.Make<GDPR>();
            RunUntilLogged();
            Assert.Equal(new[] { "Y" }, Debug.Logs);
        }

        TestHelpers.Reset();
        // The server is disposed by now, but the host still maps to its old port, so this request
        // is refused and its error is the only log line; the mapping is removed afterwards.
        TestHelpers.Make<GDPR>();
        RunUntilLogged();
        WebHosts.Map("gdpr.example:33364", null);
        string error = Assert.Single(Debug.Logs);
        Assert.Contains("refused", error, StringComparison.OrdinalIgnoreCase);
    }

    [Fact]
    public void GameRestart_asks_for_the_gate_scene_and_learn_more_opens_the_info_page()
    {
        TestHelpers.Reset();
        GDPRController gate = Screens.ConsentGate();
        gate.GameRestart();
        gate.OnClickLearnMoreButton();
        Assert.Equal(new[] { "Scene_Check" }, SceneManager.Requested);
        Assert.Equal(new[] { "http://gdprinfo.example:33364/GdprServer/aosdesc.html" }, Application.OpenedURLs);
    }

    [Fact]
    public void Device_calls_answer_from_the_device_and_open_the_developer_page()
    {
        TestHelpers.Reset();
        AndroidJavaObject.DeviceErrors = true;
        AndroidJavaObject.InstalledPackages.Add("com.android.vending");
        AndroidJavaObject.NetworkCountryIso = "de";
        PlatformToolsManager tools = PlatformToolsManager.Instance;
        Assert.Equal("de", tools.GetGDPRCountryCode());
        Assert.True(tools.IsAppInstalled("com.android.vending"));
        Assert.False(tools.IsAppInstalled("com.example.other"));
        Assert.Equal(Application.version, tools.GetAppBundleVersion());

        AndroidJavaObject.InstallerPackageName = "com.android.vending";
        // With the store app as installer, the page opens through a VIEW intent on that package,
        // and nothing goes to the browser.
        tools.OpenMoregame();
        AndroidJavaObject intent = Assert.Single(AndroidJavaObject.StartedActivities);
        Assert.Equal("com.android.vending", intent.Package);
        Assert.Equal("android.intent.action.VIEW", intent.Action);
        Assert.Equal(DeveloperPage, intent.Data.Text);
        Assert.Empty(Application.OpenedURLs);

        AndroidJavaObject.InstallerPackageName = null;
        tools.OpenMoregame();
        Assert.Equal(new[] { DeveloperPage }, Application.OpenedURLs);

        // Without the store app the installer query throws on a device; the browser opens the page.
        AndroidJavaObject.InstalledPackages.Clear();
        tools.OpenMoregame();
        Assert.Equal(new[] { DeveloperPage, DeveloperPage }, Application.OpenedURLs);
    }
}
