/*
 * Decides at startup whether the user must see the consent screen before play continues.
 * Initialize waits, shows the loading UI and then checks the shared gdprCountryCode against a
 * fixed list of codes. Codes that are empty, "none" or "UN" pass straight through. A listed code
 * stores the EU flag and shows the consent object unless agreement was stored earlier. Any other
 * code clears the flag and passes. PassGDPR and OnAgrre both end by invoking onAgree, while
 * AppQuit clears stored agreement before quitting.
 */
using System.Collections;
using UnityEngine;
using Velrovo;

/// <summary>
/// Startup consent gate. It decides from Velrovo.Common.gdprCountryCode whether to show the
/// consent screen or call onAgree directly.
/// </summary>
public class GDPRController : MonoBehaviour
{
    #region Variables
    /// <summary>
    /// Text is appended only while the label is active in the hierarchy, and Awake hides it, so the
    /// debug lines appear only if something turns the label back on.
    /// </summary>
    public UILabel debugLabel;
    public GameObject introGDPRCheckObject;
    public GameObject loadingUI;

    [HideInInspector]
    public System.Action onAgree;

    [HideInInspector]
    public bool isIntro;

    /// <summary>
    /// Codes that require consent. The match in Initialize ignores case, so "DE" matches "de".
    /// </summary>
    private string[] gdprCountryCodes = new string[] { "gr", "nl", "dk", "de", "lv", "ro", "lu", "lt", "mt", "be", "bg", "se", "es", "sk", "si", "ie", "ee", "gb", "at", "it", "cz", "hr", "cy", "pt", "pl", "fr", "fi", "hu", "is", "li", "no" };
    #endregion

    #region Unity Lifecycles
    /// <summary>
    /// Hides the debug label and the consent object, so neither is visible until Initialize has
    /// decided.
    /// </summary>
    private void Awake()
    {
        debugLabel.gameObject.SetActive(false);
        introGDPRCheckObject.SetActive(false);
    }
    #endregion

    #region Common Functions
    /// <summary>
    /// Must run as a coroutine because it yields waits. Each run ends in exactly one call to
    /// PassGDPR or OnStartGDPRCheck.
    /// </summary>
    public IEnumerator Initialize(System.Action onAgree, bool isIntro)
    {
        this.onAgree = onAgree;
        this.isIntro = isIntro;

        if (isIntro)
        {
            yield return new WaitForSeconds(1.0f);
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
        }

        loadingUI.SetActive(true);

        bool isStartGDPR = false;
        // These values mean no known country. They skip consent and leave both the stored EU flag
        // and Common.isGDPRCountry untouched.
        if(Velrovo.Common.gdprCountryCode == "none" || Velrovo.Common.gdprCountryCode == "UN" || Velrovo.Common.gdprCountryCode == string.Empty)
        {
            if(debugLabel.gameObject.activeInHierarchy)
            {
                debugLabel.text += "\n" + "None GDPR Country Code, Start Check EU Web Server : " + Velrovo.Common.gdprCountryCode;
            }

            //  Skip Auth
            PassGDPR();

            yield break;
        }
        else
        {
            // Linear search that stops at the first match; an unlisted code such as "us" leaves
            // isStartGDPR false.
            for (int i = 0; i < gdprCountryCodes.Length; ++i)
            {
                if (gdprCountryCodes[i].Equals(Velrovo.Common.gdprCountryCode, System.StringComparison.OrdinalIgnoreCase))
                {
                    isStartGDPR = true;
                    break;
                }
            }
        }

        yield return new WaitForSeconds(0.1f);

        if (debugLabel.gameObject.activeInHierarchy)
        {
            debugLabel.text += "\n" + "Check GDPR Country Code : " + Velrovo.Common.gdprCountryCode + " , " + isStartGDPR.ToString();
        }

        if (isStartGDPR)
        {
            // The flag is stored in Prefs for later sessions, while the in-memory flag is set only
            // on this branch.
            Prefs.SetBoolean(PrefsKeys.is_GDPR_EU_Country, true);
            Velrovo.Common.isGDPRCountry = true;

            // Agreement stored in an earlier session skips the screen; AppQuit clears it, so
            // quitting from the screen shows it again next launch.
            if (!Prefs.GetBoolean(PrefsKeys.isAgreeGDPR, false))
            {
                OnStartGDPRCheck(isIntro);
            }
            else
            {
                PassGDPR();
            }
        }
        else
        {
            Prefs.SetBoolean(PrefsKeys.is_GDPR_EU_Country, false);
            PassGDPR();
        }
    }

    /// <summary>
    /// Hides the loading UI and shows the consent object only when isIntro is true; outside the
    /// intro nothing is shown and onAgree is not invoked from here.
    /// </summary>
    public void OnStartGDPRCheck(bool isIntro)
    {
        this.isIntro = isIntro;
        loadingUI.SetActive(false);
        if (isIntro)
        {
            introGDPRCheckObject.SetActive(true);
        }
        else
        {
            introGDPRCheckObject.SetActive(false);
        }
    }

