using UnityEngine;
	
public class StarRotate : MonoBehaviour {
	
	public string type = "still";
	public float moveDist = 0.2f;

	float countf;
	float startX;
	
	// Use this for initialization
	void Start () {
		startX = transform.position[0];
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(0,10f * Time.deltaTime, 0);

		if (type == "move") {
			countf += moveDist;
			transform.position = new Vector3(startX + Mathf.Sin(countf * 0.4f), transform.position[1] ,transform.position[2]);
		}
	}
}
