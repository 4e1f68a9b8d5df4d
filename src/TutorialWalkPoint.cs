/*
 * One-shot trigger: the first Player entry calls FinalPointReached or JoyStickTutorialEnd on the
 * handler, depending on isLevelComplete.
 */
using UnityEngine;

public class TutorialWalkPoint : MonoBehaviour {

	private bool once;
	public TutorialHandler tutorialHandler;
	public bool isLevelComplete;
	void OnTriggerEnter (Collider other) {
		if(other.tag.Equals("Player") && !once){
			once = true;
			if(isLevelComplete){
				tutorialHandler.FinalPointReached();
			}else{
				tutorialHandler.JoyStickTutorialEnd();
			}
		}
	}
}
