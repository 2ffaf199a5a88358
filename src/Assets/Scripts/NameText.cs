/*
 * Builds the player's name from each frame's Input.inputString and echoes it on this object's
 * tk2dTextMesh. On Return it stores the trimmed name in Globe, sends the name camera back and
 * calls LoadAnswers.CameraCardReady.
 */
using UnityEngine;

public class NameText : MonoBehaviour {

	public bool errorFlag = true;
	private string typedName = string.Empty;
	private bool nameDone;

	//the player's first name: typed once the data has loaded and the menu is closed
	void Update () {
		// nameDone stops all typing after the first Return.
		if (errorFlag || nameDone || MenuGui.menuGui >= 0) {
			return;
		}
		string previousName = typedName;
		foreach (char letter in Input.inputString) {
			if (letter == '\b') {
				if (typedName.Length > 0) {
					typedName = typedName.Substring(0, typedName.Length - 1);
				}
			} else if (letter == '\n' || letter == '\r') {
				NameEntered();
				return;
			} else {
				typedName += letter;
			}
		}
		if (typedName != previousName) {
			tk2dTextMesh textMesh = GetComponent<tk2dTextMesh>();
			textMesh.text = typedName;
			textMesh.Commit();
		}
	}

	void NameEntered () {
		nameDone = true;
		Globe.playerName = typedName.Trim();
		// A name of only spaces trims to empty, so noName is set.
		Globe.noName = (Globe.playerName == string.Empty);
		if (Manage.online == "amazon") {
			GameObject query = (GameObject) Instantiate(Resources.Load("QueryGameObject"));
			query.GetComponent<QueryPlayer>().PublicPostPlayer();
		}
		GameObject.Find("CameraForName").GetComponent<Camera>().depth = -100;
		GameObject.Find("manager_level").GetComponent<LoadAnswers>().CameraCardReady();
	}
}
