/*
 * Runs a pause menu drawn by the Camera_Menu camera, which is hidden by a negative depth. Escape
 * flips the sign of both the camera depth and Globe.pauseWorld, so menu and pause toggle together.
 * While the menu shows, a mouse ray finds the hovered button, shows its label, and acts on a
 * click: quit, restart, or close.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	private GameObject buttonQuit;
	private GameObject textQuit;

	private GameObject buttonRestart;
	private GameObject textRestart;

	private GameObject buttonResolution;
	private GameObject textResolution;
	
	private GameObject buttonX;
	private GameObject textX;

	private tk2dAnimatedSprite resAnim;
	
	private Vector3 textResumePos;
	private Camera cameraMenu;

	// Use this for initialization
	void Start () {
		cameraMenu = GameObject.Find("Camera_Menu").GetComponent<Camera>();
		// A negative depth keeps the menu hidden until Escape makes it positive.
		cameraMenu.depth = -100.0f;

		buttonQuit = GameObject.Find("Button_Quit");
		buttonQuit.GetComponent<MeshRenderer>().enabled = false;
		textQuit = GameObject.Find("text_quit");
		textQuit.GetComponent<MeshRenderer>().enabled = false;
	
		buttonRestart = GameObject.Find("Button_Restart");
		buttonRestart.GetComponent<MeshRenderer>().enabled = false;
		textRestart = GameObject.Find("text_restart");
		textRestart.GetComponent<MeshRenderer>().enabled = false;
		
		buttonResolution = GameObject.Find("Button_Resolution");
		buttonResolution.GetComponent<MeshRenderer>().enabled = false;
		textResolution = GameObject.Find("text_res");
		resAnim = textResolution.GetComponent<tk2dAnimatedSprite>();
		
		buttonX = GameObject.Find("Button_X");
		buttonX.GetComponent<MeshRenderer>().enabled = false;
		textX = GameObject.Find("text_X");
		textX.GetComponent<MeshRenderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Labels are hidden each frame and only the hovered one is shown again, so hover text
		// clears as soon as the mouse leaves.
		bool unpause = false;
		textQuit.GetComponent<MeshRenderer>().enabled = false;
		textRestart.GetComponent<MeshRenderer>().enabled = false;
		textX.GetComponent<MeshRenderer>().enabled = false;
		
		int resState = 0;
		int windowedState = 0;
		if(!Screen.fullScreen)
		{
			windowedState = 2;
		}

		// Hover and clicks are checked only while the menu is shown.
		if(cameraMenu.depth > 0.0f)
		{

			RaycastHit hit;
			hit = new RaycastHit();
			Ray ray = cameraMenu.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit))
			{
				if(hit.collider.gameObject.name == "Button_Quit")
				{
					textQuit.GetComponent<MeshRenderer>().enabled = true;
					if(Input.GetMouseButtonDown(0))
					{
						Application.Quit();
					}
				}
				if(hit.collider.gameObject.name == "Button_Restart")
				{
					textRestart.GetComponent<MeshRenderer>().enabled = true;
					if(Input.GetMouseButtonDown(0))
					{
						unpause = true;
						Globe.RestartTheGame();
					}
				}
				if(hit.collider.gameObject.name == "Button_Resolution")
				{
					if(Input.GetMouseButtonDown(0)) // Doesn't change resolution until restart.
					{
					}
					resState = 1;
				}
				if(hit.collider.gameObject.name == "Button_X")
				{
					textX.GetComponent<MeshRenderer>().enabled = true;
					if(Input.GetMouseButtonDown(0))
					{
						unpause = true;
					}
				}
			}	
		}

		// Picks clip text_res0 to text_res3: 1 for hover plus 2 when windowed, so hovering in a
		// window plays text_res3.
		int which = resState + windowedState;
		resAnim.Play("text_res"+which);
		
		if(unpause) // Unpause.
		{
			// Closing sets the hidden depth and pause state directly instead of toggling them.
			cameraMenu.depth = -100.0f;
			Globe.pauseWorld = -1;
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{

			cameraMenu.depth *= -1.0f;
			Globe.pauseWorld *= -1;
		}
	}
}
