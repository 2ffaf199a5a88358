/*
 * Runs the end-of-game menu, with three rows: tweet or alternate edition (0), play again (1) and
 * quit (2). Update moves the selection with a wrap-around and acts on confirm. OnGUI draws the
 * rows, with the selected one in red. endGameGuiFlag gates both methods, and CloseMenu hides the
 * menu by setting it to -1.
 */
using UnityEngine;

public class EndGameGui : MonoBehaviour {

	public GUIStyle menuData;
	public GUIStyle menuBackData;
	
	public int endGameGuiFlag;
	private float textAlpha;

	private int toggleMenuNum;

	void Start () {
		endGameGuiFlag = 1;
		textAlpha = 0.0f;
		// If neither condition holds, toggleMenuNum keeps its default of 0.
		if (Globe.encounterTweets.Count>0){
			toggleMenuNum = 0;
		} else if (Manage.online=="amazon"){
			toggleMenuNum = 1;
		}
	}

	void CloseMenu(){
		endGameGuiFlag = -1;
		toggleMenuNum = 0;
	}

	void Update(){
		if (endGameGuiFlag>0){
			int upDown = 0;
			// An axis value counts only when it differs from Globe.upAndDown, so holding a
			// direction does not step every frame. Arrow keys and W/S override it.
			if ((int)Input.GetAxisRaw("UpAndDown")!=Globe.upAndDown){
				upDown = (int)Input.GetAxisRaw("UpAndDown");
				Globe.upAndDown = upDown;
			}
			if (Input.GetButtonDown("UpAndDown")){
				upDown = (int)Input.GetAxisRaw("UpAndDown");
			}
			if (Input.GetKeyDown(KeyCode.UpArrow)||Input.GetKeyDown(KeyCode.W)) {
				upDown = -1;
			}
			if (Input.GetKeyDown(KeyCode.DownArrow)||Input.GetKeyDown(KeyCode.S)) {
				upDown = 1;
			}
			if (upDown != 0){
				toggleMenuNum += upDown;
				// Row 0 is skipped when no tweets exist and Manage.online is "amazon". In that
				// case, going up from row 1 gives 0, which wraps to 2, and going down from row 2
				// gives 3, which wraps to 1.
				int endClampNum = 0;
				if (Globe.encounterTweets.Count==0 && Manage.online=="amazon"){
					endClampNum = 1;
				}
				if (toggleMenuNum<endClampNum) {
					toggleMenuNum = 2;
				}
				if (toggleMenuNum>2) {
					toggleMenuNum = endClampNum;
				}
			}
			if (Globe.SpaceKeyValue () || Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.Return)) {
				// These checks are not else-ifs, but CloseMenu resets the row to 0, so rows 1 and
				// 2 cannot also fire.
				if (toggleMenuNum==0){
					if (Globe.encounterTweets.Count>0 && Manage.online=="amazon"){
						CloseMenu();
					} else {
						toggleMenuNum = 0;
						MenuGui.menuGui = 3;
					}
				}
				if (toggleMenuNum==1){
					Globe.RestartTheGame();
				}
				if (toggleMenuNum==2){
					Application.Quit ();
				}
			}
		}
	}
	void OnGUI() {
		if (endGameGuiFlag>0){

			// Grows by 0.01 per OnGUI call until it reaches 1, fading in the highlight. The
			// alternate-edition row's highlight ignores it and stays opaque.
			if (textAlpha<1){
				textAlpha+=0.01f;
			}
			GUI.BeginGroup(new Rect(0,0,Screen.width, Screen.height));
			GUI.color = new Color(1f,1f,1f,1);
			
			GUI.Box (new Rect (0,0,Screen.width, Screen.height), "", menuBackData);

			// Font size follows the screen width: a 1760-pixel-wide screen gives 40.
			menuData.fontSize = (int)(Screen.width/44.0f);

			float textStartX = 0.25f;
			GUI.color = new Color (0f,0f,0f,1f);
			if (Globe.encounterTweets.Count>0 && Manage.online=="amazon"){
				if (toggleMenuNum==0){
					GUI.color = new Color (1f,0.3f,0.3f,textAlpha);
				}
				GUI.Label (new Rect(Screen.width*textStartX,Screen.height*0.15f,Screen.width*0.5f, Screen.height*0.5f), "Tweet one of your interactions?", menuData);
				GUI.color = new Color (0f,0f,0f,1f);
			} else {
				if (toggleMenuNum==0){
					GUI.color = new Color (1f,0.3f,0.3f,1f);
				}
				GUI.Label (new Rect(Screen.width*textStartX,Screen.height*0.15f,Screen.width*0.5f, Screen.height*0.5f), "Play an alternate edition?", menuData);
				GUI.color = new Color (0f,0f,0f,1f);
			}
			if (toggleMenuNum==1){
				GUI.color = new Color (1f,0.3f,0.3f,textAlpha);
			}
			GUI.Label (new Rect(Screen.width*textStartX,Screen.height*0.2f,Screen.width*0.5f, Screen.height*0.5f), "Play again?", menuData);
			GUI.color = new Color (0f,0f,0f,1f);
			if (toggleMenuNum==2){
				GUI.color = new Color (1f,0.3f,0.3f,textAlpha);
			}
			GUI.Label (new Rect(Screen.width*textStartX,Screen.height*0.25f,Screen.width*0.5f, Screen.height*0.5f), "Quit?", menuData);
			GUI.EndGroup();
		}
	}

}
