/*
 * Moves this object toward target[index] every frame, starting 0.1 s after Start. Single-touch
 * swipes change the index: left and right swipes step down or up with wraparound, while vertical
 * swipes are only logged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SwipeView : MonoBehaviour {

	bool characterMove;
	public Transform[] target;
	public float speed;
	public int index=0;

	private Vector2 firstPressPos;
	private Vector2 secondPressPos;
	private Vector2 currentSwipe;

	void Start () {
		Invoke ("SetViewContents", 0.1f);
	}
	

	void Update () {

		if (characterMove){
			float step =  speed * Time.deltaTime;
			transform.position = Vector3.MoveTowards (transform.position, target [index].position, step);
			// MoveTowards lands exactly on the target once it is within one step, so exact
			// equality works. Child 0's Button is active only at target[0], where the object is
			// also drawn last.
			if (gameObject.transform.position == target [0].position) {
				gameObject.transform.GetChild (0).gameObject.GetComponent<Button> ().enabled = true;
				gameObject.transform.SetAsLastSibling ();
			} else {
				gameObject.transform.GetChild (0).gameObject.GetComponent<Button> ().enabled = false;
			}
			Swipe();
		}
	}

	void SetViewContents()
	{
		characterMove = true;
	}

	public void Swipe(){
		if (Input.touches.Length > 0) {
			Touch t = Input.GetTouch(0);
			if(t.phase == TouchPhase.Began){
				firstPressPos = new Vector2(t.position.x,t.position.y);
			}
			if(t.phase == TouchPhase.Ended){
				secondPressPos = new Vector2(t.position.x,t.position.y);
				// The normalized vector is classed by axis. With 4 targets, a right swipe at index
				// 3 wraps to 0, and a left swipe at 0 wraps to 3.
				currentSwipe = new Vector3(secondPressPos.x - firstPressPos.x,secondPressPos.y - firstPressPos.y);
				currentSwipe.Normalize();

				//swipe up
				if(currentSwipe.y > 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f){
					Debug.Log("up swipe");
				}
				//swipe down
				if(currentSwipe.y < 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f){
					Debug.Log("down swipe");
				}
				//swipe left
				if(currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f){
					Debug.Log("left swipe");
					if (index > 0) {
						index--;
					}
					else
					{
						index = target.Length-1;
					}
				}
				//swipe right
				if(currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f){
					Debug.Log("right swipe");
					if (index < target.Length-1) {
						index++;
					}
					else
					{
						index = 0;
					}
				}
			}
		}
	}

}
