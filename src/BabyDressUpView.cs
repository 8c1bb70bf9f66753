/*
 * Runs a scripted baby-care sequence on a UI canvas: a mask and nebulizer treatment, an injection,
 * rubbing dirt off with a cloth, then picking clothes and a nipple before switching to the
 * world-tour scene. Each stage ends by tweening the next props into place with iTween. Many steps
 * chain by method name through Invoke, InvokeRepeating or a tween's oncomplete callback, so those
 * string names must keep matching the methods here. One progress-bar Image is shared by the
 * nebulizer and cloth stages and is reset between them. Sounds and particles go through the shared
 * SoundManager and ParticleManager singletons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BabyDressUpView : MonoBehaviour
{
    /// <summary>
    /// Start points are where props are sent back to and end points are where they are brought in;
    /// MoveAction reads only each point's world x and y.
    /// </summary>
    public RectTransform maskStartPoint;
    public RectTransform maskEndPoint;
    public RectTransform maskFixPoint;
    public RectTransform nebulizerStartPoint;
    public RectTransform nebulizerEndPoint;
    public RectTransform progressBarStartPoint;
    public RectTransform progressBarEndPoint;
    public RectTransform trayStartPoint;
    public RectTransform trayEndPoint;
    public RectTransform injectionMedicineStartPoint;
    public RectTransform injectionMedicineEndPoint;
    public RectTransform injectionStartPoint;
    public RectTransform injectionEndPoint;
    public RectTransform injectionEndPoint2;
    public RectTransform injectionInnerBodyEndPoint1;
    public RectTransform injectionInnerBodyEndPoint2;
    public RectTransform clothStartPoint;
    public RectTransform gridStartPoint;
    public RectTransform gridEndPoint;
    /// <summary>
    /// Lip sprites are swapped to show the baby's mood, and each swap is followed by SetNativeSize
    /// so the Image takes the new sprite's size.
    /// </summary>
    public Sprite lipsSad;
    public Sprite lipsSimple;
    public Sprite lipsSmile;
    /// <summary>
    /// While the cloth is rubbed, dust fades out and dirtyCloth fades in by the same step on each
    /// contact.
    /// </summary>
    public Image dust;
    public Image dirtyCloth;
    public Image lips;
    /// <summary>
    /// The nebulizer and cloth stages both fill this Image.
    /// </summary>
    public Image progressBarFillAmount;
    public GameObject splashScreen;
    public GameObject grids;
    public GameObject nebulizer;
    public GameObject nebulizerButton;
    public GameObject mask;
    public GameObject tray;
    public GameObject injection;
    public GameObject injectionMedicine;
    public GameObject baby;
    public GameObject cloth;
    public GameObject clothBaby;
    public GameObject nipple;
    public GameObject clothNextButton;
    public GameObject nippleNextButton;
    public GameObject indicator;
    public GameObject progressBar;
    public Image blackScreen;
    // Use this for initialization
    void Start()
    {
        // Both later steps are started by name through Invoke, so renaming SetViewContents or
        // ShowMonetizationAd would silently stop them.
        GameManager.instance.currentScene = GameUtils.BABY_DRESSUP_SCENE;
        Invoke("SetViewContents", 0.1f);
        Invoke("ShowMonetizationAd", 0.2f);
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Restores the shared audio when this view goes away: it stops the stage sound, resumes
    /// background music and switches off both loops that stages here can leave running.
    /// </summary>
    private void OnDisable()
    {
        SoundManager.instance.StopCurrentSound();
        SoundManager.instance.PlayBackgroundMusic();
        SoundManager.instance.PlayBabyCryLoop(false);
        SoundManager.instance.PlayRubbingLoop(false);
    }
    private void ShowMonetizationAd()
    {
        // Requests an interstitial with the "Mid" placement, 0.1 s after the scene content has
        // been set up.
        ShowCharboostMethods.instance.showCharboostInterstitial("Mid");
    }
    void SetViewContents()
    {
        // The black cover fades while the mask starts moving in, so the first stage begins
        // directly and does not wait for a button.
        StartCoroutine(FadeOutAction(blackScreen));
        OnNextButtonSplashScreenClicked();
    }
    /// <summary>
    /// Tweens obj to the world x and y of location and does not send z. When the tween ends, iTween
    /// sends onCompleteFunction to this GameObject, which is how stages here chain to the next
    /// private method.
    /// </summary>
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
    /// <summary>
    /// Rotates obj to an absolute z angle in degrees, with the same delay and completion callback
    /// handling as MoveAction.
    /// </summary>
    void RotateAction(GameObject obj, float amount, float time, iTween.EaseType actionType, iTween.LoopType loopType, float delayTime = 0.0f, string onCompleteFunction = " ")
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
    /// Scales obj uniformly on all three axes to amount.
    /// </summary>
    void ScaleAction(GameObject obj, float amount, float time, iTween.EaseType actionType, iTween.LoopType loopType, float delayTime = 0.0f, string onCompleteFunction = " ")
    {
        Hashtable hash = new Hashtable();
        hash.Add("scale", new Vector3(amount, amount, amount));
        hash.Add("time", time);
        hash.Add("easetype", actionType);
        hash.Add("looptype", loopType);
        hash.Add("delay", delayTime);
        hash.Add("oncomplete", onCompleteFunction);
        hash.Add("oncompletetarget", this.gameObject);
        iTween.ScaleTo(obj, hash);
    }
    void MoveProgressBarIn()
    {
        // The fill is reset before the bar moves in, so the nebulizer stage starts from an empty
        // bar.
        progressBarFillAmount.fillAmount = 0.0f;
        MoveAction(progressBar, progressBarEndPoint, 0.3f, iTween.EaseType.easeOutSine, iTween.LoopType.none, 0.0f, " ");
    }
    void MoveProgressBarOut()
    {
        // The 0.2 s delay lets the completion effects start before the bar leaves.
        MoveAction(progressBar, progressBarStartPoint, 0.5f, iTween.EaseType.easeOutSine, iTween.LoopType.none, 0.2f, " ");
    }
    /// <summary>
    /// Runs through InvokeRepeating every 0.05 s and adds 0.0125 per tick. From 0, the guard lets
    /// about 79 ticks through (0.9875), and the next tick finishes roughly 4.2 s after the click.
    /// The finishing branch stops the repeat, sets the bar to exactly 1, puts away the mask,
    /// nebulizer and bar, and brings the tray in.
    /// </summary>
    void SetProgressBar()
    {
        if (progressBarFillAmount.fillAmount + 0.0125f < 1.0f)
        {
            progressBarFillAmount.fillAmount += 0.0125f;
        }
        else
        {
            SoundManager.instance.PlaySparkleSound();
            ParticleManager.instance.ShowParticle(clothBaby.GetComponent<RectTransform>(), "sparkle");
            
            progressBarFillAmount.fillAmount = 1.0f;
            SoundManager.instance.PlayBabyCryLoop(false);
            SoundManager.instance.PlayBabySmileMusic();
            // Without this line the repeat would keep firing and replay the completion effects
            // every 0.05 s.
            CancelInvoke("SetProgressBar");
            MoveProgressBarOut();
            // Hides the mask child that was scaled to 0.7 during treatment.
            mask.transform.GetChild(0).localScale = Vector3.zero;
            MoveAction(mask, maskStartPoint, 0.3f, iTween.EaseType.easeInSine, iTween.LoopType.none, 0.2f, " ");
            // Stops the ping-pong pump rotation from RotatePump, which otherwise loops without
            // end.
            iTween.Stop(nebulizer.transform.GetChild(1).gameObject);
            MoveAction(nebulizer, nebulizerStartPoint, 0.3f, iTween.EaseType.easeInSine, iTween.LoopType.none, 0.2f, " ");
            lips.sprite = lipsSmile;
            lips.SetNativeSize();
            SoundManager.instance.StopCurrentSound();
            // The 1 s delay lets the mask and nebulizer tweens (0.2 s delay, 0.3 s length) finish
            // before the tray arrives.
            MoveAction(tray, trayEndPoint, 0.5f, iTween.EaseType.easeSpring, iTween.LoopType.none, 1.0f);

        }
    }
    /// <summary>
    /// Runs as the oncomplete of the mask's entry tween, so the ApplicatorListener becomes active
    /// only once the mask has arrived.
    /// </summary>
    void EnableMaskApplicator()
    {
        mask.GetComponent<ApplicatorListener>().enabled = true;
    }
    void SetNebulizerButton()
    {
        // Invoked 1 s after the mask is fixed, which is when the nebulizer's 1 s delayed entry
        // tween begins.
        nebulizerButton.GetComponent<ActionManager>().enabled = true;

    }
    /// <summary>
    /// Swings the nebulizer's second child to 60 degrees about x and back. The tween has no
    /// completion callback and ends only when SetProgressBar calls iTween.Stop.
    /// </summary>
    void RotatePump()
    {
        Hashtable hash = new Hashtable();
        hash.Add("x", 60.0f);
        hash.Add("time", 0.5f);
        hash.Add("easetype", iTween.EaseType.easeSpring);
        hash.Add("looptype", iTween.LoopType.pingPong);
        iTween.RotateTo(nebulizer.transform.GetChild(1).gameObject, hash);
    }
    /// <summary>
    /// Runs through InvokeRepeating every 0.07 s, removing 0.017 of fill per tick, and stops before
    /// the fill would fall to 0.4 or below. From a full 1.0, 35 ticks leave 0.405 and the 36th ends
    /// the stage, about 2.65 s after the click. The end enables the indicator and the baby's
    /// collider, then moves the medicine away and calls DisableMedicine when it arrives.
    /// </summary>
    void ReduceInjectionMedicine()
    {
        if (injectionMedicine.GetComponent<Image>().fillAmount - 0.017f > 0.4f)
        {
            injectionMedicine.GetComponent<Image>().fillAmount -= 0.017f;
        }
        else
        {
            CancelInvoke("ReduceInjectionMedicine");
            indicator.SetActive(true);
            // The baby collider is switched on only here, so contact with the baby can happen only
            // after drawing has finished.
            baby.GetComponent<BoxCollider2D>().enabled = true;
            MoveAction(injectionMedicine, injectionMedicineStartPoint, 0.2f, iTween.EaseType.easeInSine, iTween.LoopType.none, 0.2f, "DisableMedicine");

        }
    }
    void DisableMedicine()
    {
        injectionMedicine.SetActive(false);
        // Re-enables the injection's ApplicatorListener once the medicine is gone.
        injection.GetComponent<ApplicatorListener>().enabled = true;
    }
    /// <summary>
    /// Runs when the tray has left after the injection. It hides the tray's first child and shows
    /// its second, clears the progress bar for the cloth stage and brings the tray back in.
    /// </summary>
    void SetCottonInTray()
    {
        tray.transform.GetChild(0).gameObject.SetActive(false);
        tray.transform.GetChild(1).gameObject.SetActive(true);
        // The cloth stage only moves the bar in and never resets it. This reset is what makes that
        // stage start from 0 rather than from the full bar the nebulizer stage left.
        progressBarFillAmount.fillAmount = 0.0f;
        MoveAction(tray, trayEndPoint, 0.5f, iTween.EaseType.easeSpring, iTween.LoopType.none, 0.5f);
    }
    void MoveClothesGrid()
    {
        // Brings in the first grid after a 1 s delay; this grid is the one that ClothSelected's
        // Next button later sends away.
        MoveAction(grids.transform.GetChild(0).gameObject, gridEndPoint, 0.5f, iTween.EaseType.easeOutElastic, iTween.LoopType.none, 1.0f, " ");

    }
    /// <summary>
    /// Invoked by name 1 s after the nipple Next button, which gives the grid time to leave first.
    /// </summary>
    void ReplaceScene()
    {
        NavigationManager.instance.ReplaceScene(GameScene.WORLDTOUR);
    }
    public void OnNextButtonSplashScreenClicked()
    {
        // Starts the first stage: the music and the crying loop begin, and the mask drops in after
        // 1 s and enables its applicator when it arrives.
        SoundManager.instance.PlayDressUpMusic();
        SoundManager.instance.PlayBabyCryLoop(true);
        MoveAction(mask, maskEndPoint, 0.5f, iTween.EaseType.easeOutElastic, iTween.LoopType.none, 1.0f, "EnableMaskApplicator");

    }
    public void OnEnterCollisionOfMask()
    {
        // Snaps the mask onto its fixed point, so the contact does not need to land exactly on
        // target.
        mask.transform.position = maskFixPoint.transform.position;
        MoveAction(nebulizer, nebulizerEndPoint, 0.5f, iTween.EaseType.easeOutElastic, iTween.LoopType.none, 1.0f, " ");
        Invoke("SetNebulizerButton", 1.0f);
        
    }
    public void OnNebulizerButtonClicked()
    {
        SoundManager.instance.PlayNebulizerMusic();
        SoundManager.instance.PlayButtonClickSound();
        MoveProgressBarIn();
        // The button is disabled and its tween stopped so that repeat clicks cannot start a second
        // SetProgressBar repeat.
        nebulizerButton.GetComponent<Button>().enabled = false;
        iTween.Stop(nebulizerButton);
        ScaleAction(mask.transform.GetChild(0).gameObject, 0.7f, 1.0f, iTween.EaseType.easeSpring, iTween.LoopType.none, 0.2f, " ");
        Invoke("RotatePump", 0.1f);
        InvokeRepeating("SetProgressBar", 0.25f, 0.05f);
    }
    public void OnBeginDragOfInjection()
    {
        // Turns the injection to a z angle of 180 degrees while the medicine springs in.
        injection.transform.eulerAngles = new Vector3(0.0f, 0.0f, 180.0f);
        MoveAction(injectionMedicine, injectionMedicineEndPoint, 0.5f, iTween.EaseType.easeOutElastic, iTween.LoopType.none, 0.0f, " ");

    }
    public void OnCollisionOfInjectionWithMedicine()
    {
        // Snaps the injection to its drawing position and enables its Button; clicking it starts
        // drawing through OnInjectionClicked.
        injection.transform.position = injectionEndPoint.transform.position;
        injection.GetComponent<Button>().enabled = true;
    }
    public void OnInjectionClicked()
    {
        SoundManager.instance.PlayInjectionMusic();
        // Disabled at once so that a second click cannot start another ReduceInjectionMedicine
        // repeat.
        injection.GetComponent<Button>().enabled = false;
        MoveAction(injection.transform.GetChild(1).gameObject, injectionInnerBodyEndPoint1, 1.8f, iTween.EaseType.easeSpring, iTween.LoopType.none, 0.2f);
        InvokeRepeating("ReduceInjectionMedicine", 0.2f, 0.07f);
    }
    /// <summary>
    /// The delays are staggered. The inner part moves from 1 s to 2.5 s. At 3 s the injection
    /// leaves and turns back to 90 degrees. At 3.6 s the tray leaves and then calls
    /// SetCottonInTray.
    /// </summary>
    public void OnCollisionOfInjectionWithBaby()
    {
        SoundManager.instance.PlayInjectionMusic();
        SoundManager.instance.PlayBabyCryLoop(true);
        SoundManager.instance.PlaySparkleSound();
        ParticleManager.instance.ShowParticle(clothBaby.GetComponent<RectTransform>(), "sparkle");
        indicator.SetActive(false);
        lips.sprite = lipsSad;
        lips.SetNativeSize();
        // Snaps the injection to its second end point before its inner part is tweened.
        injection.transform.position = injectionEndPoint2.transform.position;
        MoveAction(injection.transform.GetChild(1).gameObject, injectionInnerBodyEndPoint2, 1.5f, iTween.EaseType.easeSpring, iTween.LoopType.none, 1.0f);
        MoveAction(injection, injectionStartPoint, 0.3f, iTween.EaseType.easeInSine, iTween.LoopType.none, 3.0f);
        RotateAction(injection, 90.0f, 0.3f, iTween.EaseType.easeSpring, iTween.LoopType.none, 3.0f);
        MoveAction(tray, trayStartPoint, 0.3f, iTween.EaseType.easeSpring, iTween.LoopType.none, 3.6f, "SetCottonInTray");
    }
    public void OnBeginDragOfClothWithDirt()
    {
        // Only moves the bar in, because SetCottonInTray has already reset the fill to 0.
        MoveAction(progressBar, progressBarEndPoint, 0.3f, iTween.EaseType.easeOutSine, iTween.LoopType.none, 0.0f, " ");
    }
    /// <summary>
    /// Each contact lowers the dust alpha by 0.0035 and raises the dirty-cloth alpha and the bar
    /// fill by the same amount. From a dust alpha of 1.0, 285 calls leave 0.0025 and the 286th
    /// finishes. The finishing call forces the end values, disables the cloth, and sends the tray
    /// away, which then triggers MoveClothesGrid.
    /// </summary>
    public void OnCollsionClothWithDirt()
    {
        // The crying loop is switched off on every contact, including the finishing one.
        SoundManager.instance.PlayBabyCryLoop(false);
        if (dust.color.a - 0.0035f > 0.0f)
        {
            SoundManager.instance.PlayRubbingLoop(true);
            lips.sprite = lipsSimple; lips.SetNativeSize();
            progressBarFillAmount.fillAmount += 0.0035f;
            dust.color = new Color(dust.color.r, dust.color.g, dust.color.b, dust.color.a - 0.0035f);
            dirtyCloth.color = new Color(dirtyCloth.color.r, dirtyCloth.color.g, dirtyCloth.color.b, dirtyCloth.color.a + 0.0035f);
        }
        else
        {
            
            SoundManager.instance.PlayRubbingLoop(false);
            SoundManager.instance.PlayBabySmileMusic();
            SoundManager.instance.PlaySparkleSound();
            ParticleManager.instance.ShowParticle(clothBaby.GetComponent<RectTransform>(), "sparkle");
            lips.sprite = lipsSmile; lips.SetNativeSize();
            // Both the listener and the collider are turned off so that later contacts cannot run
            // the finishing branch again.
            cloth.GetComponent<ApplicatorListener>().enabled = false;
            cloth.GetComponent<BoxCollider2D>().enabled = false;
            progressBarFillAmount.fillAmount = 1.0f;
            dust.color = new Color(dust.color.r, dust.color.g, dust.color.b, 0.0f);
            dirtyCloth.color = new Color(dirtyCloth.color.r, dirtyCloth.color.g, dirtyCloth.color.b, 1.0f);
            MoveProgressBarOut();
            MoveAction(cloth, clothStartPoint, 0.3f, iTween.EaseType.easeInSine, iTween.LoopType.none, 0.1f, " ");
            MoveAction(tray, trayStartPoint, 0.3f, iTween.EaseType.easeSpring, iTween.LoopType.none, 0.5f, "MoveClothesGrid");
        }
    }
    public void OnEndDragOfCloth()
    {
        // Stops the rubbing loop when the drag ends; the next contact starts it again.
        SoundManager.instance.PlayRubbingLoop(false);
    }
    /// <summary>
    /// id indexes GameManager's baby clothes list. The chosen item's in-game image is loaded from
    /// Resources onto clothBaby, which replaces the plain baby image. Choosing again only replaces
    /// the sprite.
    /// </summary>
    public void ClothSelected(int id)
    {
        ParticleManager.instance.ShowParticle(clothBaby.GetComponent<RectTransform>(), "sparkle");
        SoundManager.instance.PlaySparkleSound();
        clothNextButton.SetActive(true);
        GameManager.instance.selectedCloth = (GameManager.instance.babyClothesDataList[id]) as BaseItem;
        clothBaby.GetComponent<Image>().sprite = Resources.Load<Sprite>(GameManager.instance.selectedCloth.getInGameImageName());
        clothBaby.GetComponent<Image>().SetNativeSize();
        clothBaby.SetActive(true);
        baby.SetActive(false);
    }
    /// <summary>
    /// Works like ClothSelected but uses the nipple list, and it also unlocks progress for the
    /// current character.
    /// </summary>
    public void NippleSelected(int id)
    {
        SoundManager.instance.PlaySparkleSound();
        ParticleManager.instance.ShowParticle(clothBaby.GetComponent<RectTransform>(), "sparkle");
        nippleNextButton.SetActive(true);
        GameManager.instance.selectedNipple = (GameManager.instance.babyNipplesDataList[id]) as BaseItem;
        nipple.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(GameManager.instance.selectedNipple.getInGameImageName());
        nipple.gameObject.GetComponent<Image>().SetNativeSize();
        nipple.SetActive(true);
        // Raises that character's saved unlock level from exactly 5 to 6. Any other saved value, a
        // missing key (GetInt returns 0) or a characterSelected outside 0-2 leaves PlayerPrefs
        // unchanged.
        switch(GameManager.instance.characterSelected)
        {
            case 0: if (PlayerPrefs.GetInt("UnlockedLevelsCharacter1") == 5)
                {
                    PlayerPrefs.SetInt("UnlockedLevelsCharacter1", 6);
                }
                break;
            case 1:
                if (PlayerPrefs.GetInt("UnlockedLevelsCharacter2") == 5)
                {
                    PlayerPrefs.SetInt("UnlockedLevelsCharacter2", 6);
                }
                break;
            case 2:
                if (PlayerPrefs.GetInt("UnlockedLevelsCharacter3") == 5)
                {
                    PlayerPrefs.SetInt("UnlockedLevelsCharacter3", 6);
                }
                break;
        }
    }
    /// <summary>
    /// Swaps the grids: the first grid leaves at once and the second arrives 0.5 s later.
    /// </summary>
    public void OnClothNextButtonClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        clothNextButton.SetActive(false);
        MoveAction(grids.transform.GetChild(0).gameObject, gridStartPoint, 0.3f, iTween.EaseType.easeInSine, iTween.LoopType.none, 0.0f, " ");
        MoveAction(grids.transform.GetChild(1).gameObject, gridEndPoint, 0.5f, iTween.EaseType.easeOutSine, iTween.LoopType.none, 0.5f, " ");

    }
    /// <summary>
    /// Sends the nipple grid away and switches to the world-tour scene after 1 s.
    /// </summary>
    public void OnNippleNextButtonClicked()
    {
        nippleNextButton.SetActive(false);
        SoundManager.instance.PlayButtonClickSound();
        MoveAction(grids.transform.GetChild(1).gameObject, gridStartPoint, 0.3f, iTween.EaseType.easeSpring, iTween.LoopType.none, 0.0f, " ");
        Invoke("ReplaceScene", 1.0f);
    }
    /// <summary>
    /// Lowers img's alpha by 0.05 every 0.05 s, starting a new coroutine for each step. From 1.0
    /// that takes about 20 steps, roughly 1 s. When the alpha reaches 0, the blackScreen object is
    /// deactivated so it no longer covers the view.
    /// </summary>
    IEnumerator FadeOutAction(Image img)
    {
        if (img.color.a > 0.0f)
        {
            img.color = new Vector4(img.color.r, img.color.g, img.color.b, img.color.a - 0.05f);
            yield return new WaitForSeconds(0.05f);
            StartCoroutine(FadeOutAction(img));
        }
        else if (img.color.a <= 0.0f)
        {
            blackScreen.gameObject.SetActive(false);
            StopCoroutine(FadeOutAction(img));
        }
    }
}
