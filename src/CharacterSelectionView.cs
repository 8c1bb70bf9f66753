/*
 * Shows a character picker whose prompt text pulses, stores the picked index in GameManager and
 * moves to the mommy-care scene. Start runs the content setup and an interstitial request by name
 * through delayed Invoke calls, so those method names must stay as they are.
 */
using System.Collections;
using UnityEngine;

public class CharacterSelectionView : MonoBehaviour
{
    public GameObject selecteionText;
    void Start()
    {
        Invoke("SetViewContents", 0.1f);
        Invoke("ShowMonetizationAd", 0.2f);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDisable()
    {
    }

    void ShowMonetizationAd()
    {
        // Requests an interstitial with the "Main" placement, 0.1 s after the text starts pulsing.
        ShowCharboostMethods.instance.showCharboostInterstitial("Main");
    }


    void SetViewContents()
    {
        textScale();
    }
    void MoveAction(GameObject obj, RectTransform location, float time, iTween.EaseType actionType, iTween.LoopType loopType, float delayTime = 0.0f, string onCompleteFunction = " ")
    {
        Hashtable hash = new Hashtable();
        hash.Add("x", location.position.x);
        hash.Add("y", location.position.y);
        hash.Add("time", time);
        hash.Add("easetype", actionType);
        hash.Add("looptype", loopType);
        hash.Add("delay", delayTime);
        hash.Add("oncomplete", onCompleteFunction);
        hash.Add("oncompletetarget", this.gameObject);
        iTween.MoveTo(obj, hash);
    }
    void  RotateAction(GameObject obj, float amount, float time, iTween.EaseType actionType, iTween.LoopType loopType, float delayTime = 0.0f, string onCompleteFunction = " ")
    {
        Hashtable hash = new Hashtable();
        hash.Add("z", amount);
        hash.Add("time", time);
        hash.Add("easetype", actionType);
        hash.Add("looptype", loopType);
        hash.Add("delay", delayTime);
        hash.Add("oncomplete", onCompleteFunction);
        hash.Add("oncompletetarget", this.gameObject);
        iTween.RotateTo(obj, hash);
    }

    /// <summary>
    /// Scales x and y to scaleval and sets z to 0; there is no delay or completion callback.
    /// </summary>
    void ScaleAction(GameObject obj, float scaleval, float time, iTween.EaseType type, iTween.LoopType loopType)
    {
        Hashtable scaletween = new Hashtable();
        scaletween.Add("scale", new Vector3(scaleval, scaleval, 0.0f));
        scaletween.Add("time", time);
        scaletween.Add("easetype", type);
        scaletween.Add("looptype", loopType);
        iTween.ScaleTo(obj, scaletween);

    }

    void textScale()
    {
        // Ping-pong loop, so the text keeps pulsing between its starting scale and 0.9 every 0.5 s
        // until the scene changes.
        ScaleAction(selecteionText, 0.9f, 0.5f, iTween.EaseType.easeOutQuint, iTween.LoopType.pingPong);

    }
    void StartNextScene()
    {

        NavigationManager.instance.ReplaceScene(GameScene.MOMMYCARE);
    }
    /// <summary>
    /// id is stored as characterSelected, which other views read: NippleSelected in the dress-up
    /// view matches 0-2 and LastSceneView matches 0-3. The scene changes right after the click
    /// sound.
    /// </summary>
    public void OnCharacterClicked(int id)
    {
        SoundManager.instance.PlayButtonClickSound();
        GameManager.instance.characterSelected = id;
        StartNextScene();
    }


}
