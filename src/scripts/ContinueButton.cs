/*
 * Runs a continue button and its keyboard prompt on the card screen. Awake and each ChangeState
 * call pick the prompt text mesh from Globe.keySet and blank it. ChangeState then waits in a
 * coroutine before switching the button animation, and can finish straight away. Update reads
 * confirm input while no menu is open and either passes it to the currently picked card or leaves
 * through ClickContinue, which clears CardHandle's static selection before loading the next scene.
 */
using UnityEngine;
using System.Collections;

public class ContinueButton : MonoBehaviour {

	private bool ready;
	private tk2dAnimatedSprite anim;
	private GameObject over;

	public GameObject theCamera;

	private GameObject spacebar;

	void Awake () {
		ready = false;
		anim = GetComponent<tk2dAnimatedSprite>();
		over = GameObject.Find("continueButtonOver");
		// Keeps the overlay on the button's x and y, 0.01 units further along z.
		over.transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z + 0.01f);
		spacebar = GameObject.Find("spacebarTextMesh");
		SetupSpaceBar();
		ChangeSpaceText(string.Empty);
		if (Globe.arcade){
			GameObject.Find("spacebar_alternative").transform.Translate(-9999.0f,0.0f,0.0f);
		}
	}
	/// <summary>
	/// With "dpad" the regular prompt's parent is shifted 1000 units left and the alternative mesh
	/// is used instead. Any other non-empty key set shifts the alternative away, and an empty key
	/// set moves neither.
	/// </summary>
	void SetupSpaceBar(){
		if (Globe.keySet=="dpad") {
			GameObject.Find("spacebarTextMesh").transform.parent.Translate(-1000.0f,0.0f,0.0f);
			spacebar = GameObject.Find("spacebar_alternativeTextMesh");
		} else if (Globe.keySet!=string.Empty) {
			GameObject.Find("spacebar_alternativeTextMesh").transform.parent.Translate(-1000.0f,0.0f,0.0f);
		}
	}


	public void ChangeState(bool tready,float waitTime,bool tfinish){
		SetupSpaceBar();
		ChangeSpaceText(string.Empty);
		StartCoroutine(DoChangeState( tready, waitTime, tfinish));
	}




	IEnumerator DoChangeState(bool tready,float waitTime,bool finish) {
		yield return new WaitForSeconds(waitTime);
		ready = tready;
		if (ready) {
			anim.Play("continueOn");
			if (finish){
				ClickContinue ();
		}
		} else {
			anim.Play("continueOff");
		}
	}

	void ClickContinue(){
		CardHandle.NoAChoice();
		CardHandle.PublicCleanChildren();
		CardHandle.newCardAtDiscard=null;
		string loadLevelName = "stairway1";
		// A cycle value of 0 loads "circle_score"; every other value loads "stairway1".
		if (Globe.cycle==0){
			loadLevelName = "circle_score";
		}
		Application.LoadLevel(loadLevelName);
	}

	void Update () {
		if (MenuGui.menuGui<0){
			if (Globe.SpaceKeyValue () || Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.Return)) {
					if (CardHandle.togglePick!=null){
							// Input skips straight to the next scene only when no feelings are
							// queued and the picked card's discard is -1000; otherwise it goes to
							// that card.
							if (CardHandle.readyFeeling.Count==0 && CardHandle.togglePick.GetComponent<CardHandle>().discard==-1000){
								ClickContinue();
							} else {
								if (CardHandle.togglePick!=null){
									if (CardHandle.togglePick.GetComponent<CardHandle>().discard==-1000){
										if (CardHandle.togglePick.GetComponent<CardHandle>().aChoice==2){
											CardHandle.togglePick.GetComponent<CardHandle>().CardLevelCardChosen();
										} else {
											GameObject newSound = (GameObject)Instantiate(Resources.Load("mistakeObject"));
											newSound.GetComponent<AudioSource>().Play();
										}
									} else {
										CardHandle.togglePick.GetComponent<CardHandle>().HandleDiscardDecision();
									}
									ready = false;
									spacebar.transform.parent.GetComponent<MeshRenderer>().enabled = false;
									spacebar.GetComponent<MeshRenderer>().enabled = false;
								}
							}

					}
			} 
		}
	}



	public void ChangeSpaceText(string atext){
		tk2dTextMesh spaceText = spacebar.GetComponent<tk2dTextMesh>();
		spaceText.text = atext;
		spaceText.Commit();
		bool toggleBool = true;
		// An empty string hides both the text and its parent backing; any other text shows them.
		if (atext == string.Empty){
			toggleBool = false;
		}
		spacebar.transform.parent.GetComponent<MeshRenderer>().enabled = toggleBool;
		spacebar.GetComponent<MeshRenderer>().enabled = toggleBool;
	}
}
