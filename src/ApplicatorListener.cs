/*
 * Turns a UI element into a draggable tool whose reactions depend on the active scene name
 * (GameManager.instance.currentScene) and on the element's own tag. A drag runs in three steps:
 * OnBeginDrag prepares the piece, OnDrag makes it follow the pointer, and OnEndDrag usually snaps
 * it back to the pose recorded in Start. The 2D collision callbacks decide what a contact means
 * and report it through five Inspector-assigned events. The same event can mean different things
 * in different scenes. isStayingInCollider is the state shared between OnCollisionStay2D, which
 * sets it, OnDrag, which reads it to fire onStayingCollider repeatedly, and OnCollisionExit2D and
 * OnEndDrag, which clear it.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The EventSystem calls the three drag interfaces on this component. Because the physics callbacks
/// also depend on contacts, the GameObject needs a BoxCollider2D and a Rigidbody2D on at least one
/// side of each contact; several branches below enable or disable the BoxCollider2D by hand.
/// </summary>
public class ApplicatorListener : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// These UnityEvents are wired in the Inspector and carry no arguments. Each call uses ?. so an
    /// unassigned event does nothing. Their names describe one scene only: Surgery's Tongs, for
    /// example, uses onBeginDrag when cotton is picked up.
    /// </summary>
    public Button.ButtonClickedEvent onBeginDrag;
    public Button.ButtonClickedEvent onEndDrag;
    public Button.ButtonClickedEvent onEnterCollider;
    public Button.ButtonClickedEvent onExitCollider;
    public Button.ButtonClickedEvent onStayingCollider;

    RectTransform rectTransform;
    Image image;
    /// <summary>
    /// Set only by OnCollisionStay2D for specific tag pairs. While it is true, OnDrag fires
    /// onStayingCollider on every drag frame. It is cleared on collision exit and on end of drag,
    /// except in WireScene and, on end of drag, FindPathScene.
    /// </summary>
    bool isStayingInCollider = false;
    /// <summary>
    /// The local position and world Euler angles from Start are the home pose that OnEndDrag
    /// restores. Layout changes made after Start are not picked up.
    /// </summary>
    Vector3 startPosition;
    Vector3 startRotation;

    private void Start()
    {
        // Start runs before any drag can reach this object, so rectTransform is already cached
        // when the drag and collision handlers use it.
        rectTransform = this.gameObject.GetComponent<RectTransform>();
        startPosition = rectTransform.localPosition;
        // The rotation is read and later written back through transform.eulerAngles, which is
        // world space, while the position uses localPosition. The two must stay in the same spaces
        // when restored.
        startRotation = rectTransform.transform.eulerAngles;

        image = this.gameObject.GetComponent<Image>();
    }

    /// <summary>
    /// Prepares the piece for dragging according to scene and tag. It moves pieces in the draw
    /// order, straightens or tilts them, enables colliders and fires events. A scene with no
    /// matching case leaves the piece unchanged.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        switch (GameManager.instance.currentScene)
        {
            case "MommyCare":
                // In a UI hierarchy the last sibling is drawn on top, so these food and drink
                // pieces are raised above their siblings while carried.
                if (this.gameObject.tag == "Apple" || this.gameObject.tag == "Banana" || this.gameObject.tag == "Cherry" || this.gameObject.tag == "Strawberry" || this.gameObject.tag == "StrawberryJuice" || this.gameObject.tag == "OrangeJuice")
                {
                    this.transform.SetAsLastSibling();
                }
                if (this.gameObject.tag == "Banana")
                {
                    // Banana and Strawberry are straightened to zero rotation while held.
                    // OnEndDrag later sets a tilted angle before the shared reset at the end of
                    // that method runs.
                    this.gameObject.GetComponent<RectTransform>().eulerAngles = new Vector3(0, 0, 0);
                }
                if (this.gameObject.tag == "Strawberry")
                {
                    this.gameObject.GetComponent<RectTransform>().eulerAngles = new Vector3(0, 0, 0);
                }
                break;
            case "BabyCare":
                if (this.gameObject.tag == "Scissor")
                {
                    // Stops any running iTween animation on the scissor so it does not fight the
                    // drag for its transform. It is then fixed at 0.8 scale while carried.
                    iTween.Stop(this.gameObject);
                    this.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                }
                break;
            case "MommyCheckUp":
                // Every listed MommyCheckUp tool fires onEnterCollider when picked up, and
                // OnEndDrag fires onExitCollider for the same tags, so the pair marks the start
                // and end of handling.
                if (this.gameObject.tag == "Mask")
                {
                    onEnterCollider?.Invoke();
                }
                else if (this.gameObject.tag == "Tissue")
                {
                    onEnterCollider?.Invoke();
                }
                else if (this.gameObject.tag == "StethoScope")
                {
                    onEnterCollider?.Invoke();
                }
                else if (this.gameObject.tag == "Thermometer")
                {
                    onEnterCollider?.Invoke();
                }
                else if (this.gameObject.tag == "Spray")
                {
                    onEnterCollider?.Invoke();
                }
                else if (this.gameObject.tag == "Cream")
                {
                    onEnterCollider?.Invoke();
                }
                else if (this.gameObject.tag == "UltraSound")
                {
                    onEnterCollider?.Invoke();
                }
                else if (this.gameObject.tag == "ECG")
                {
                    onEnterCollider?.Invoke();
                }
                else if (this.gameObject.tag == "Cotton")
                {
                    onEnterCollider?.Invoke();
                }
                else if (this.gameObject.tag == "CreamSpread")
                {
                    // The CreamSpread collider is only active while dragging. OnEndDrag turns it
                    // off again, so it can only touch CreamDrop while the player is moving it.
                    this.gameObject.GetComponent<BoxCollider2D>().enabled = true;
                }
                break;
            case "Surgery":
                if (this.gameObject.tag == "Marker")
                {
                    onExitCollider?.Invoke();
                }
                else if (this.gameObject.tag == "Tongs")
                {
                    // Tongs, Scalpel and Vacuum take a fixed working angle in world degrees on
                    // pickup. OnEndDrag then puts back startRotation through the shared reset.
                    this.transform.eulerAngles = new Vector3(0, 0, 65f);
                    onExitCollider?.Invoke();
                }
                else if (this.gameObject.tag == "Scalpel")
                {
                    this.transform.eulerAngles = new Vector3(0, 0, 70f);
                }
                else if (this.gameObject.tag == "Vacuum")
                {
                    this.transform.eulerAngles = new Vector3(0, 0, -30f);
                }
                break;
            case "BabyDressUp":
                if (this.gameObject.tag == "Injection")
                {
                    onEnterCollider?.Invoke();
                }
                else if (this.gameObject.tag == "Cloth")
                {
                    onEnterCollider?.Invoke();
                }
                break;
            case "WireScene":
                // The first child is switched on for the duration of the drag, together with a
                // looping electricity sound. OnEndDrag and a matching OnCollisionExit2D both turn
                // off the child and the sound.
                this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                SoundManager.instance.PlayElectricitySoundLoop(true);
                onEnterCollider?.Invoke();
                break;
            case "FindPathScene":
                // The parent is raised rather than this object, so the whole group it belongs to
                // draws above neighbouring groups.
                this.gameObject.transform.parent.SetAsLastSibling();
                this.gameObject.GetComponent<BoxCollider2D>().enabled = true;
                // Only alpha changes, to 1, keeping the image's RGB. OnEndDrag sets alpha back to
                // 0, so the touch point is visible only while dragged.
                this.gameObject.GetComponent<Image>().color = new Color(this.gameObject.GetComponent<Image>().color.r, this.gameObject.GetComponent<Image>().color.g, this.gameObject.GetComponent<Image>().color.b, 1);
                onBeginDrag?.Invoke();
                break;
        }
    }

    /// <summary>
    /// Runs the scene-specific release step first, then the shared return-to-home step. In
    /// FindPathScene and WireScene the shared step is skipped: FindPathScene does not return the
    /// piece, and WireScene resets position and rotation itself.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        switch(GameManager.instance.currentScene)
        {
            case "MommyCare":
                if (this.gameObject.tag == "StrawberryJuice")
                {
                    // The first sibling is drawn behind the others, so the juice drops back under
                    // the pieces it was raised above in OnBeginDrag.
                    this.transform.SetAsFirstSibling();
                }
                if (this.gameObject.tag == "Banana")
                {
                    this.gameObject.GetComponent<RectTransform>().eulerAngles = new Vector3(0, 0, -39.92f);
                }
                if (this.gameObject.tag == "Strawberry")
                {
                    this.gameObject.GetComponent<RectTransform>().eulerAngles = new Vector3(0, 0, -107f);
                }
                break;
            case "MommyCheckUp":
                if (this.gameObject.tag == "Mask")
                {
                    onExitCollider?.Invoke();
                }
                else if (this.gameObject.tag == "Tissue")
                {
                    onExitCollider?.Invoke();
                }
                else if (this.gameObject.tag == "StethoScope")
                {
                    onExitCollider?.Invoke();
                }
                else if (this.gameObject.tag == "Thermometer")
                {
                    onExitCollider?.Invoke();
                }
                else if (this.gameObject.tag == "Spray")
                {
                    onExitCollider?.Invoke();
                }
                else if (this.gameObject.tag == "Cream")
                {
                    onExitCollider?.Invoke();
                }
                else if (this.gameObject.tag == "UltraSound")
                {
                    onExitCollider?.Invoke();
                }
                else if (this.gameObject.tag == "ECG")
                {
                    onExitCollider?.Invoke();
                }
                else if (this.gameObject.tag == "Cotton")
                {
                    onExitCollider?.Invoke();
                }
                else if (this.gameObject.tag == "CreamSpread")
                {
                    // This matches the enable in OnBeginDrag, keeping the CreamSpread collider off
                    // whenever the piece is not held.
                    this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                } 
                break;
            case "Surgery":
                if (this.gameObject.tag == "Marker")
                {
                    // For the Surgery Marker, release fires onStayingCollider. Unlike the other
                    // tools, the Marker is excluded from the snap-back below and stays where it
                    // was dropped.
                    onStayingCollider?.Invoke();
                }
                else if (this.gameObject.tag == "Tongs")
                {
                    onEndDrag?.Invoke();
                }
                break;
            case "BabyDressUp":
                if (this.gameObject.tag == "Cloth")
                {
                    onExitCollider?.Invoke();
                }
                break;
            case "WireScene":
                // Switches the child and sound off that OnBeginDrag switched on. The wire then
                // always returns to its home pose, whether or not it reached a match.
                this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                SoundManager.instance.PlayElectricitySoundLoop(false);
                // isStayingInCollider is not cleared on this path. No WireScene branch sets it, so
                // it is never true there.
                rectTransform.localPosition = startPosition;
                rectTransform.transform.eulerAngles = startRotation;
                break;
            case "FindPathScene":
                this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                // Hides the touch point again by zeroing alpha while keeping its colour. It stays
                // where it was released, because FindPathScene skips the reset below.
                this.gameObject.GetComponent<Image>().color = new Color(this.gameObject.GetComponent<Image>().color.r, this.gameObject.GetComponent<Image>().color.g, this.gameObject.GetComponent<Image>().color.b, 0);
                onEndDrag?.Invoke();
                break;
        }

        // Shared reset for every other scene, including names with no case above.
        if (GameManager.instance.currentScene != "FindPathScene" && GameManager.instance.currentScene != "WireScene")
        {
            isStayingInCollider = false;
            // Any tag except Marker returns to its home pose. A tool that stopped at a target is
            // not handled here: the collision branches that disable this component stop the
            // EventSystem from sending it OnEndDrag, so it keeps its dropped position.
            if (this.gameObject.tag != "Marker")
            {
                rectTransform.localPosition = startPosition;
                rectTransform.transform.eulerAngles = startRotation;
            }
        }
    }

    /// <summary>
    /// Called by the EventSystem once per pointer move while dragging. Position comes from the main
    /// camera and Input.mousePosition, not from eventData.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        // ScreenToWorldPoint converts the mouse position to a world point. Setting
        // rectTransform.position puts the piece there in world space, regardless of its parent.
        rectTransform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // z is forced to 0 so the piece stays on the z = 0 plane where the 2D collisions happen,
        // whatever depth the conversion gave.
        rectTransform.position = new Vector3(rectTransform.position.x, rectTransform.position.y, 0);

        // onStayingCollider fires once per drag frame while the flag is set, not once per contact.
        // Listeners that measure progress, such as wiping or spreading, therefore count drag
        // movements over the target.
        if (isStayingInCollider)
        {
            switch (GameManager.instance.currentScene)
            {
                case "BabyDressUp":
                    if (this.gameObject.tag == "Cloth")
                    {
                        onStayingCollider?.Invoke();
                    }
                    break;
                case "MommyCheckUp":
                    if (this.gameObject.tag == "Tissue")
                    {
                        onStayingCollider?.Invoke();
                    }
                    else if (this.gameObject.tag == "Spray")
                    {
                        onStayingCollider?.Invoke();
                    }
                    else if (this.gameObject.tag == "Cotton")
                    {
                        onStayingCollider?.Invoke();
                    }
                    else if (this.gameObject.tag == "UltraSound")
                    {
                        onStayingCollider?.Invoke();
                    }
                    else if (this.gameObject.tag == "CreamSpread")
                    {
                        onStayingCollider?.Invoke();
                    }
                    break;
                case "Surgery":
                    if (this.gameObject.tag == "Tongs")
                    {
                        onStayingCollider?.Invoke();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Sorts each new contact by scene, then by this object's tag and the other object's tag, and
    /// fires the event that stands for that step. Branch order matters: within a scene the first
    /// matching else-if wins, so a contact that matches an earlier test on the other object's tag
    /// never reaches a later test on this object's tag.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        switch(GameManager.instance.currentScene)
        {
            case "MommyCare":
                // Food and drink count only when they touch the Mouth, and the Mommy piece only
                // when it touches the Weight. The tag checks run on both sides, so other pairs are
                // ignored.
                if (collision.gameObject.tag == "Mouth")
                {
                    if (this.gameObject.tag == "Apple")
                    {
                        // Turning off its own collider stops further contacts. Turning off this
                        // component ends dragging, so the piece stays at the mouth and
                        // onEnterCollider reports the step once.
                        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        this.gameObject.GetComponent<ApplicatorListener>().enabled = false;
                        onEnterCollider?.Invoke();
                    }
                    else if (this.gameObject.tag == "Banana")
                    {
                        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        this.gameObject.GetComponent<ApplicatorListener>().enabled = false;
                        onEnterCollider?.Invoke();
                    }
                    else if (this.gameObject.tag == "Cherry")
                    {
                        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        this.gameObject.GetComponent<ApplicatorListener>().enabled = false;
                        onEnterCollider?.Invoke();
                    }
                    else if (this.gameObject.tag == "Strawberry")
                    {
                        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        this.gameObject.GetComponent<ApplicatorListener>().enabled = false;
                        onEnterCollider?.Invoke();
                    }
                    else if(this.gameObject.tag == "OrangeJuice")
                    {
                        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        this.gameObject.GetComponent<ApplicatorListener>().enabled = false;
                        onEnterCollider?.Invoke();
                    }
                    else if (this.gameObject.tag == "StrawberryJuice")
                    {
                        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        this.gameObject.GetComponent<ApplicatorListener>().enabled = false;
                        onEnterCollider?.Invoke();
                    }
                }
                else if (collision.gameObject.tag == "Weight")
                {
                    if (this.gameObject.tag == "Mommy")
                    {
                        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        this.gameObject.GetComponent<ApplicatorListener>().enabled = false;
                        onEnterCollider?.Invoke();
                    }
                }
                break;
            case "MommyCheckUp":
                if (collision.gameObject.tag == "Mouth")
                {
                    if (this.gameObject.tag == "Mask")
                    {
                        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        this.gameObject.GetComponent<ApplicatorListener>().enabled = false;
                        onStayingCollider?.Invoke();
                    }
                    else if (this.gameObject.tag == "Thermometer")
                    {
                        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        // Here the target's collider is also disabled, so the Mouth, or later the
                        // stethoscope point, ECG point or arm, cannot be triggered again by
                        // another tool after this one is used.
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        this.gameObject.GetComponent<ApplicatorListener>().enabled = false;
                        onStayingCollider?.Invoke();
                    }
                }
                else if (collision.gameObject.tag == "StethoScopeColliderPoint")
                {
                    if(this.gameObject.tag == "StethoScope")
                    {
                        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        this.gameObject.GetComponent<ApplicatorListener>().enabled = false;
                        onStayingCollider?.Invoke();
                    }
                }
                else if (this.gameObject.tag == "Injection")
                {
                    if(collision.gameObject.tag == "InjectionMedicine")
                    {
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        this.gameObject.GetComponent<ApplicatorListener>().enabled = false;
                        onEnterCollider?.Invoke();
                    }
                    else if(collision.gameObject.tag == "ArmCollider")
                    {
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        this.gameObject.GetComponent<ApplicatorListener>().enabled = false;
                        onStayingCollider?.Invoke();
                    }
                }
                else if(collision.gameObject.tag == "ECGCollider")
                {
                    if(this.gameObject.tag == "ECG")
                    {
                        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        this.gameObject.GetComponent<ApplicatorListener>().enabled = false;
                        onStayingCollider?.Invoke();
                    }
                }
                else if(collision.gameObject.tag == "CreamDrop")
                {
                    if(this.gameObject.tag == "Cream")
                    {
                        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        this.gameObject.GetComponent<ApplicatorListener>().enabled = false;
                        onStayingCollider?.Invoke();
                    }
                }
                break;
            case "Surgery":
                // A MarkerPoint contact ends the Marker's use. Together with its exclusion from
                // the OnEndDrag reset, this leaves the Marker lying where the point was.
                if(collision.gameObject.tag == "MarkerPoint")
                {
                    if (this.gameObject.tag == "Marker")
                    {
                        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        this.gameObject.GetComponent<ApplicatorListener>().enabled = false;
                        onEnterCollider?.Invoke();
                    }
                }
                else if(this.gameObject.tag == "Tongs")
                {
                    if(collision.gameObject.tag == "Cotton")
                    {
                        // Touching Cotton hides that cotton and shows the tongs' first child in
                        // its place. The Liquid branch then disables the liquid's collider so it
                        // reacts once.
                        collision.gameObject.SetActive(false);
                        this.transform.GetChild(0).gameObject.SetActive(true);
                        onBeginDrag?.Invoke();
                    }
                    else if(collision.gameObject.tag == "Liquid")
                    {
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        onEnterCollider?.Invoke();
                    }
                }
                else if(this.gameObject.tag == "Scalpel")
                {
                    // Scalpel points must be cut in order. Only StitchPoint1's collider is
                    // expected to start enabled; each hit disables itself and enables the next
                    // child of the same parent. Example: hitting StitchPoint1 sets colliderNumber
                    // = 0 and enables child 1, and hitting StitchPoint2 sets it to 1 and enables
                    // child 2.
                    if(collision.gameObject.tag == "StitchPoint1")
                    {
                        GameManager.instance.colliderNumber = 0;
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        collision.transform.parent.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
                        onEnterCollider?.Invoke();
                    }
                    else if (collision.gameObject.tag == "StitchPoint2")
                    {
                        GameManager.instance.colliderNumber = 1;
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        collision.transform.parent.GetChild(2).GetComponent<BoxCollider2D>().enabled = true;
                        onEnterCollider?.Invoke();
                    }
                    else if (collision.gameObject.tag == "StitchPoint3")
                    {
                        // StitchPoint3 is the last one, so nothing further is enabled.
                        // colliderNumber tells onEnterCollider listeners which point was just
                        // reached.
                        GameManager.instance.colliderNumber = 2;
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        onEnterCollider?.Invoke();
                    }
                }
                else if(this.gameObject.tag == "Vacuum")
                {
                    // Here colliderNumber is a running count rather than an index. Each blood drop
                    // adds 1 and has its collider disabled first, so one drop cannot count twice
                    // while it shrinks.
                    if(collision.gameObject.tag == "BloodDrop")
                    {
                        GameManager.instance.colliderNumber += 1;
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        // iTween scales the drop to zero over 0.2 seconds instead of deactivating
                        // it at once.
                        iTween.ScaleTo(collision.gameObject, Vector3.zero, 0.2f);
                        onEnterCollider?.Invoke();
                    }
                }
                else if(this.gameObject.tag == "WoundOpenToolUp")
                {
                    if(collision.gameObject.tag == "WoundOpenToolUpColliderPoint")
                    {
                        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        this.gameObject.GetComponent<ApplicatorListener>().enabled = false;
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        onEnterCollider?.Invoke();
                    }
                }
                else if(this.gameObject.tag == "WoundOpenToolDown")
                {
                    if(collision.gameObject.tag == "WoundOpenToolDownColliderPoint")
                    {
                        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        this.gameObject.GetComponent<ApplicatorListener>().enabled = false;
                        onEnterCollider?.Invoke();
                    }
                }
                else if(this.gameObject.tag == "OarLeft")
                {
                    if(collision.gameObject.tag == "OarLeftColliderPoint")
                    {
                        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        this.gameObject.GetComponent<ApplicatorListener>().enabled = false;
                        onEnterCollider?.Invoke();
                    }
                }
                else if(this.gameObject.tag == "OarRight")
                {
                    if(collision.gameObject.tag == "OarRightColliderPoint")
                    {
                        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        this.gameObject.GetComponent<ApplicatorListener>().enabled = false;
                        onEnterCollider?.Invoke();
                    }
                }
                break;
            // BabyCare Stitcher points set colliderNumber from 0 to 3 but do not chain the next
            // collider as the Surgery scalpel does, so they can be hit in any order that their
            // initial collider states allow.
            case "BabyCare":
                if(collision.gameObject.tag == "ScissorPoint")
                {
                    if(this.gameObject.tag == "Scissor")
                    {
                        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        this.gameObject.GetComponent<ApplicatorListener>().enabled = false;
                        onEnterCollider?.Invoke();
                    }
                }
                else if(this.gameObject.tag == "Stitcher")
                {
                    if(collision.gameObject.tag == "StitchPoint1")
                    {
                        GameManager.instance.colliderNumber = 0;
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        onEnterCollider?.Invoke();
                    }
                    else if(collision.gameObject.tag == "StitchPoint2")
                    {
                        GameManager.instance.colliderNumber = 1;
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        onEnterCollider?.Invoke();
                    }
                    else if(collision.gameObject.tag == "StitchPoint3")
                    {
                        GameManager.instance.colliderNumber = 2;
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        onEnterCollider?.Invoke();
                    }
                    else if(collision.gameObject.tag == "StitchPoint4")
                    {
                        GameManager.instance.colliderNumber = 3;
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        onEnterCollider?.Invoke();
                    }
                }
                // This is a separate if, not an else-if, so the Bandage test is made for every
                // BabyCare contact, even one already handled by the Scissor or Stitcher branches
                // above.
                if(collision.gameObject.tag == "BandagePoint" )
                {
                    if(this.gameObject.tag == "Bandage")
                    {
                        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        this.gameObject.GetComponent<ApplicatorListener>().enabled = false;
                        onEnterCollider?.Invoke();
                    }
                }
                break;
            case "BabyDressUp":
                if (collision.gameObject.tag == "Mouth")
                {
                    if (this.gameObject.tag == "Mask")
                    {
                        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        this.gameObject.GetComponent<ApplicatorListener>().enabled = false;
                        onEnterCollider?.Invoke();
                    }
                }
                else if (this.gameObject.tag == "Injection")
                {
                    // In BabyDressUp the two events are swapped compared with MommyCheckUp:
                    // drawing medicine fires onStayingCollider, and touching the Baby fires
                    // onExitCollider.
                    if(collision.gameObject.tag == "InjectionMedicine")
                    {
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        this.gameObject.GetComponent<ApplicatorListener>().enabled = false;
                        onStayingCollider?.Invoke();
                    }
                    else if(collision.gameObject.tag == "Baby")
                    {
                        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        this.gameObject.GetComponent<ApplicatorListener>().enabled = false;
                        onExitCollider?.Invoke();
                    }
                }
                break;
            case "FindPathScene":
                // The robot touch point draws a path over grid blocks. A block's GameObject name
                // must be a number, because it is parsed with int.Parse, and a non-numeric name
                // throws a FormatException. Names start at 1: a block named "5" gives index 4.
                if(this.gameObject.tag == "BlueRobotTouchPoint")
                {
                    // A free EmptyBlock with no "blue" child is added to the path, and the touch
                    // position is moved to it after saving the previous one as the last position.
                    if(collision.gameObject.transform.Find("blue") == null && collision.gameObject.tag == "EmptyBlock")
                    {
                        GameManager.instance.bluePlayer.SetLastTouchPosition(GameManager.instance.bluePlayer.GetTouchPointPosition());
                        GameManager.instance.bluePlayer.SetTouchPointPosition(int.Parse(collision.transform.name) - 1);
                        GameManager.instance.bluePlayer.SetRobotPath(int.Parse(collision.transform.name) - 1);
                        onEnterCollider?.Invoke();
                    }
                    else if(collision.gameObject.transform.Find("blue") != null)
                    {
                        GameManager.instance.bluePlayer.SetLastTouchPosition(GameManager.instance.bluePlayer.GetTouchPointPosition());
                        GameManager.instance.bluePlayer.SetTouchPointPosition(int.Parse(collision.transform.name) - 1);
                        onExitCollider?.Invoke();
                    }
                    else if(collision.gameObject.tag == "BlueRobot")
                    {
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        onStayingCollider?.Invoke();
                    }
                }
                else if (this.gameObject.tag == "RedRobotTouchPoint")
                {
                    if (collision.gameObject.transform.Find("red") == null && collision.gameObject.tag == "EmptyBlock")
                    {
                        GameManager.instance.redPlayer.SetLastTouchPosition(GameManager.instance.redPlayer.GetTouchPointPosition());
                        GameManager.instance.redPlayer.SetTouchPointPosition(int.Parse(collision.transform.name) - 1);
                        GameManager.instance.redPlayer.SetRobotPath(int.Parse(collision.transform.name) - 1);
                        onEnterCollider?.Invoke();
                    }
                    else if (collision.gameObject.transform.Find("red") != null)
                    {
                        GameManager.instance.redPlayer.SetLastTouchPosition(GameManager.instance.redPlayer.GetTouchPointPosition());
                        GameManager.instance.redPlayer.SetTouchPointPosition(int.Parse(collision.transform.name) - 1);
                        onExitCollider?.Invoke();
                    }
                    else if (collision.gameObject.tag == "RedRobot")
                    {
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        onStayingCollider?.Invoke();
                    }
                }
                else if(this.gameObject.tag == "BlueRobot")
                {
                    if(collision.gameObject.tag == "BlueBattery")
                    {
                        collision.gameObject.SetActive(false);
                        onEnterCollider?.Invoke();
                    }
                    else if(collision.gameObject.tag == "BlueDestination")
                    {
                        // Reaching its own colour of destination deactivates the robot. This also
                        // stops any further collision or drag callbacks on it.
                        this.gameObject.SetActive(false);
                    }
                    else if(collision.gameObject.tag == "Hurdle")
                    {
                        iTween.Stop(this.gameObject);
                        onStayingCollider?.Invoke();
                    }
                    else if(collision.gameObject.tag == "RedRobot")
                    {
                        iTween.Stop(this.gameObject);
                        iTween.Stop(collision.gameObject);
                        onExitCollider?.Invoke();
                    }
                }
                else if(this.gameObject.tag == "RedRobot")
                {
                    if (collision.gameObject.tag == "RedBattery")
                    {
                        collision.gameObject.SetActive(false);
                        onEnterCollider?.Invoke();
                    }
                    else if (collision.gameObject.tag == "RedDestination")
                    {
                        this.gameObject.SetActive(false);
                    }
                    else if (collision.gameObject.tag == "Hurdle")
                    {
                        iTween.Stop(this.gameObject);
                        onStayingCollider?.Invoke();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Sets isStayingInCollider while a tool rests on its matching surface, such as cloth on Dirt,
    /// tissue on Sweat, tongs on WetBelly, or several tools on CreamDrop. OnDrag then turns the
    /// flag into repeated onStayingCollider calls. Contacts with other tags or scenes leave the
    /// flag unchanged.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        switch (GameManager.instance.currentScene)
        {
            case "BabyDressUp":
                if (collision.gameObject.tag == "Dirt")
                {
                    if (this.gameObject.tag == "Cloth")
                    {
                        isStayingInCollider = true;
                    }
                }
                break;
            case "MommyCheckUp":
                if(collision.gameObject.tag == "Sweat")
                {
                    if(this.gameObject.tag == "Tissue")
                    {
                        isStayingInCollider = true;
                    }
                }
                else if(collision.gameObject.tag == "CreamDrop")
                {
                    if(this.gameObject.tag == "Cotton")
                    {
                        isStayingInCollider = true;
                    }
                    else if(this.gameObject.tag == "Spray")
                    {
                        isStayingInCollider = true;
                    }
                    else if(this.gameObject.tag == "UltraSound")
                    {
                        isStayingInCollider = true;
                    }
                    else if (this.gameObject.tag == "CreamSpread")
                    {
                        isStayingInCollider = true;
                    }
                }
                break;
            case "Surgery":
                if(collision.gameObject.tag == "WetBelly")
                {
                    if(this.gameObject.tag == "Tongs")
                    {
                        isStayingInCollider = true;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// In WireScene, a matching exit ends the connection effect and records which wire it was. In
    /// every other scene the exit only clears the stay flag.
    /// </summary>
    private void OnCollisionExit2D(Collision2D collision)
    {
        switch (GameManager.instance.currentScene)
        {
            case "WireScene":
                // A wire matches only an object whose tag is the same as its own. Tags here act as
                // pair identifiers rather than tool types.
                if(collision.gameObject.tag == this.gameObject.tag)
                {
                    this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                    SoundManager.instance.PlayElectricitySoundLoop(false);
                    // Convert.ToInt32 on the tag means WireScene wire tags must be numeric
                    // strings. For example, tag "3" stores 3 in wireTag before onExitCollider lets
                    // listeners read it; a non-numeric tag throws a FormatException.
                    GameManager.instance.wireTag = Convert.ToInt32(collision.gameObject.tag);
                    onExitCollider?.Invoke();
                }
                break;
        }

        // Any exit from any object clears the flag, not only from the surface that set it. A tool
        // touching two surfaces stops firing when it leaves either, until OnCollisionStay2D sets
        // the flag again on the next physics step.
        if (GameManager.instance.currentScene != "WireScene")
        {
            isStayingInCollider = false;
        }
    }
}
