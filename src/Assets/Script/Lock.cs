using UnityEngine;

public class Lock : MonoBehaviour
{
	GameObject myParent;

	int	count;		

	// Use this for initialization
	public void InitIt (GameObject tparent) {
		myParent = tparent;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = Vector3.Lerp (transform.position, myParent.transform.position, 0.5f);
	}
}
