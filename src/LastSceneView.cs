/*
 * Runs the closing scene: it shows the selected character's image, fades away a black cover, and
 * on each background tap changes the backdrop and flies in a random praise text with its sound and
 * sparkle. A btnFlag debounce is cleared by onClickBgButton and set again by makingButtonActive
 * 0.5 s later, which matches the 0.5 s lifetime of each text copy. Other buttons return to
 * character selection or open an external page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
public class LastSceneView : MonoBehaviour
{
    /// <summary>
    /// Next bgImages index to show; it cycles through 0-9.
    /// </summary>
    int count;
    public Image bg = null;
    public Sprite[] bgImages = null;
    public Image amazingText = null;
    public GameObject[] amazingTextStartingPoints = null;
    public Sprite[] appreciatingTexts = null;
    public RectTransform amazingTextEndPoint;
    public GameObject textParent = null;
    public Image character;
    /// <summary>
    /// False while a tap is being animated; it is set back through Invoke after 0.5 s.
    /// </summary>
    private bool btnFlag = true;
    public Image blackScreen;
    void Start()
    {
        GameManager.instance.currentScene = GameUtils.BABY_DRESSUP_SCENE;
        Invoke("SetViewContents", 0.1f);
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnDisable()
    {
        SoundManager.instance.StopCurrentSound();
        SoundManager.instance.PlayBackgroundMusic();
        SoundManager.instance.PlayBabyCryLoop(false);
        SoundManager.instance.PlayRubbingLoop(false);
    }

    void SetViewContents()
    {
        StartCoroutine(FadeOutAction(blackScreen));
        characterSelection();
    }
    /// <summary>
    /// For characterSelected 0-3, loads that world-tour character's in-game image from Resources
    /// into character. Any other value shows list entry 0.
    /// </summary>
    void characterSelection()
    {
        switch (GameManager.instance.characterSelected)
        {
            case 0:
                GameManager.instance.selectedCharacter = (GameManager.instance.worldTourCharacterDataList[0]) as BaseItem;
                character.sprite = Resources.Load<Sprite>(GameManager.instance.selectedCharacter.getInGameImageName());
                break;
            case 1:
                GameManager.instance.selectedCharacter = (GameManager.instance.worldTourCharacterDataList[1]) as BaseItem;
                character.sprite = Resources.Load<Sprite>(GameManager.instance.selectedCharacter.getInGameImageName());
                break;
            case 2:
                GameManager.instance.selectedCharacter = (GameManager.instance.worldTourCharacterDataList[2]) as BaseItem;
                character.sprite = Resources.Load<Sprite>(GameManager.instance.selectedCharacter.getInGameImageName());
                break;
            case 3:
                GameManager.instance.selectedCharacter = (GameManager.instance.worldTourCharacterDataList[3]) as BaseItem;
                character.sprite = Resources.Load<Sprite>(GameManager.instance.selectedCharacter.getInGameImageName());
                break;
            default:
                GameManager.instance.selectedHairs = (GameManager.instance.worldTourCharacterDataList[0]) as BaseItem;
                character.sprite = Resources.Load<Sprite>(GameManager.instance.selectedHairs.getInGameImageName());
                break;
        }
    }
    /// <summary>
    /// Moves obj to pos's world x and y, with no delay or completion callback.
    /// </summary>
    void MoveAction(GameObject obj, RectTransform pos, float time, iTween.EaseType actionType, iTween.LoopType loopType)
    {
        Hashtable moveHash = new Hashtable();
        moveHash.Add("x", pos.position.x);
        moveHash.Add("y", pos.position.y);
        moveHash.Add("time", time);
        moveHash.Add("easetype", actionType);
        moveHash.Add("looptype", loopType);
        iTween.MoveTo(obj, moveHash);
    }
    /// <summary>
    /// Scales x and y to scaleval and sets z to 0.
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
    /// <summary>
    /// Clones the amazingText template at one of the first four starting points; integer
    /// Random.Range excludes its upper bound, so the index is 0-3. It then picks one of the first
    /// five praise sprites (0-4). The sprite name is matched exactly, including case, to choose a
    /// sound, and any other name plays none. The copy grows from 0.4 to 0.7 while moving to the end
    /// point over 0.3 s, sparkles appear at 0.3 s and the copy is destroyed at 0.5 s.
    /// </summary>
    void textComesInn()
    {
        int imageIndex = UnityEngine.Random.Range(0, 4);
        GameObject obj1 = Instantiate(amazingText.gameObject, amazingTextStartingPoints[imageIndex].transform.position, Quaternion.identity);
        obj1.gameObject.SetActive(true);
        int index = UnityEngine.Random.Range(0, 5);
        // SetParent keeps the world position given to Instantiate, because worldPositionStays
        // defaults to true.
        obj1.transform.SetParent(textParent.transform);
        obj1.GetComponent<RectTransform>().localScale = new Vector3(0.4f, 0.4f, 0.4f);
        obj1.GetComponent<Image>().sprite = appreciatingTexts[index];
        if (obj1.GetComponent<Image>().sprite.name == "wow")
        {
            SoundManager.instance.PlayWowSound();
        }
        else if (obj1.GetComponent<Image>().sprite.name == "Amazing")
        {
            SoundManager.instance.PlayAmazingSound();
        }
        else if (obj1.GetComponent<Image>().sprite.name == "Awesome")
        {
            SoundManager.instance.PlayAwsomeSound();
        }
        else if (obj1.GetComponent<Image>().sprite.name == "Fabulous")
        {
            SoundManager.instance.PlayFabolousSound();
        }
        else if (obj1.GetComponent<Image>().sprite.name == "great")
        {
            SoundManager.instance.PlayGreatSound();
        }
        
        MoveAction(obj1, amazingTextEndPoint, 0.3f, iTween.EaseType.easeSpring, iTween.LoopType.none);
        ScaleAction(obj1, 0.7f, 0.3f, iTween.EaseType.easeSpring, iTween.LoopType.none);
        
        Invoke("produceParticles", 0.3f);
        Destroy(obj1, 0.5f);
    }
    /// <summary>
    /// Invoked by name 0.3 s after a text copy starts moving, which is when its tween reaches the
    /// end point.
    /// </summary>
    void produceParticles()
    {
        SoundManager.instance.PlaySparkleSound();
        ParticleManager.instance.ShowParticle(amazingTextEndPoint.gameObject.GetComponent<RectTransform>(), "sparkle");
    }
    void makingButtonActive()
    {
        btnFlag = true;
    }
    /// <summary>
    /// Same fade as in the dress-up view: 0.05 alpha every 0.05 s, about 1 s from full, after which
    /// the blackScreen object is deactivated.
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
    public void onClickBgButton()
    {
        // Ignores taps during the 0.5 s animation of the previous tap.
        if (btnFlag)
        {
            SoundManager.instance.PlayButtonClickSound();
            btnFlag = false;
            textComesInn();
            // Shows bgImages[count] and then advances count. Indices 0 through 9 are used, so
            // bgImages needs at least ten sprites. When count reaches 10, the next tap shows index
            // 0 and sets count to 1, which gives a ten-step cycle.
            if (count <= 9)
            {
                bg.sprite = bgImages[count];
                count++;
            }
            else
            {
                //getting back to zero in cyclic way
                count = 0;
                bg.sprite = bgImages[count];
                count++;
            }
            Invoke("makingButtonActive", 0.5f);
        }
    }
    public void onClickHomeButton()
    {
        SoundManager.instance.PlayButtonClickSound();
        NavigationManager.instance.ReplaceScene(GameScene.CHARACTERSELECTION);
    }
    public void onClickMoreGamesButton()
    {
        SoundManager.instance.PlayButtonClickSound();
        // Opens the fixed external URL through the system's handler.
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }
    public void onClickRateUsButton()
    {
        // Only plays the click sound.
        SoundManager.instance.PlayButtonClickSound();
    }


}
