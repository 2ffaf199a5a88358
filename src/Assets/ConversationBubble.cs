/*
 * One of two speech bubbles in a dialogue. It shows or hides its mesh and writes text into its
 * child named "TextMesh". While visible, it forwards space or Fire1 presses to the
 * ConversationManage on BubbleManager.
 */
using UnityEngine;

public class ConversationBubble : MonoBehaviour
{
	public int myID;

	private tk2dTextMesh textMesh;

	public bool visStart;

	private ConversationManage conversation;

	public GameObject theCamera;

	private void Start()
	{
		// Starts empty, and visible only if visStart is set.
		updateMe(visStart, string.Empty);
		conversation = GameObject.Find("BubbleManager").GetComponent<ConversationManage>();
	}

	public void updateMe(bool vis, string newText)
	{
		GetComponent<MeshRenderer>().enabled = vis;
		textChange(newText);
	}

	private void textChange(string newText)
	{
		foreach (Transform item in transform)
		{
			if (item.name == "TextMesh")
			{
				textMesh = item.GetComponent<tk2dTextMesh>();
				// Text shorter than 25 characters has its line breaks removed and shows on one
				// line.
				if (newText.Length < 25)
				{
					newText = newText.Replace("\n", string.Empty);
				}
				textMesh.text = newText;
				textMesh.Commit();
			}
		}
	}

	private void Update()
	{
		if (MenuGui.menuGui < 0)
		{
			bool pressed = false;
			if (Globe.SpaceKeyValue() || Input.GetButtonDown("Fire1"))
			{
				pressed = true;
			}
			// Only a visible bubble forwards the press. If both are visible in the same frame, the
			// second SayIt call is refused because the first reset buttonPause to 0.
			if (pressed && GetComponent<MeshRenderer>().enabled)
			{
				conversation.SayIt();
			}
		}
	}
}
