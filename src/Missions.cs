using UnityEngine;
using System.Collections;

public class Missions : MonoBehaviour {

	public TextMesh missionText;
	public string missionStatement;
	public float letterDelay = 0.05f;
	public bool isMissionTyping = true;

	void Start () {
		missionText.text = "";
		StartCoroutine(TypeMission());
	}

	// Types the mission statement one letter at a time until GameSetup.btn_Play stops it.
	IEnumerator TypeMission () {
		foreach(char letter in missionStatement) {
			if(!isMissionTyping)
				yield break;
			missionText.text += letter;
			yield return new WaitForSeconds(letterDelay);
		}
	}
}
