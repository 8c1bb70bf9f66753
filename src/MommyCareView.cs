/*
 * Drives a feeding scene followed by a weighing scene. It fades in from black, dresses the
 * character according to characterSelected, then repeatedly shows a thought bubble requesting one
 * of eight items. Only the requested item's ApplicatorListener is enabled, and a drop reaches
 * OnEnterCollisionOfFruits, which plays the eating or drinking animation and schedules the next
 * request. Once all eight requests have been shown, the weight phase begins. That phase chains the
 * hand, the scale, the digital weight and the popup through Invoke delays and iTween oncomplete
 * callbacks, which name methods of this class by string.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class MommyCareView : MonoBehaviour
{
    /// <summary>
    /// Index, 0 to 7, of the current request. It picks the thought sprite and decides which items
    /// accept a drop.
    /// </summary>
    int randomNumber;
    /// <summary>
    /// Slot i is set to 1 once request i has been shown. There are eight slots, so fruits,
    /// fruitPoints and thinkingSprites each need at least eight entries.
    /// </summary>
    int[] randomNumberArray;

    public List<GameObject> fruits;
    public List<RectTransform> fruitPoints;

    #region Sprites
    public List<Sprite> thinkingSprites;
    public List<Sprite> mouthSprites;
    public List<Sprite> appleSprites;
    public List<Sprite> bananaSprites;
    public List<Sprite> cherrySprites;
    public List<Sprite> strawberrySprites;
    #endregion

    #region RectTransform Points
    public RectTransform fruitOutPoint;
    public RectTransform characterEndPoint;
    public RectTransform weightEndPoint;
    public RectTransform weightOutPoint;
    public RectTransform handEndPoint;
    public RectTransform thinkingStartPoint;
    public RectTransform thinkingEndPoint;

    #endregion

    #region Gameobjects
    public Image mouth;
    public Image clothes;
    public Image hair;
    public GameObject splashScreen;
    public GameObject thinking;
    public GameObject nextBackgroundButton;
    public GameObject nextSceneButton;
    public GameObject weightBackground;
    public GameObject characterWeightBackground;
    public GameObject hand;
    public GameObject weightPopUp;
    public GameObject weightScale;
    public GameObject digitalWeight;
    public Image blackScreen;
    #endregion


    // Use this for initialization
    void Start()
    {
        GameManager.instance.currentScene = GameUtils.MOMMY_CARE_SCENE;
        randomNumber = 0;
        randomNumberArray = new int[8];
        // SetViewContents fades the black screen, dresses the character and makes the first
        // request one second later.
        Invoke("SetViewContents", 0.1f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDisable()
    {
        SoundManager.instance.StopCurrentSound();
    }

    void SetViewContents()
    {
        StartCoroutine(FadeOutAction(blackScreen));
        characterSelection();
        Invoke("GenerateRandomThinking", 1f);
    }

    void characterSelection()
    {
        // Values 0 to 3 pick the same index in both the clothes list and the hair list, and any
        // other value falls back to index 0. selectedCharacter is overwritten twice and ends up
        // holding the hair item.
        switch (GameManager.instance.characterSelected)
        {
            case 0:
                
                GameManager.instance.selectedCharacter = GameManager.instance.mommyCareClothesDataList[0] as BaseItem;
                clothes.sprite = Resources.Load<Sprite>(GameManager.instance.selectedCharacter.getInGameImageName());
                // SetNativeSize resizes the Image to the pixel size of the sprite just loaded.
                clothes.SetNativeSize();
                GameManager.instance.selectedCharacter = GameManager.instance.mommyCareHairDataList[0] as BaseItem;
                hair.sprite = Resources.Load<Sprite>(GameManager.instance.selectedCharacter.getInGameImageName());
                hair.SetNativeSize();
                break;

            case 1:
                GameManager.instance.selectedCharacter = GameManager.instance.mommyCareClothesDataList[1] as BaseItem;
                clothes.sprite = Resources.Load<Sprite>(GameManager.instance.selectedCharacter.getInGameImageName());
                clothes.SetNativeSize();
                GameManager.instance.selectedCharacter = GameManager.instance.mommyCareHairDataList[1] as BaseItem;
                hair.sprite = Resources.Load<Sprite>(GameManager.instance.selectedCharacter.getInGameImageName());
                hair.SetNativeSize();
                break;

            case 2:
                GameManager.instance.selectedCharacter = GameManager.instance.mommyCareClothesDataList[2] as BaseItem;
                clothes.sprite = Resources.Load<Sprite>(GameManager.instance.selectedCharacter.getInGameImageName());
                clothes.SetNativeSize();
                GameManager.instance.selectedCharacter = GameManager.instance.mommyCareHairDataList[2] as BaseItem;
                hair.sprite = Resources.Load<Sprite>(GameManager.instance.selectedCharacter.getInGameImageName());
                hair.SetNativeSize();
                break;

            case 3:
                GameManager.instance.selectedCharacter = GameManager.instance.mommyCareClothesDataList[3] as BaseItem;
                clothes.sprite = Resources.Load<Sprite>(GameManager.instance.selectedCharacter.getInGameImageName());
                clothes.SetNativeSize();
                GameManager.instance.selectedCharacter = GameManager.instance.mommyCareHairDataList[3] as BaseItem;
                hair.sprite = Resources.Load<Sprite>(GameManager.instance.selectedCharacter.getInGameImageName());
                hair.SetNativeSize();
                break;

            default:
                GameManager.instance.selectedCharacter = GameManager.instance.mommyCareClothesDataList[0] as BaseItem;
                clothes.sprite = Resources.Load<Sprite>(GameManager.instance.selectedCharacter.getInGameImageName());
                clothes.SetNativeSize();
                GameManager.instance.selectedCharacter = GameManager.instance.mommyCareHairDataList[0] as BaseItem;
                hair.sprite = Resources.Load<Sprite>(GameManager.instance.selectedCharacter.getInGameImageName());
                hair.SetNativeSize();
                break;
        }
    }

    /// <summary>
    /// Moves to the world x and y of location and leaves z untouched. oncomplete is sent to this
    /// view, so it must name a method here; the default " " names no method in this class.
    /// </summary>
    void MoveAction(GameObject obj, RectTransform location, float time, iTween.EaseType actionType, iTween.LoopType loopType, float delayTime = 0f, string onCompleteFunction = " ")
    {
        Hashtable ht = new Hashtable();
        ht.Add("x", location.position.x);
        ht.Add("y", location.position.y);
        ht.Add("time", time);
        ht.Add("easetype", actionType);
        ht.Add("looptype", loopType);
        ht.Add("delay", delayTime);
        ht.Add("oncomplete", onCompleteFunction);
        ht.Add("oncompletetarget", this.gameObject);
        iTween.MoveTo(obj, ht);
    }

    void RotateAction(GameObject obj, float amount, float time, iTween.EaseType actionType, iTween.LoopType loopType, float delayTime = 0f, string onCompleteFunction = " ")
    {
        Hashtable ht = new Hashtable();
        ht.Add("z", amount);
        ht.Add("time", time);
        ht.Add("easetype", actionType);
        ht.Add("looptype", loopType);
        ht.Add("delay", delayTime);
        ht.Add("oncomplete", onCompleteFunction);
        ht.Add("oncompletetarget", this.gameObject);
        iTween.RotateTo(obj, ht);
    }

    /// <summary>
    /// Scales evenly on all three axes. The callback works as in MoveAction.
    /// </summary>
    void ScaleAction(GameObject obj, float amount, float time, iTween.EaseType actionType, iTween.LoopType loopType, float delayTime = 0f, string onCompleteFunction = " ")
    {
        Hashtable ht = new Hashtable();
        ht.Add("scale", new Vector3(amount, amount, amount));
        ht.Add("time", time);
        ht.Add("easetype", actionType);
        ht.Add("looptype", loopType);
        ht.Add("delay", delayTime);
        ht.Add("oncomplete", onCompleteFunction);
        ht.Add("oncompletetarget", this.gameObject);
        iTween.ScaleTo(obj, ht);
    }

    void GenerateRandomThinking()
    {
        // Items 2 and 3, and items 4 and 5, form pairs: right after one of a pair is requested,
        // the other follows if it has not been shown yet. Example: a random pick of 4 marks slot
        // 4. The next call sees 4 with slot 5 free and requests 5. The call after that finds slot
        // 4 marked and falls through to the random branch.
        if (randomNumber == 2 && randomNumberArray[3] != 1)
        {
            randomNumber = 3;
            randomNumberArray[randomNumber] = 1;
        }
        else if (randomNumber == 3 && randomNumberArray[2] != 1)
        {
            randomNumber = 2;
            randomNumberArray[randomNumber] = 1;
        }
        else if (randomNumber == 4 && randomNumberArray[5] != 1)
        {
            randomNumber = 5;
            randomNumberArray[randomNumber] = 1;
        }
        else if (randomNumber == 5 && randomNumberArray[4] != 1)
        {
            randomNumber = 4;
            randomNumberArray[randomNumber] = 1;
        }
        else
        {
            // Slots hold only 0 or 1, so the sum counts requests already shown. A sum below 8
            // means a free slot exists, which lets the retry loop below end.
            int temp = 0;
            for (int i = 0; i < randomNumberArray.Length; i++)
            {
                temp = temp + randomNumberArray[i];
            }

            if (temp != 8)
            {
                // Integer Random.Range excludes its upper bound, giving 0 to 7. The loop redraws
                // until it hits an unmarked slot.
                randomNumber = Random.Range(0, 8);

                while (randomNumberArray[randomNumber] == 1)
                {
                    randomNumber = Random.Range(0, 8);
                }

                randomNumberArray[randomNumber] = 1;
            }
            else
            {
                // All eight requests have been shown, so feeding ends and the next-background
                // button leads into the weight phase.
                thinking.SetActive(false);
                nextBackgroundButton.SetActive(true);
            }
        }

        thinking.GetComponent<Image>().sprite = thinkingSprites[randomNumber];
        thinking.GetComponent<Image>().SetNativeSize();

        // For a paired request both items of the pair accept a drop, so either one satisfies it.
        if (randomNumber == 2)
            fruits[3].GetComponent<ApplicatorListener>().enabled = true;
        else if (randomNumber == 3)
            fruits[2].GetComponent<ApplicatorListener>().enabled = true;
        else if (randomNumber == 4)
            fruits[5].GetComponent<ApplicatorListener>().enabled = true;
        else if (randomNumber == 5)
            fruits[4].GetComponent<ApplicatorListener>().enabled = true;

        fruits[randomNumber].GetComponent<ApplicatorListener>().enabled = true;
        // The bubble grows to 0.8 over 0.3 s, starting from the zero scale that ResetThinking
        // leaves.
        ScaleAction(thinking, 0.8f, 0.3f, iTween.EaseType.linear, iTween.LoopType.none, 0f, " ");
    }

    void ResetMouthSprite()
    {
        mouth.sprite = mouthSprites[1];
        mouth.SetNativeSize();
    }

    void ResetThinking()
    {
        // Runs when the bubble's exit tween completes. Zero scale keeps the bubble hidden until
        // the next request grows it.
        thinking.transform.localScale = Vector3.zero;
        thinking.transform.position = thinkingStartPoint.transform.position;
    }

    void MoveWeightScaleOut()
    {
        // Timeline from this call: the scale leaves over 0 to 0.25 s. The digital weight arrives
        // over 0.5 to 1.0 s and then sparkles, and it leaves over 2.5 to 2.8 s. The popup grows
        // over 3.75 to 4.0 s, and then PlayWowSound runs.
        MoveAction(weightScale, weightOutPoint, 0.25f, iTween.EaseType.easeInBack, iTween.LoopType.none, 0f, " ");
        MoveAction(digitalWeight, weightEndPoint, 0.5f, iTween.EaseType.easeOutBack, iTween.LoopType.none, 0.5f, "ShowSparkleParticle");
        MoveAction(digitalWeight, weightOutPoint, 0.3f, iTween.EaseType.easeInBack, iTween.LoopType.none, 2.5f, " ");
        ScaleAction(weightPopUp, 1f, 0.25f, iTween.EaseType.linear, iTween.LoopType.none, 3.75f, "PlayWowSound");
    }

    void PlayWowSound()
    {
        SoundManager.instance.PlayAmazingVoice(4);

        // The unlock moves from 1 to 2 only when the stored value is exactly 1. A higher value is
        // never lowered, and a missing key reads as 0 and is left alone. characterSelected 3 or
        // any other value unlocks nothing.
        switch (GameManager.instance.characterSelected)
        {
            case 0:
                if (PlayerPrefs.GetInt("UnlockedLevelsCharacter1") == 1)
                {
                    PlayerPrefs.SetInt("UnlockedLevelsCharacter1", 2);
                }
                break;

            
            case 1:
                if (PlayerPrefs.GetInt("UnlockedLevelsCharacter2") == 1)
                {
                    PlayerPrefs.SetInt("UnlockedLevelsCharacter2", 2);
                }
                break;

            
            case 2:
                if (PlayerPrefs.GetInt("UnlockedLevelsCharacter3") == 1)
                {
                    PlayerPrefs.SetInt("UnlockedLevelsCharacter3", 2);
                }
                break;
        }
    }

    void DisableHand()
    {
        hand.SetActive(false);
    }

    void ShowParticle()
    {
        ParticleManager.instance.ShowParticle(clothes.GetComponent<RectTransform>(), "sparkle");
        SoundManager.instance.PlayRandomAppreciationVoice();
    }

    void ShowSparkleParticle()
    {
        ParticleManager.instance.ShowParticle(digitalWeight.GetComponent<RectTransform>(), "sparkle");
        SoundManager.instance.PlaySparkleSound();
    }

    void ReplaceScene()
    {
        NavigationManager.instance.ReplaceScene(GameScene.MOMMYCHECKUP);
    }

    public void OnNextButtonSplashScreenClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        splashScreen.SetActive(false);
    }

    public void OnEnterCollisionOfFruits(int id)
    {
        // All listeners are switched off first so no second drop counts while this one plays out.
        // GenerateRandomThinking turns the right ones back on.
        for (int i = 0; i < fruits.Count; i++)
        {
            fruits[i].GetComponent<ApplicatorListener>().enabled = false;
        }

        // id indexes both fruits and fruitPoints, and the dropped item snaps to its own point.
        fruits[id].transform.position = fruitPoints[id].transform.position;

        // The bubble leaves, and ResetThinking runs when the move completes.
        MoveAction(thinking, thinkingEndPoint, 0.3f, iTween.EaseType.easeInBack, iTween.LoopType.none, 0f, "ResetThinking");
        switch (id)
        {
            case 0:
                SoundManager.instance.PlayEatingSound();
                // The apple frames advance every 0.25 s while the mouth frames advance every 0.2
                // s. The apple leaves after 1.5 s, the sparkle shows at 1.6 s and the next request
                // comes at 2 s.
                StartCoroutine(playAnimations(0, appleSprites.Count, 0.25f, fruits[id].GetComponent<Image>(), appleSprites));
                StartCoroutine(playAnimations(0, mouthSprites.Count, 0.2f, mouth, mouthSprites));
                MoveAction(fruits[id], fruitOutPoint, 0.3f, iTween.EaseType.easeInBack, iTween.LoopType.none, 1.5f, " ");
                Invoke("ShowParticle", 1.6f);
                Invoke("GenerateRandomThinking", 2f);
                break;

            case 1:
                SoundManager.instance.PlayEatingSound();
                StartCoroutine(playAnimations(0, bananaSprites.Count, 0.25f, fruits[id].GetComponent<Image>(), bananaSprites));
                StartCoroutine(playAnimations(0, mouthSprites.Count, 0.2f, mouth, mouthSprites));
                MoveAction(fruits[id], fruitOutPoint, 0.3f, iTween.EaseType.easeInBack, iTween.LoopType.none, 1.2f, " ");
                Invoke("ShowParticle", 1.6f);
                Invoke("GenerateRandomThinking", 2f);
                break;

            case 2:
            case 3:
                SoundManager.instance.PlayEatingSound();
                StartCoroutine(playAnimations(0, cherrySprites.Count, 0.25f, fruits[id].GetComponent<Image>(), cherrySprites));
                StartCoroutine(playAnimations(0, mouthSprites.Count, 0.2f, mouth, mouthSprites));
                MoveAction(fruits[id], fruitOutPoint, 0.3f, iTween.EaseType.easeInBack, iTween.LoopType.none, 1.2f, " ");
                Invoke("ShowParticle", 1.6f);
                Invoke("GenerateRandomThinking", 2f);
                break;

            case 4:
            case 5:
                SoundManager.instance.PlayEatingSound();
                StartCoroutine(playAnimations(0, strawberrySprites.Count, 0.25f, fruits[id].GetComponent<Image>(), strawberrySprites));
                StartCoroutine(playAnimations(0, mouthSprites.Count, 0.2f, mouth, mouthSprites));
                MoveAction(fruits[id], fruitOutPoint, 0.3f, iTween.EaseType.easeInBack, iTween.LoopType.none, 1.5f, " ");
                Invoke("ShowParticle", 1.6f);
                Invoke("GenerateRandomThinking", 2f);
                break;


            case 6:
            case 7:
                // Drinks play no frame animation. The mouth holds mouthSprites[0] until
                // ResetMouthSprite restores mouthSprites[1] at 3 s, and the next request waits
                // until 3.5 s.
                SoundManager.instance.PlayDrinkSound();
                mouth.sprite = mouthSprites[0];
                mouth.SetNativeSize();
                MoveAction(fruits[id], fruitOutPoint, 0.3f, iTween.EaseType.easeInBack, iTween.LoopType.none, 3f, " ");
                Invoke("ShowParticle", 3.1f);
                Invoke("ResetMouthSprite", 3f);
                Invoke("GenerateRandomThinking", 3.5f);
                break;
        }
    }

    public void OnNextButtonBackgroundClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        // Unlike characterSelection, there is no fallback here: characterSelected indexes
        // mommyCareCharacterDataList directly.
        GameManager.instance.selectedCharacter = GameManager.instance.mommyCareCharacterDataList[GameManager.instance.characterSelected] as BaseItem;
        characterWeightBackground.GetComponent<Image>().sprite = Resources.Load<Sprite>(GameManager.instance.selectedCharacter.getInGameImageName());
        characterWeightBackground.GetComponent<Image>().SetNativeSize();
        weightBackground.SetActive(true);

        // The hand grows in at 0.5 s, moves to handEndPoint over one second starting at 0.65 s,
        // and then hides itself through DisableHand.
        ScaleAction(hand, 1f, 0.1f, iTween.EaseType.linear, iTween.LoopType.none, 0.5f, " ");
        MoveAction(hand, handEndPoint, 1f, iTween.EaseType.linear, iTween.LoopType.none, 0.65f, "DisableHand");
    }

    public void OnCollisionOfMommyWithWeight()
    {
        // Snaps the character into place and drops the scale in with a bounce after 0.5 s. The
        // scale's first child then turns to -62 degrees on z from 1.5 s to 3.5 s, and
        // MoveWeightScaleOut starts at 4 s.
        characterWeightBackground.transform.position = characterEndPoint.transform.position;
        MoveAction(weightScale, weightEndPoint, 0.5f, iTween.EaseType.easeOutBounce, iTween.LoopType.none, 0.5f, " ");
        RotateAction(weightScale.transform.GetChild(0).gameObject, -62f, 2f, iTween.EaseType.linear, iTween.LoopType.none, 1.5f, " ");
        Invoke("MoveWeightScaleOut", 4f);
    }

    public void OnNextButtonSceneClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        // Hides child 1 of the popup, and the scene switches to the checkup one second later.
        weightPopUp.transform.GetChild(1).gameObject.SetActive(false);
        Invoke("ReplaceScene", 1f);
    }


    /// <summary>
    /// Each call waits delayTime, shows one frame, then starts a fresh coroutine for the next
    /// index. Example: four sprites at 0.25 s show frames 0 to 3 at 0.25, 0.5, 0.75 and 1.0 s, and
    /// the image keeps the last frame.
    /// </summary>
    IEnumerator playAnimations(int animationNumber, int totalAnimations, float delayTime, Image animationImage, List<Sprite> animationSprites)
    {
        yield return new WaitForSeconds(delayTime);
        if (animationNumber < totalAnimations)
        {
            animationImage.sprite = animationSprites[animationNumber];
            animationImage.SetNativeSize();
            animationNumber++;
            StartCoroutine(playAnimations(animationNumber, totalAnimations, delayTime, animationImage, animationSprites));
        }
        else
        {
            animationNumber = 0;
            StopCoroutine(playAnimations(animationNumber, totalAnimations, delayTime, animationImage, animationSprites));
        }
    }


    /// <summary>
    /// Lowers alpha by 0.05 every 0.05 s. From full alpha that takes about twenty steps, roughly
    /// one second. After that the blackScreen object itself, not img, is deactivated.
    /// </summary>
    IEnumerator FadeOutAction(Image img)
    {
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
