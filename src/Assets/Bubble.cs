/*
 * A speech bubble that advances Globe.state by one scripted step on a space or Fire1 press while
 * no menu is open, as long as its owner and the current state match a step. InitText fills every
 * child text mesh, rewording second-person phrases into first person for the player's own bubble.
 */
using UnityEngine;

public class Bubble : MonoBehaviour
{
	public string owner = string.Empty;

	private void Update()
	{
		if (MenuGui.menuGui < 0 && (Globe.SpaceKeyValue() || Input.GetButtonDown("Fire1")))
		{
			NextBubble();
		}
	}

	private void NextBubble()
	{
		// Bubbles parked 300 or more units away on x ignore presses.
		if (Mathf.Abs(transform.position.x) < 300f)
		{
			// Each step moves to a state that no later check matches, so a single press advances
			// at most one step.
			if (owner == "figure" && Globe.state == 1.5f)
			{
				Globe.state = 1.6f;
			}
			if (owner == "player" && Globe.state == 2.0)
			{
				Globe.state = 3f;
			}
			if (owner == "figure" && Globe.state == 3.5f)
			{
				Globe.state = 3.6f;
			}
			if (owner == "figure" && Globe.state == 4.0)
			{
				Globe.state = 5f;
			}
		}
	}

	public void InitText(bool isFigure, string theText)
	{
		if (theText != null)
		{
			foreach (Transform item in transform)
			{
				tk2dTextMesh textMesh = item.GetComponent<tk2dTextMesh>();
				string text;
				if (isFigure)
				{
					text = theText;
				}
				else
				{
					text = theText;
					text = text.Replace("Your Neighbor", "My Neighbor");
					text = text.Replace("You Rarely", "I Rarely");
					text = text.Replace("Your Boss", "My Boss");
					text = text.Replace("Your Hilarious", "My Hilarious");
					text = text.Replace("Your Dentist", "My Dentist");
					// The player's own lines get a leading ellipsis, the same prefix the
					// conversation code adds to figure names.
					text = ". . . " + text;
				}
				textMesh.text = text;
				textMesh.Commit();
			}
		}
	}
}
