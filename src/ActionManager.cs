/*
 * Each time the component is enabled, this starts an endless iTween animation on its own object,
 * chosen by actionType. Every case starts from the same 0.5-second, linear, ping-pong settings,
 * then adds its own target and may override the time or loop type. SCALE, BLINKEYE, PUNCH and
 * BLINK go through ScaleTo, ROTATE and SHAKE through RotateTo, and the two full-turn cases through
 * RotateBy.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// While enabled, plays on its own object the looping animation of the chosen iTweenActionType.
/// </summary>
public class ActionManager : MonoBehaviour
{
    public iTweenActionType actionType;

    void OnEnable()
    {
        Hashtable ht = new Hashtable();
        ht.Add("time", 0.5f);
        ht.Add("easetype", iTween.EaseType.linear);
        ht.Add("looptype", iTween.LoopType.pingPong);
        // An actionType with no case here starts no animation, and the Hashtable is left unused.
        switch (actionType)
        {
            case iTweenActionType.SCALE:
                ht.Add("scale", new Vector3(1.2f, 1.2f, 1.2f));
                iTween.ScaleTo(gameObject, ht);
                break;
            case iTweenActionType.ROTATE:
                ht.Add("z", 20f);
                iTween.RotateTo(gameObject, ht);
                break;
            case iTweenActionType.BLINKEYE:
                ht.Add("scale", new Vector3(1f, 0.1f, 1f));
                iTween.ScaleTo(gameObject, ht);
                break;
            case iTweenActionType.ROTATE360:
                // RotateBy counts in whole turns, so z = 1 with a plain loop spins a full 360
                // degrees every 0.5 seconds and starts over, where ping-pong would swing back.
                ht["looptype"] = iTween.LoopType.loop;
                ht.Add("z", 1f);
                iTween.RotateBy(gameObject, ht);
                break;
            case iTweenActionType.ROTATE360FLIPY:
                ht["looptype"] = iTween.LoopType.loop;
                ht.Add("y", 1f);
                iTween.RotateBy(gameObject, ht);
                break;
            case iTweenActionType.SHAKE:
                ht["time"] = 0.1f;
                ht.Add("z", 10f);
                iTween.RotateTo(gameObject, ht);
                break;
            case iTweenActionType.PUNCH:
                ht["time"] = 0.2f;
                ht.Add("scale", new Vector3(1.1f, 1.1f, 1.1f));
                iTween.ScaleTo(gameObject, ht);
                break;
            case iTweenActionType.BLINK:
                ht.Add("scale", Vector3.zero);
                iTween.ScaleTo(gameObject, ht);
                break;
        }
    }
}
