/*
 * Runs the title screen: after a short delay it lights the title and starts an endless play-button
 * spin, routes button presses to scene changes, outside pages or quitting, and handles Escape
 * through a quit popup. The popup is shown and hidden only by its scale, so the scale doubles as
 * its open flag: Escape tweens it up to one and the No button snaps it to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MainView : MonoBehaviour
{
    public GameObject titleLightning;
    public GameObject quitPopup;
    public GameObject playButton;
    public GameObject tools;

    // Use this for initialization
    void Start()
    {
        // Setup runs 0.1 seconds after Start through SetViewContents, which lights the title and
        // half a second later starts the spin.
        Invoke("SetViewContents", 0.1f);
    }
        // Update is called once per frame
        void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // With no popup assigned, Escape quits at once. Otherwise Escape grows the popup to
            // full scale over 0.5 s and asks for the "Quit" interstitial. Once the popup is fully
            // open, further presses do nothing, but a press during the grow starts it again.
            if (quitPopup != null)
            {
                if (quitPopup.GetComponent<RectTransform>().localScale != Vector3.one)
                {
                    Hashtable ht = new Hashtable();
                    ht.Add("scale", Vector3.one);
                    ht.Add("time", 0.5f);
                    iTween.ScaleTo(quitPopup.gameObject, ht);
                    ShowCharboostMethods.instance.showCharboostInterstitial("Quit");
                }

            }
            else
                OnQuitYesButtonClicked();
        }
    }

    void OnDestroy()
    {
        // With no arguments this stops every running iTween in the scene, not only those on this
        // view's objects.
        iTween.Stop();
    }

    void SetViewContents()
    {
        titleOn();
        Invoke("playButtonRotation", 0.5f);
    }

    void MoveAction(GameObject obj, RectTransform pos, float time, iTween.EaseType actionType, iTween.LoopType loopType)
    {
        Hashtable ht = new Hashtable();
        ht.Add("x", pos.position.x);
        ht.Add("y", pos.position.y);
        ht.Add("time", time);
        ht.Add("easetype", actionType);
        ht.Add("looptype", loopType);
        iTween.MoveTo(obj, ht);
    }

    void RotateAction(GameObject obj, float roatationamount, float t, iTween.EaseType actionType, iTween.LoopType loopType)
    {
        Hashtable ht = new Hashtable();
        ht.Add("z", roatationamount);
        ht.Add("time", t);
        ht.Add("easetype", actionType);
        ht.Add("looptype", loopType);
        iTween.RotateBy(obj, ht);
    }

    void ScaleAction(GameObject obj, float scaleval, float time, iTween.EaseType type, iTween.LoopType loopType)
    {
        Hashtable ht = new Hashtable();
        ht.Add("scale", new Vector3(scaleval, scaleval, 0));
        ht.Add("time", time);
        ht.Add("easetype", type);
        ht.Add("looptype", loopType);
        iTween.ScaleTo(obj, ht);

    }

    void playButtonRotation()
    {
        // RotateBy counts z in whole turns, so 1 is one full turn over 2 s. The next turn is
        // scheduled 3 s after this one starts, leaving a 1 s pause, and the two methods keep
        // handing off to each other.
        RotateAction(playButton, 1f, 2f, iTween.EaseType.linear, iTween.LoopType.none);
        Invoke("playButtonAgainRotation", 3f);
    }

    void playButtonAgainRotation()
    {
        RotateAction(playButton, 1f, 2f, iTween.EaseType.linear, iTween.LoopType.none);
        Invoke("playButtonRotation", 3f);
    }


    void titleOn()
    {
        titleLightning.SetActive(true);
    }

    void titleOff()
    {
        titleLightning.SetActive(false);
        Invoke("titleOn", 1f);
    }

    public void OnPlayButtonClicked()
    {
        GameManager.instance.LogDebug("Play Clicked");
        SoundManager.instance.PlayButtonClickSound();
        NavigationManager.instance.ReplaceScene(GameScene.CHARACTERSELECTION);
    }

    public void OnMoreFunButtonClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        GameManager.instance.LogDebug("MoreFun Clicked");
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void OnPrivacyPolicyButtonClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        GameManager.instance.LogDebug("PrivacyPolicy Clicked");
        Application.OpenURL("https://privacy.example/privacy-policy/");
    }

    public void OnQuitNoButtonClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        GameManager.instance.LogDebug("QuitNo Clicked");
        // Zero scale hides the popup and is the state Update checks, so the next Escape opens it
        // again.
        quitPopup.GetComponent<RectTransform>().localScale = Vector3.zero;
    }

    public void OnQuitYesButtonClicked()
    {
        GameManager.instance.LogDebug("QuitYes Clicked");
        Application.Quit();
    }
}