    /// <summary>
    /// Stores agreement before invoking onAgree, so the next Initialize in a listed country goes
    /// straight to PassGDPR.
    /// </summary>
    public void OnAgrre()
    {
        if (introGDPRCheckObject.activeInHierarchy)
        {
            introGDPRCheckObject.SetActive(false);
        }
   
        Prefs.SetBoolean(PrefsKeys.isAgreeGDPR, true);

        if (onAgree != null)
        {
            onAgree();
        }
    }

    public void OnDisagree()
    {
        // Refusing consent on the intro screen quits the app through AppQuit.
        if (isIntro)
        {
            AppQuit();
        }
        else
        {

        }
    }

    public void OnCloseSettingGDPRCheckObject()
    {
        
    }

    public void OnClickAppQuit()
    {
        AppQuit();
    }

    public void OnClickCloseAppQuit()
    {
    }

    /// <summary>
    /// Shared exit for every path that needs no consent screen: it hides the loading UI and the
    /// consent object, then invokes onAgree.
    /// </summary>
    public void PassGDPR()
    {
        loadingUI.SetActive(false);
        if (introGDPRCheckObject.activeInHierarchy)
        {
            introGDPRCheckObject.SetActive(false);
        }

        if (onAgree != null)
        {
            onAgree();
        }
    }

    public void OnClickLearnMoreButton()
    {
        Application.OpenURL("http://gdprinfo.example:33364/GdprServer/aosdesc.html");
    }

    private IEnumerator CheckEUWebServer()
    {
        string url = "http://gdprinfo.example:33364/GdprServer/euip.aspx";

        float timer = 0.0f;
        float timeOut = 3.0f;
        bool failed = false;

        WWW www = new WWW(url);

        do
        {
            if(timer > timeOut)
            {
                failed = true;
                break;
            }

            timer += Time.deltaTime;
            yield return null;

        } while (!www.isDone);
     
        if (failed || !string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("www.error=" + www.error);
            if (debugLabel.gameObject.activeInHierarchy)
            {
                debugLabel.text += "\n" + "Checked EU Web Server WWW error OR TimeOut" ;
            }

            www.Dispose();

            Velrovo.Common.isGDPRCountry = true;
            Prefs.SetBoolean(PrefsKeys.is_GDPR_EU_Country, true);

            if (!Prefs.GetBoolean(PrefsKeys.isAgreeGDPR, false))
            {
                OnStartGDPRCheck(isIntro);
            }
            else
            {
                PassGDPR();
            }
            yield break;
        }

        if (debugLabel.gameObject.activeInHierarchy)
        {
            debugLabel.text += "\n" + "Checked EU Web Server : " + www.text;
        }

        if (www.text == "Y")
        {
            Velrovo.Common.isGDPRCountry = true;
            Prefs.SetBoolean(PrefsKeys.is_GDPR_EU_Country, true);

            if (!Prefs.GetBoolean(PrefsKeys.isAgreeGDPR, false))
            {
                OnStartGDPRCheck(isIntro);
            }
            else
            {
                PassGDPR();
            }
        }
        else
        {
            Velrovo.Common.isGDPRCountry = false;
            Prefs.SetBoolean(PrefsKeys.is_GDPR_EU_Country, false);
            PassGDPR();
        }

        www.Dispose();
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(isIntro)
            {
                // Escape does nothing while the loading UI is active; it quits only when the intro
                // consent object is showing.
                if(loadingUI.gameObject.activeInHierarchy)
                {
                    return;
                }

                if (introGDPRCheckObject.activeInHierarchy)
                {
                    AppQuit();
                }
            }
        }
       
    }


    #region ForceLogout
    /// <summary>
    /// Runs the quit sequence as a coroutine on this component, so the object must stay active
    /// through the half-second wait.
    /// </summary>
    public void AppQuit()
    {
        StartCoroutine(OnConfirmAppQuit());
    }

    IEnumerator OnConfirmAppQuit()
    {
        // Clearing agreement first means the next launch in a listed country shows the consent
        // screen again.
        Prefs.SetBoolean(PrefsKeys.isAgreeGDPR, false);

        loadingUI.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        loadingUI.SetActive(false);

        foreach (System.Diagnostics.ProcessThread thread in System.Diagnostics.Process.GetCurrentProcess().Threads)
        {
            thread.Dispose();
        }

        System.Diagnostics.Process.GetCurrentProcess().Kill();
        Application.Quit();
    }

    /// <summary>
    /// Loads the scene by name, so "Scene_Check" must be included in the build settings.
    /// </summary>
    public void GameRestart()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Scene_Check");
    }
    #endregion
    #endregion

}
