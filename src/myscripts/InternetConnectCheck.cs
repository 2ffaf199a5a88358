/*
 * Once StartInternetConnectCheck is called, repeatedly requests a web address and counts
 * consecutive failures. Two or more failures put MenuGui into state 2 and leave fullscreen. A
 * later success restores the saved screen mode and clears that state.
 */
using UnityEngine;
using System.Collections;

public class InternetConnectCheck : MonoBehaviour {

	int connectCount;

	void Start () {
		connectCount = 0;
	}

	public void StartInternetConnectCheck () {
		StartCoroutine(CheckIt(0));
	}

	IEnumerator CheckIt(float waitTime) {

		yield return new WaitForSeconds(waitTime);

		WWW wwwCheckForm = new WWW("http://www.google.com");

		StartCoroutine(FormReturned(wwwCheckForm));

	}

	IEnumerator FormReturned (WWW wwwCheckForm)
	{

		// Wait for download to complete
		yield return wwwCheckForm;

		connectCount++;
		// Any successful request resets the count, so only back-to-back failures reach 2.
		if ((wwwCheckForm.error == null) && (wwwCheckForm.uploadProgress == 1) && (wwwCheckForm.isDone)) {
			connectCount = 0;
		}

		if (connectCount < 2)
		{
			if (MenuGui.menuGui == 2 && LoadAnswers.fullScreenTheyStartedFull == true && Screen.fullScreen == false) LoadAnswers.SetTheScreen(1);

			if (MenuGui.menuGui == 2) {
				MenuGui.menuGui = -1;
				Globe.UpdateTextReport ("Internet restored");
			}
		}
		else {
			// The player's screen mode is saved only on entering the failure state, so later
			// failures don't overwrite it.
			if (MenuGui.menuGui != 2) LoadAnswers.fullScreenTheyStartedFull = Screen.fullScreen;
			if (Screen.fullScreen == true) LoadAnswers.SetTheScreen(2);

			MenuGui.menuGui = 2;
			Globe.UpdateTextReport ("Internet failed: " + connectCount);
		}

		// Retries every 5 seconds normally, every 2 while failing, and every second for one
		// particular player name.
		float time = 5;
		if (connectCount > 1) time = 2;
		if (Globe.playerName == "zzz") time = 1;
		StartCoroutine(CheckIt(time));

	}
}
