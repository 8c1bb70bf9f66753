/*
 * Runs a step-by-step check-up scene in Unity UI, in which tools indexed 0 to 9 are used in a
 * fixed order. Finishing each step switches on the ApplicatorListener, Button or object that the
 * next step needs, so the steps can only be done one after another. Public handlers react to drag
 * begin, drag end and collisions for each tool. The repeated handlers grow progressBarFillAmount
 * or fade sweat and creamDrop until they reach a threshold, then tween the tool home and show its
 * tick. Tweens go through iTween hash tables whose oncomplete names call back into this view, and
 * timed steps use Invoke by method name, so renaming any such method silently breaks the chain.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class MommyCheckUpView : MonoBehaviour
{

    //MARK: - Public access variables
    public List<Sprite> lipsShapes;
    public List<Sprite> thermometerSprites;
    /// <summary>
    /// These lists run parallel to tools by index: SetToolSprite and ResetToolSprite swap tools[i]
    /// between toolDragSprites[i] and toolOriginalSprites[i].
    /// </summary>
    public List<Sprite> toolDragSprites, toolOriginalSprites;
    /// <summary>
    /// Also indexed like tools: a tool snaps to toolEndPoints[i] on contact and tweens back to
    /// toolStartPoints[i] when its step ends.
    /// </summary>
    public List<RectTransform> toolStartPoints, toolEndPoints;
    /// <summary>
    /// Waypoints for the injection sequence, read at indices 0 through 7; the injection handlers
    /// below show which index is used when.
    /// </summary>
    public List<RectTransform> injectionPoints;
    /// <summary>
    /// toolsTicks[i] is the tick that ShowTickOnTool(i) activates after tool i's step ends.
    /// </summary>
    public List<GameObject> tools, toolsTicks;
    public RectTransform nebulizerStartPoint, nebulizerEndPoint, progressBarStartPoint, progressBarEndPoint, toolsDownPoint, ecgMonitorStartPoint, ecgMonitorEndPoint, ecgSparkEndPoint, ultraSoundMonitorStartPoint, ultraSoundMonitorEndPoint;

    public Image clothes, lips, progressBarFillAmount, creamDrop;
    public GameObject splashScreen, nebulizer, nebulizerButton, injectionMedicine, injection, armIndicator, sweat, heart, progressBar, thermometerGauge, injectionBackground, toolsParent, ecgMonitor, ultraSoundMonitor, next, indicators, operationBackground, creamSpread;

    public Image hair, blackScreen;
    int[] applicatorCheck;

    /// <summary>
    /// Sets the current scene first, then defers view setup by 0.1 s and the interstitial by 0.2 s,
    /// so setup runs before the ad.
    /// </summary>
    void Start()
    {
        GameManager.instance.currentScene = GameUtils.MOMMY_CHECKUP_SCENE;
        Invoke("SetViewContents", 0.1f);
        Invoke("ShowMonetizationAd", 0.2f);
    }
    void Update()
    {

    }

    /// <summary>
    /// Stops each looping sound this scene can start (heartbeat, shower, rubbing) and the current
    /// sound, then restores background music, so leaving mid-step does not leave a loop playing.
    /// </summary>
    void OnDisable()
    {
        SoundManager.instance.PlayHeartBeatLoop(false);
        SoundManager.instance.StopCurrentSound();
        SoundManager.instance.PlayShowerLoop(false);
        SoundManager.instance.PlayRubbingLoop(false);
        SoundManager.instance.PlayBackgroundMusic();
    }

    private void ShowMonetizationAd()
    {
        ShowCharboostMethods.instance.showCharboostInterstitial("Mid");
    }

    /// <summary>
    /// Starts the black-screen fade and applies the selected character's hair in the same frame.
    /// </summary>
    void SetViewContents()
    {
        StartCoroutine(FadeOutAction(blackScreen));
        characterSelection();
    }

    #region "Character Selection"
    /// <summary>
    /// Maps characterSelected 0 to 3 to the same index of mommyCareHairDataList and loads that
    /// item's in-game sprite from Resources; any other value falls back to index 0, so the list
    /// must hold at least four entries.
    /// </summary>
    void characterSelection()
    {
        switch (GameManager.instance.characterSelected)
        {
            case 0:
                GameManager.instance.selectedCharacter = GameManager.instance.mommyCareHairDataList[0] as BaseItem;
                hair.sprite = Resources.Load<Sprite>(GameManager.instance.selectedCharacter.getInGameImageName());
                break;
            case 1:
                GameManager.instance.selectedCharacter = GameManager.instance.mommyCareHairDataList[1] as BaseItem;
                hair.sprite = Resources.Load<Sprite>(GameManager.instance.selectedCharacter.getInGameImageName());
                break;
            case 2:
                GameManager.instance.selectedCharacter = GameManager.instance.mommyCareHairDataList[2] as BaseItem;
                hair.sprite = Resources.Load<Sprite>(GameManager.instance.selectedCharacter.getInGameImageName());
                break;

            case 3:
                GameManager.instance.selectedCharacter = GameManager.instance.mommyCareHairDataList[3] as BaseItem;
                hair.sprite = Resources.Load<Sprite>(GameManager.instance.selectedCharacter.getInGameImageName());
                break;

            default:
                GameManager.instance.selectedCharacter = GameManager.instance.mommyCareHairDataList[0] as BaseItem;
                hair.sprite = Resources.Load<Sprite>(GameManager.instance.selectedCharacter.getInGameImageName());
                break;
        }
    }
    #endregion

    //MARK: - Animation Methods
    void MoveAction(GameObject obj, RectTransform location, float time, iTween.EaseType actionType, iTween.LoopType loopType, float delayTime = 0.0f, string onCompleteFunction = " ", int parameter = 0)
    {
        // Tweens obj to the world x and y of location; z is not given, so it stays. iTween then
        // sends onCompleteFunction with parameter to this view's GameObject; the default name " "
        // matches no method in this class, so calls that pass it get no callback here.
        Hashtable move = new Hashtable();
        move.Add("x", location.position.x);
        move.Add("y", location.position.y);
        move.Add("time", time);
        move.Add("easetype", actionType);
        move.Add("looptype", loopType);
        move.Add("delay", delayTime);
        move.Add("oncomplete", onCompleteFunction);
        move.Add("oncompletetarget", gameObject);
        move.Add("oncompleteparams", parameter);
        iTween.MoveTo(obj, move);
    }

    void RotateAction(GameObject obj, float amount, float time, iTween.EaseType actionType, iTween.LoopType loopType, float delayTime = 0.0f, string onCompleteFunction = " ", int parameter = 0)
    {
        // Tweens obj's z rotation to the absolute angle amount, with the same callback wiring as
        // MoveAction.
        Hashtable rotate = new Hashtable();
        rotate.Add("z", amount);
        rotate.Add("time", time);
        rotate.Add("easetype", actionType);
        rotate.Add("looptype", loopType);
        rotate.Add("delay", delayTime);
        rotate.Add("oncomplete", onCompleteFunction);
        rotate.Add("oncompletetarget", gameObject);
        rotate.Add("oncompleteparams", parameter);
        iTween.RotateTo(obj, rotate);
    }

    void ScaleAction(GameObject obj, float amount, float time, iTween.EaseType actionType, iTween.LoopType loopType, float delayTime = 0.0f, string onCompleteFunction = " ", int parameter = 0)
    {
        // Tweens obj to a uniform scale of amount on all three axes; callbacks work as in
        // MoveAction.
        Hashtable scale = new Hashtable();
        scale.Add("scale", new Vector3(amount, amount, amount));
        scale.Add("time", time);
        scale.Add("easetype", actionType);
        scale.Add("looptype", loopType);
        scale.Add("delay", delayTime);
        scale.Add("oncomplete", onCompleteFunction);
        scale.Add("oncompletetarget", gameObject);
        scale.Add("oncompleteparams", parameter);
        iTween.ScaleTo(obj, scale);
    }

    void SetToolSprite(int id)
    {
        // SetNativeSize resizes the RectTransform to the new sprite's pixel size, because the drag
        // sprite and the idle sprite may differ in size.
        tools[id].GetComponent<Image>().sprite = toolDragSprites[id];
        tools[id].GetComponent<Image>().SetNativeSize();
    }

    void ResetToolSprite(int id)
    {
        // Used directly on drag end and also as an iTween oncomplete callback, where id arrives
        // through oncompleteparams.
        tools[id].GetComponent<Image>().sprite = toolOriginalSprites[id];
        tools[id].GetComponent<Image>().SetNativeSize();
    }

    void SetNebulizerButton()
    {
        // Runs one second after the mask lands, which is when the nebulizer's delayed tween
        // starts.
        nebulizerButton.GetComponent<ActionManager>().enabled = true;
    }

    void ResetProgressBar()
    {
        // This is the oncomplete of the bar sliding out, so the bar is empty when it next slides
        // in.
        progressBarFillAmount.fillAmount = 0;
    }

    void ShowTickOnTool(int id)
    {
        // Also an oncomplete target; the tool index comes from oncompleteparams.
        toolsTicks[id].SetActive(true);
    }

    /// <summary>
    /// Repeated every 0.05 s by OnNebulizerButtonClicked. Each call adds 0.0125, so from empty the
    /// bar takes about 80 calls, roughly four seconds after the 0.5 s start delay: at 0.9875 the
    /// sum is no longer below 1, so that call takes the else branch.
    /// </summary>
    void SetProgressBar()
    {
        if (progressBarFillAmount.fillAmount + 0.0125f < 1)
        {
            progressBarFillAmount.fillAmount += 0.0125f;
        }

        else
        {
            // The finishing branch clamps the bar to full and cancels its own repeat so it runs
            // once, then sends the bar, mask and nebulizer back.
            progressBarFillAmount.fillAmount = 1;
            SoundManager.instance.StopCurrentSound();
            SoundManager.instance.PlaySparkleSound();
            ParticleManager.instance.ShowParticle(clothes.GetComponent<RectTransform>(), "sparkle");
            CancelInvoke("SetProgressBar");

            MoveAction(progressBar, progressBarStartPoint, 0.3f, iTween.EaseType.easeInOutBack, iTween.LoopType.none, 0.2f, "ResetProgressBar", 0);
            // Hides the mask's child 0, which OnNebulizerButtonClicked had scaled up to 0.7.
            tools[0].transform.GetChild(0).localScale = Vector3.zero;
            MoveAction(tools[0], toolStartPoints[0], 0.3f, iTween.EaseType.easeInBack, iTween.LoopType.none, 0.2f, "ResetToolSprite", 0);
            ScaleAction(tools[0], 0.8f, 0.3f, iTween.EaseType.linear, iTween.LoopType.none, 0.0f, "ShowTickOnTool", 0);
            // Brings the sweat to full scale for the tissue step that follows.
            ScaleAction(sweat, 1f, 0.1f, iTween.EaseType.linear, iTween.LoopType.none, 0, " ", 0);
            // Ends the ping-pong pump rotation started by RotatePump; that tween loops and would
            // keep running after the nebulizer leaves.
            iTween.Stop(nebulizer.transform.GetChild(1).gameObject);
            MoveAction(nebulizer, nebulizerStartPoint, 0.3f, iTween.EaseType.easeInBack, iTween.LoopType.none, 0.2f, " ", 0);
            lips.sprite = lipsShapes[2];
            lips.SetNativeSize();

            // The tissue becomes usable half a second after the nebulizer step ends.
            Invoke("EnableTissueApplicator", 0.5f);
        }
    }

    void EnableTissueApplicator()
    {
        tools[1].GetComponent<ApplicatorListener>().enabled = true;
    }

    void RotatePump()
    {
        // Rocks the nebulizer's child 1 to 60 degrees on x and back, ping-pong, every 0.5 s until
        // SetProgressBar stops it.
        Hashtable rotatePump = new Hashtable();
        rotatePump.Add("x", 60f);
        rotatePump.Add("time", 0.5f);
        rotatePump.Add("easetype", iTween.EaseType.linear);
        rotatePump.Add("looptype", iTween.LoopType.pingPong);
        iTween.RotateTo(nebulizer.transform.GetChild(1).gameObject, rotatePump);
    }

    void ResetStethoScope()
    {
        // Invoked four seconds after the stethoscope lands; it stops the heartbeat, hides the
        // heart, returns the stethoscope and unlocks the thermometer (tools[3]).
        lips.sprite = lipsShapes[2];
        lips.SetNativeSize();
        SoundManager.instance.PlayHeartBeatLoop(false);
        SoundManager.instance.PlaySparkleSound();
        ParticleManager.instance.ShowParticle(clothes.GetComponent<RectTransform>(), "sparkle");
        heart.SetActive(false);
        MoveAction(tools[2], toolStartPoints[2], 0.3f, iTween.EaseType.easeOutBack, iTween.LoopType.none, 0.0f, "ResetToolSprite", 2);
        ScaleAction(tools[2], 1f, 0.3f, iTween.EaseType.linear, iTween.LoopType.none, 0.0f, "ShowTickOnTool", 2);
        tools[3].GetComponent<ApplicatorListener>().enabled = true;
    }

    void ResetThermometer()
    {
        // Invoked three seconds after the thermometer lands. The gauge slides back to
        // progressBarStartPoint, which it shares with the progress bar. The injection tool is
        // unlocked by enabling its Button rather than an ApplicatorListener.
        SoundManager.instance.PlaySparkleSound();
        ParticleManager.instance.ShowParticle(clothes.GetComponent<RectTransform>(), "sparkle");
        MoveAction(thermometerGauge, progressBarStartPoint, 0.3f, iTween.EaseType.easeInBack, iTween.LoopType.none, 0, " ", 0);
        MoveAction(tools[3], toolStartPoints[3], 0.3f, iTween.EaseType.easeOutBack, iTween.LoopType.none, 0.0f, "ResetToolSprite", 3);
        ScaleAction(tools[3], 1f, 0.3f, iTween.EaseType.linear, iTween.LoopType.none, 0.0f, "ShowTickOnTool", 3);
        tools[4].GetComponent<Button>().enabled = true;
    }

    void ReduceInjectionMedicine()
    {
        // Repeated every 0.05 s after the injection is clicked, this subtracts 0.017 while the
        // result stays above 0.4. From a full 1 that is 35 steps down to about 0.405; the 36th
        // call computes 0.388 and ends the drain, about 1.8 s in.
        if (injectionMedicine.GetComponent<Image>().fillAmount - 0.017f > 0.4f)
        {
            injectionMedicine.GetComponent<Image>().fillAmount -= 0.017f;
        }
        else
        {
            // Ends the drain once: cancels the repeat, shows the arm hint and moves the medicine
            // to injectionPoints[6], after which DisableMedicine runs.
            SoundManager.instance.StopCurrentSound();
            CancelInvoke("ReduceInjectionMedicine");
            armIndicator.SetActive(true);
            MoveAction(injectionMedicine, injectionPoints[6], 0.2f, iTween.EaseType.easeInBack, iTween.LoopType.none, 0.2f, "DisableMedicine", 0);
        }
    }

    void DisableMedicine()
    {
        // Runs as the oncomplete of the medicine's exit tween; it hides the medicine and enables
        // the injection's ApplicatorListener for the arm step.
        injectionMedicine.SetActive(false);
        injection.GetComponent<ApplicatorListener>().enabled = true;
    }

    void EnableInjectionApplicator()
    {
        // Runs as the oncomplete of the syringe's entry tween, so its ApplicatorListener is
        // switched on only after that tween ends.
        injection.GetComponent<ApplicatorListener>().enabled = true;
    }

    void ResetInjectionBackground()
    {
        // Invoked 4.5 s after arm contact. It marks the injection tool done, lowers toolsParent to
        // toolsDownPoint after a 0.5 s delay, and unlocks the spray (tools[5]).
        SoundManager.instance.StopCurrentSound();
        injectionBackground.SetActive(false);
        ShowTickOnTool(4);
        MoveAction(toolsParent, toolsDownPoint, 0.5f, iTween.EaseType.easeInOutBack, iTween.LoopType.none, 0.5f, " ", 0);
        // SetEcg activates child 5 of toolsParent at the moment the parent starts moving down,
        // since both wait 0.5 s.
        Invoke("SetEcg", 0.5f);
        tools[5].GetComponent<ApplicatorListener>().enabled = true;
    }

    void SetEcg()
    {
        toolsParent.transform.GetChild(5).gameObject.SetActive(true);
    }

    void ResetECGMonitor()
    {
        // Invoked five seconds after the ECG lands. Cancelling ShowTextOnECG freezes the last
        // reading. The Next button is activated only here, after the last tool.
        CancelInvoke("ShowTextOnECG");
        lips.sprite = lipsShapes[2];
        lips.SetNativeSize();
        SoundManager.instance.PlaySparkleSound();
        ParticleManager.instance.ShowParticle(clothes.GetComponent<RectTransform>(), "sparkle");
        MoveAction(ecgMonitor, ecgMonitorStartPoint, 0.3f, iTween.EaseType.easeInBack, iTween.LoopType.none, 0, " ", 0);
        MoveAction(tools[9], toolStartPoints[9], 0.3f, iTween.EaseType.easeOutBack, iTween.LoopType.none, 0.0f, "ResetToolSprite", 9);
        ScaleAction(tools[9], 1f, 0.3f, iTween.EaseType.linear, iTween.LoopType.none, 0.0f, "ShowTickOnTool", 9);
        next.SetActive(true);
    }

    void PlayThermometerSound()
    {
        SoundManager.instance.PlayThermometerSound();
    }

    void ShowParticles()
    {
        SoundManager.instance.PlaySparkleSound();
        ParticleManager.instance.ShowParticle(clothes.GetComponent<RectTransform>(), "sparkle");
    }

    void ShowTextOnECG()
    {
        // Random.Range with ints excludes the maximum, so the reading is 90 to 94. It repeats
        // every 0.6 s from 0.5 s until ResetECGMonitor at 5 s, about eight updates.
        ecgMonitor.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = Random.Range(90, 95).ToString();
    }

    void ReplaceScene()
    {
        // Invoked seven seconds after Next is clicked.
        NavigationManager.instance.ReplaceScene(GameScene.SURGERY);
    }
    void SetOperationBackgroundLight()
    {
        // Turns on the operating room's child 0 two seconds after its background appears.
        operationBackground.transform.GetChild(0).gameObject.SetActive(true);
    }
    public void OnSplashScreenNextButtonClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        splashScreen.SetActive(false);
    }

    /// <summary>
    /// The mask is the first tool. Moving its parent to last sibling draws it above the other UI
    /// under the same parent while it is dragged; the other tools' drag handlers do the same.
    /// </summary>
    public void OnBeginDragOfMask()
    {
        lips.sprite = lipsShapes[0];
        lips.SetNativeSize();
        SetToolSprite(0);
        tools[0].transform.parent.SetAsLastSibling();
        indicators.transform.GetChild(0).gameObject.SetActive(true);

    }

    public void OnEndDragOfMask()
    {
        ResetToolSprite(0);
        indicators.transform.GetChild(0).gameObject.SetActive(false);
    }

    /// <summary>
    /// Snaps the mask to its end point and brings the nebulizer in after a 1 s delay; the nebulizer
    /// button is enabled at that same second.
    /// </summary>
    public void OnEnterCollisionOfMask()
    {
        indicators.transform.GetChild(0).gameObject.SetActive(false);
        tools[0].transform.position = toolEndPoints[0].transform.position;
        MoveAction(nebulizer, nebulizerEndPoint, 0.5f, iTween.EaseType.easeOutBack, iTween.LoopType.none, 1f, " ", 0);
        Invoke("SetNebulizerButton", 1);
    }

    public void OnNebulizerButtonClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        SoundManager.instance.PlayNebulizerMusic();
        MoveAction(progressBar, progressBarEndPoint, 0.5f, iTween.EaseType.easeOutBack, iTween.LoopType.none, 0, " ", 0);
        // Disabling the Button keeps further clicks from starting a second SetProgressBar repeat,
        // which would double the fill rate; iTween.Stop halts tweens on the button itself.
        nebulizerButton.GetComponent<Button>().enabled=false;
        iTween.Stop(nebulizerButton);
        ScaleAction(tools[0].transform.GetChild(0).gameObject, 0.7f, 1f, iTween.EaseType.linear, iTween.LoopType.none, 0.2f, " ", 0);
        Invoke("RotatePump", 0.1f);
        // Starts the 0.05 s fill loop, which SetProgressBar cancels itself when the bar is full.
        InvokeRepeating("SetProgressBar", 0.5f, 0.05f);
    }

    public void OnBeginDragOfTissue()
    {
        SetToolSprite(1);
        tools[1].transform.parent.SetAsLastSibling();
        // The bar slides in at drag start so the tissue rubbing can fill it.
        MoveAction(progressBar, progressBarEndPoint, 0.5f, iTween.EaseType.easeOutBack, iTween.LoopType.none, 0, " ", 0);
        indicators.transform.GetChild(0).gameObject.SetActive(true);
    }

    public void OnEndDragOfTissue()
    {
        SoundManager.instance.PlayRubbingLoop(false);
        ResetToolSprite(1);
        indicators.transform.GetChild(0).gameObject.SetActive(false);
    }

    /// <summary>
    /// Each call moves 0.0125 of alpha from the sweat to the bar. If the bar starts empty and the
    /// sweat starts opaque, both reach their ends together after about 80 calls. The check uses the
    /// value after subtraction, so the last step clamps the alpha to 0 and the bar to 1.
    /// </summary>
    public void OnStayingOfTissueWithSweat()
    {
        indicators.transform.GetChild(0).gameObject.SetActive(false);
        if (sweat.GetComponent<Image>().color.a - 0.0125f > 0)
        {
        SoundManager.instance.PlayRubbingLoop(true);
            sweat.GetComponent<Image>().color = new Color(sweat.GetComponent<Image>().color.r, sweat.GetComponent<Image>().color.g, sweat.GetComponent<Image>().color.b, sweat.GetComponent<Image>().color.a - 0.0125f);
            progressBarFillAmount.fillAmount += 0.0125f;
        }

        else
        {
        SoundManager.instance.PlayRubbingLoop(false);
        SoundManager.instance.PlaySparkleSound();
            ParticleManager.instance.ShowParticle(clothes.GetComponent<RectTransform>(), "sparkle");
            sweat.GetComponent<Image>().color = new Color(sweat.GetComponent<Image>().color.r, sweat.GetComponent<Image>().color.g, sweat.GetComponent<Image>().color.b, 0);
            progressBarFillAmount.fillAmount = 1;
            // Disables the tissue's listener and collider before unlocking the stethoscope
            // (tools[2]).
            tools[1].GetComponent<ApplicatorListener>().enabled = false;
            tools[1].GetComponent<BoxCollider2D>().enabled = false;
            sweat.SetActive(false);
            MoveAction(tools[1], toolStartPoints[1], 0.3f, iTween.EaseType.easeOutBack, iTween.LoopType.none, 0.0f, "ResetToolSprite", 1);
            ScaleAction(tools[1], 0.85f, 0.3f, iTween.EaseType.linear, iTween.LoopType.none, 0.0f, "ShowTickOnTool", 1);
            MoveAction(progressBar, progressBarStartPoint, 0.3f, iTween.EaseType.easeInOutBack, iTween.LoopType.none, 0.2f, "ResetProgressBar", 0);
            tools[2].GetComponent<ApplicatorListener>().enabled = true;
        }
    }

    public void OnBeginDragOfStethoScope()
    {
        SetToolSprite(2);
        lips.sprite = lipsShapes[0];
        lips.SetNativeSize();
        tools[2].transform.parent.SetAsLastSibling();
        indicators.transform.GetChild(1).gameObject.SetActive(true);
    }

    public void OnEndDragOfStethoScope()
    {
        ResetToolSprite(2);
        indicators.transform.GetChild(1).gameObject.SetActive(false);
    }

    /// <summary>
    /// The stethoscope stays at its end point with the heart shown for four seconds before
    /// ResetStethoScope runs.
    /// </summary>
    public void OnCollisionOfStethoScope()
    {
        SoundManager.instance.PlayHeartBeatLoop(true);
        indicators.transform.GetChild(1).gameObject.SetActive(false);
        tools[2].transform.position = toolEndPoints[2].transform.position;
        heart.SetActive(true);
        Invoke("ResetStethoScope", 4);
    }

    public void OnBeginDragOfThermometer()
    {
        lips.sprite = lipsShapes[0];
        lips.SetNativeSize();
        SetToolSprite(3);
        tools[3].transform.parent.SetAsLastSibling();
        indicators.transform.GetChild(0).gameObject.SetActive(true);
    }

    public void OnEndDragOfThermometer()
    {
        ResetToolSprite(3);
        indicators.transform.GetChild(0).gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the gauge and steps through thermometerSprites one per second, with the sound at 1 s
    /// and the reset at 3 s.
    /// </summary>
    public void OnEnterCollisionOfThermometer()
    {
        indicators.transform.GetChild(0).gameObject.SetActive(false);
        tools[3].transform.position = toolEndPoints[3].transform.position;
        lips.sprite = lipsShapes[2];
        lips.SetNativeSize();
        MoveAction(thermometerGauge, progressBarEndPoint, 0.5f, iTween.EaseType.easeOutBack, iTween.LoopType.none, 0, " ", 0);
        Invoke("PlayThermometerSound", 1);
        StartCoroutine(PlayAnimations(0, thermometerSprites.Count, 1f, thermometerGauge.GetComponent<Image>(), thermometerSprites));
        Invoke("ResetThermometer", 3);
    }

    /// <summary>
    /// Starts the injection step. It disables the tool's Button so the step fires once and shows
    /// the injection background. After a 1 s delay it brings the syringe to injectionPoints[1] and
    /// the medicine to injectionPoints[7].
    /// </summary>
    public void OnInjectionButtonClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        tools[4].GetComponent<Button>().enabled = false;
        injectionBackground.SetActive(true);
        MoveAction(injection, injectionPoints[1], 0.5f, iTween.EaseType.easeOutBack, iTween.LoopType.none, 1f, "EnableInjectionApplicator", 0);
        MoveAction(injectionMedicine, injectionPoints[7], 0.5f, iTween.EaseType.easeOutBack, iTween.LoopType.none, 1f, " ", 0);
    }

    public void OnCollisionOfInjectionWithMedicine()
    {
        // Snaps the syringe to injectionPoints[2] and enables its Button for the next click.
        injection.transform.position = injectionPoints[2].transform.position;
        injection.GetComponent<Button>().enabled = true;
    }

    public void OnInjectionClicked()
    {
        // Disabling the Button starts the drain only once. The syringe's child 1 moves to
        // injectionPoints[4] over 2 s while the medicine drains.
        SoundManager.instance.PlayInjectionMusic();
        injection.GetComponent<Button>().enabled = false;
        MoveAction(injection.transform.GetChild(1).gameObject, injectionPoints[4], 2f, iTween.EaseType.linear, iTween.LoopType.none, 0, " ", 0);
        InvokeRepeating("ReduceInjectionMedicine", 0.2f, 0.05f);
    }

    public void OnCollisionOfInjectionWithArm()
    {
        // Arm contact snaps the syringe to injectionPoints[3]. After 1 s its child 1 moves to
        // injectionPoints[5] over 1.5 s, and after 3 s the syringe leaves for injectionPoints[0].
        // Particles follow at 3.5 s and the step closes at 4.5 s, after both tweens end (1 + 1.5 =
        // 2.5 s, 3 + 0.3 = 3.3 s).
        SoundManager.instance.PlayOuchSound();
        SoundManager.instance.PlayInjectionMusic();
        lips.sprite = lipsShapes[0];
        lips.SetNativeSize();
        armIndicator.SetActive(false);
        injection.transform.position = injectionPoints[3].transform.position;
        MoveAction(injection.transform.GetChild(1).gameObject, injectionPoints[5], 1.5f, iTween.EaseType.linear, iTween.LoopType.none, 1f, " ", 0);
        MoveAction(injection, injectionPoints[0], 0.3f, iTween.EaseType.easeInBack, iTween.LoopType.none, 3f, " ", 0);
        Invoke("ShowParticles", 3.5f);
        Invoke("ResetInjectionBackground", 4.5f);
    }

    public void OnBeginDragOfSpray()
    {
        // The shower loop plays only while dragging: OnEndDragOfSpray and the completion branch
        // both stop it. Child 0 of the spray is shown only during the drag.
        SoundManager.instance.PlayShowerLoop(true);
        SetToolSprite(5);
        MoveAction(progressBar, progressBarEndPoint, 0.5f, iTween.EaseType.easeOutBack, iTween.LoopType.none, 0, " ", 0);
        tools[5].transform.parent.SetAsLastSibling();
        tools[5].transform.GetChild(0).gameObject.SetActive(true);
        indicators.transform.GetChild(2).gameObject.SetActive(true);
    }

    public void OnEndDragOfSpray()
    {
        SoundManager.instance.PlayShowerLoop(false);
        ResetToolSprite(5);
        indicators.transform.GetChild(2).gameObject.SetActive(false);
        tools[5].transform.GetChild(0).gameObject.SetActive(false);
       
    }

    /// <summary>
    /// Each call adds 0.005, so filling from empty takes about 200 calls, compared with the
    /// tissue's 80.
    /// </summary>
    public void OnStayCollisionOfSpray()
    {
        indicators.transform.GetChild(2).gameObject.SetActive(false);
        if (progressBarFillAmount.fillAmount + 0.005f < 1)
        {
            progressBarFillAmount.fillAmount += 0.005f;
        }
        else
        {
            SoundManager.instance.PlayShowerLoop(false);
            progressBarFillAmount.fillAmount = 1;
            SoundManager.instance.PlaySparkleSound();
            ParticleManager.instance.ShowParticle(clothes.GetComponent<RectTransform>(), "sparkle");

            // Leaves creamDrop at 0.1 scale; OnCollisionOfCreamWithBelly resets it to zero before
            // growing it.
            creamDrop.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            tools[5].GetComponent<ApplicatorListener>().enabled = false;
            tools[5].GetComponent<BoxCollider2D>().enabled = false;
            tools[5].transform.GetChild(0).gameObject.SetActive(false);
            tools[6].GetComponent<ApplicatorListener>().enabled = true;
            MoveAction(progressBar, progressBarStartPoint, 0.3f, iTween.EaseType.easeInBack, iTween.LoopType.none, 0.2f, "ResetProgressBar", 0);
            MoveAction(tools[5], toolStartPoints[5], 0.3f, iTween.EaseType.easeOutBack, iTween.LoopType.none, 0.0f, "ResetToolSprite", 5);
            ScaleAction(tools[5], 0.8f, 0.3f, iTween.EaseType.linear, iTween.LoopType.none, 0.0f, "ShowTickOnTool", 5);
        }

    }

    public void OnBeginDragOfCream()
    {
        SetToolSprite(6);
        tools[6].transform.parent.SetAsLastSibling();
        indicators.transform.GetChild(2).gameObject.SetActive(true);
    }

    public void OnEndDragOfCream()
    {
        ResetToolSprite(6);
        indicators.transform.GetChild(2).gameObject.SetActive(false);
    }

    /// <summary>
    /// Puts the cream drop at zero scale and full alpha and grows it to 0.2 over 1 s. The cream
    /// tube returns after 1 s, and creamSpread takes over.
    /// </summary>
    public void OnCollisionOfCreamWithBelly()
    {
        creamDrop.transform.localScale = Vector3.zero;
        creamDrop.color = new Color(creamDrop.color.r, creamDrop.color.g, creamDrop.color.b, 1);
        ScaleAction(creamDrop.gameObject, 0.2f, 1f, iTween.EaseType.linear, iTween.LoopType.none, 0.0f, " ", 0);
        MoveAction(tools[6], toolStartPoints[6], 0.3f, iTween.EaseType.easeOutBack, iTween.LoopType.none, 1f, "ResetToolSprite", 6);
        ScaleAction(tools[6], 0.8f, 0.3f, iTween.EaseType.linear, iTween.LoopType.none, 1, "ShowTickOnTool", 6);
        creamSpread.GetComponent<ApplicatorListener>().enabled = true;
    }

    /// <summary>
    /// Grows the drop by 0.01 per call until its x scale reaches 1; from 0.2 that is about 80
    /// calls. The call that sees 1 unlocks the ultrasound (tools[7]) and hides creamSpread.
    /// </summary>
    public void OnCollisionOfCreamDropWithCreamSpread()
    {
        indicators.transform.GetChild(2).gameObject.SetActive(false);
        if (creamDrop.transform.localScale.x < 1)
        {
            creamDrop.transform.localScale = new Vector3(creamDrop.transform.localScale.x + 0.01f, creamDrop.transform.localScale.y + 0.01f, creamDrop.transform.localScale.z + 0.01f);

        }
        else
        {
            tools[7].GetComponent<ApplicatorListener>().enabled = true;
            creamSpread.SetActive(false);
        }
    }

    /// <summary>
    /// The monitor follows the probe: it slides in at drag start and slides back out at drag end.
    /// </summary>
    public void OnBeginDragOfUltraSound()
    {
        SetToolSprite(7);
        tools[7].transform.parent.SetAsLastSibling();
        indicators.transform.GetChild(2).gameObject.SetActive(true);
        MoveAction(ultraSoundMonitor, ultraSoundMonitorEndPoint, 0.3f, iTween.EaseType.linear, iTween.LoopType.none, 0.0f, " ", 0);
    }

    public void OnEndDragOfUltraSound()
    {
        ResetToolSprite(7);
        indicators.transform.GetChild(2).gameObject.SetActive(false);
        MoveAction(ultraSoundMonitor, ultraSoundMonitorStartPoint, 0.3f, iTween.EaseType.linear, iTween.LoopType.none, 0, " ", 0);
    }

    /// <summary>
    /// Unlocks the cotton (tools[8]) on contact. It places the monitor's marker at the pointer's
    /// world position, then negates x and y, which mirrors the marker through the world origin.
    /// Assigning a Vector2 sets z to 0.
    /// </summary>
    public void OnStayCollisionOfUltraSoundWithBelly()
    {
        lips.sprite = lipsShapes[2];
        lips.SetNativeSize();
        indicators.transform.GetChild(2).gameObject.SetActive(false);
        tools[8].GetComponent<ApplicatorListener>().enabled = true;
        ultraSoundMonitor.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        ultraSoundMonitor.transform.GetChild(0).GetChild(0).transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        ultraSoundMonitor.transform.GetChild(0).GetChild(0).transform.position = new Vector2(-ultraSoundMonitor.transform.GetChild(0).GetChild(0).transform.position.x, -ultraSoundMonitor.transform.GetChild(0).GetChild(0).transform.position.y);
    }

    /// <summary>
    /// The ultrasound's tick is shown here, when the cotton is first dragged, and the ultrasound's
    /// listener is turned off.
    /// </summary>
    public void OnBeginDragOfCotton()
    {
        ShowTickOnTool(7);
        tools[7].GetComponent<ApplicatorListener>().enabled = false;
        tools[8].transform.parent.SetAsLastSibling();
        MoveAction(progressBar, progressBarEndPoint, 0.5f, iTween.EaseType.easeOutBack, iTween.LoopType.none, 0, " ", 0);
        indicators.transform.GetChild(2).gameObject.SetActive(true);
    }

    public void OnEndDragOfCotton()
    {
        SoundManager.instance.PlayRubbingLoop(false);
        indicators.transform.GetChild(2).gameObject.SetActive(false);
    }

    /// <summary>
    /// Each call takes 0.005 off the drop's alpha and 0.0025 off its scale, and adds 0.005 to the
    /// bar. From alpha 1 and scale 1 that is about 200 calls, leaving the drop near half scale when
    /// it turns invisible.
    /// </summary>
    public void OnStayCollisionOfCottonWithCream()
    {
        indicators.transform.GetChild(2).gameObject.SetActive(false);
        if (creamDrop.color.a - 0.005f > 0)
        {
        SoundManager.instance.PlayRubbingLoop(true);
            creamDrop.transform.localScale = new Vector3(creamDrop.transform.localScale.x - 0.0025f, creamDrop.transform.localScale.y - 0.0025f, creamDrop.transform.localScale.z - 0.0025f);
            creamDrop.color = new Color(creamDrop.color.r, creamDrop.color.g, creamDrop.color.b, creamDrop.color.a - 0.005f);
            progressBarFillAmount.fillAmount += 0.005f;
        }
        else
        {
        SoundManager.instance.PlayRubbingLoop(false);
        SoundManager.instance.PlaySparkleSound();
            ParticleManager.instance.ShowParticle(clothes.GetComponent<RectTransform>(), "sparkle");
            progressBarFillAmount.fillAmount = 1;
            tools[8].GetComponent<BoxCollider2D>().enabled = false;
            tools[8].GetComponent<ApplicatorListener>().enabled = false;
            tools[9].GetComponent<ApplicatorListener>().enabled = true;
            creamDrop.color = new Color(creamDrop.color.r, creamDrop.color.g, creamDrop.color.b, 0);
            MoveAction(progressBar, progressBarStartPoint, 0.3f, iTween.EaseType.easeInBack, iTween.LoopType.none, 0.2f, "ResetProgressBar", 0);
            // The cotton's drag handlers never swap its sprite, so its return tween shows the tick
            // instead of resetting the sprite.
            MoveAction(tools[8], toolStartPoints[8], 0.3f, iTween.EaseType.easeOutBack, iTween.LoopType.none, 0.0f, "ShowTickOnTool", 8);
        }     
    }

    public void OnBeginDragOfECG()
    {
        lips.sprite = lipsShapes[0];
        lips.SetNativeSize();
        SetToolSprite(9);
        tools[9].transform.parent.SetAsLastSibling();
        indicators.transform.GetChild(3).gameObject.SetActive(true);       
        
    }

    public void OnEndDragOfECG()
    {
        ResetToolSprite(9);
        indicators.transform.GetChild(3).gameObject.SetActive(false);
    }

    public void OnCollisionOfECGWithHeart()
    {
        // Snaps tools[9] to its end point, brings in the monitor, loops the spark child's move,
        // starts the readings and schedules ResetECGMonitor after 5 s.
        SoundManager.instance.PlayECGSound();
        indicators.transform.GetChild(3).gameObject.SetActive(false);
        tools[9].transform.position = toolEndPoints[9].transform.position;
        MoveAction(ecgMonitor, ecgMonitorEndPoint, 0.5f, iTween.EaseType.easeOutBack, iTween.LoopType.none, 0, " ", 0);
        MoveAction(ecgMonitor.transform.GetChild(0).GetChild(0).gameObject, ecgSparkEndPoint, 0.75f, iTween.EaseType.linear, iTween.LoopType.loop, 0.5f, " ", 0);
        
        InvokeRepeating("ShowTextOnECG", 0.5f, 0.6f);
        Invoke("ResetECGMonitor", 5);
    }

    public void OnNextButtonClicked()
    {

        // Unlock keys exist per character for 0 to 2. The value is raised only from 2 to 3, so a
        // save already past this level is untouched, and a missing key reads as 0 and is left as
        // is. Character 3 changes nothing.
        switch (GameManager.instance.characterSelected)
        {
            case 0:

                if (PlayerPrefs.GetInt("UnlockedLevelsCharacter1") == 2)
                    PlayerPrefs.SetInt("UnlockedLevelsCharacter1", 3);
                break;

            case 1:

                if (PlayerPrefs.GetInt("UnlockedLevelsCharacter2") == 2)
                    PlayerPrefs.SetInt("UnlockedLevelsCharacter2", 3);

                break;

            case 2:

                if (PlayerPrefs.GetInt("UnlockedLevelsCharacter3") == 2)
                    PlayerPrefs.SetInt("UnlockedLevelsCharacter3", 3);

                break;

        }
        // Hides Next so the transition starts once, then schedules the room light at 2 s and the
        // scene change at 7 s.
        next.SetActive(false);
        SoundManager.instance.PlayButtonClickSound();
        SoundManager.instance.PlayOperationTheatreMusic();
        operationBackground.SetActive(true);
        Invoke("SetOperationBackgroundLight", 2);
        Invoke("ReplaceScene", 7);
    }

    IEnumerator PlayAnimations(int animationNumber, int totalAnimations, float delayTime, Image animationImage, List<Sprite> animationSprites)
    {
        // Shows one frame per delayTime by starting a fresh coroutine for the next index instead
        // of looping. With delayTime 1 and three sprites, frames 0, 1 and 2 appear at 1, 2 and 3
        // s, and the call at 4 s finds the index equal to the count and shows nothing more.
        yield return new WaitForSeconds(delayTime);

        if (animationNumber < totalAnimations)
        {
            animationImage.sprite = animationSprites[animationNumber];
            animationImage.SetNativeSize();
            animationNumber++;
            StartCoroutine(PlayAnimations(animationNumber, totalAnimations, delayTime, animationImage, animationSprites));
        }
        else
        {
            animationNumber = 0;
            StopCoroutine(PlayAnimations(animationNumber, totalAnimations, delayTime, animationImage, animationSprites));

        }
    }

    IEnumerator FadeOutAction(Image img)
    {
        // Lowers alpha by 0.05 every 0.05 s by restarting itself; from opaque that is 20 steps,
        // about one second. Once alpha is at or below zero, it deactivates blackScreen.
        if (img.color.a > 0)
        {
            img.color = new Vector4(img.color.r, img.color.g, img.color.b, img.color.a - 0.05f);
            yield return new WaitForSeconds(0.05f);
            StartCoroutine(FadeOutAction(img));
        }
        else if (img.color.a <= 0)
        {
            blackScreen.gameObject.SetActive(false);
            StopCoroutine(FadeOutAction(img));
        }
    }
}
