/*
 * Shows tutorial hints and score pop-ups on a TextMesh, animated with LeanTween. PLAY starts the
 * hint sequence unless preferences mark it done. Each hint slides to local y -150 over 2 seconds,
 * then after a 6-second wait popNext shows the next hint. After the last hint, popNext marks the
 * tutorial done in preferences. STOP cancels pending tweens and blocks further hints, and RESET
 * clears the text and the index.
 */
using UnityEngine;
using System.Collections;

public class TutorialManager : MonoBehaviour {
	
	/// <summary>
	/// This field is not static, so callers need a reference to this component to use it.
	/// </summary>
	public TutorialManager instance;
	
	//queue of text
	string[] tutorialText = {"Tilt to turn", "Tap right to \nincrease speed ", "Tap left to\n shoot", "Tap camera icon\n to switch view"};
	TextMesh textMesh;
	Vector3 resetPosition = new Vector3(240, 200, 12) ;
	
	bool isTutorialRunning;
	
	/// <summary>
	/// Starts at -1, as RESET sets it, so the first increment in popNext shows hint 0.
	/// </summary>
	int tutorialIndex = -1;
	bool _STOP;
	void Awake() {
		instance = this;
		textMesh = GetComponent <TextMesh>();
	}
	// Use this for initialization
	void Start () {
		textMesh.text = string.Empty;
	}
	
	
	void StartTutorial(){
		isTutorialRunning = true;
		popNext();
	}
	
	
	public void plus50(){
		textPopper ("+50");
	}
	public void plus100(){
		textPopper ("+100");
	}
	void popNext(){
		transform.position = resetPosition;
		if(isTutorialRunning && !_STOP){
			// With four hints the index runs from 0 to 3. The call after hint 3 finds 3 >= 3 and
			// records completion instead of showing more.
			if(tutorialIndex >= (tutorialText.Length-1)){		//Tutorial Ends
				GameConst.pref.IsTutorialDone = true;
			}else{												// Keep popping tutorial
				tutorialIndex++;
				textPopper(tutorialText[tutorialIndex]);
			}
		}
	}
	void delayPopNext(){
		
		Hashtable ht = new Hashtable();
		ht.Add("ease", LeanTweenType.easeOutQuad);
		LeanTween.delayedCall(gameObject, 6f, "popNext", ht);
		
		
	}
	/// <summary>
	/// The +50 and +100 pop-ups also use this method, so they chain into popNext too. popNext does
	/// nothing unless the tutorial is running and not stopped.
	/// </summary>
	void textPopper(string text){
		textMesh.text = text;
		
		Hashtable ht = new Hashtable();
		ht.Add("ease", LeanTweenType.easeOutQuad);
		ht.Add("onComplete", "delayPopNext");
		LeanTween.moveLocalY(gameObject, -150, 2f, ht);
	}
	public void RESET(){
		textMesh.text = string.Empty;
		isTutorialRunning = false;
		transform.position = new Vector3(200, 0,0);
		LeanTween.cancel(gameObject);
		tutorialIndex = -1;
	}
	public void PLAY(){
		if(!GameConst.pref.IsTutorialDone){
			_STOP = false;
			isTutorialRunning = true;
			StartTutorial();
		}
	}
	public void STOP(){
		// Repeat calls do nothing. _STOP stays set until PLAY clears it, and PLAY does that only
		// while the tutorial is unfinished.
		if(!_STOP){
			_STOP = true;
			isTutorialRunning = false;
			LeanTween.cancel(gameObject);
		}
	}
}
