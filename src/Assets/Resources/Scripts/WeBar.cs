using UnityEngine;

public class WeBar : MonoBehaviour
{
	public bool manyEnabled = true;
	public int xNum = 4;
	public int yNum = 5;

	//the bar's figures take the collected card in
	public void StartSwallow()
	{
		foreach (Transform child in transform) {
			We we = child.GetComponent<We>();
			if (we != null) {
				we.Hop();
			}
		}
	}
}
