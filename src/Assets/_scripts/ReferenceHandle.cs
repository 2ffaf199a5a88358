using UnityEngine;

public class ReferenceHandle : MonoBehaviour {
	// Use this for initialization
	void Start () {
		GetComponent<MeshRenderer>().enabled = false;
	}
}
