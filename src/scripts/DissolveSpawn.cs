/*
 * Spawns a dissolve prefab at this position after 4 to 8 seconds by default, then again every 7 to
 * 14 seconds, since integer Random.Range excludes its maximum.
 */
using UnityEngine;
using System.Collections;

public class DissolveSpawn : MonoBehaviour {

	public int directionY = -1;
	public int startMin = 4;
	public int startMax = 9;

	private static int choice = 1;

	void Start () {
		float newTime = Random.Range(startMin,startMax);
		choice = Random.Range(1,10);
		StartCoroutine(SpawnOne(newTime));
	}

	IEnumerator SpawnOne(float time) {
		yield return new WaitForSeconds(time);
		// choice is static, so all spawners share one rotation through 1 to 8; a start value of 9
		// becomes 10 and wraps to 1.
		choice++;
		if (choice > 8){
			choice = 1;
		}
		GameObject theObject = (GameObject)Instantiate(Resources.Load("dissolve/dissolve"+choice.ToString ()));
		theObject.transform.Find ("GlitchGrid").GetComponent<GlitchEat>().moveY = Mathf.Abs (theObject.transform.Find ("GlitchGrid").GetComponent<GlitchEat>().moveY)*directionY;
		theObject.transform.position = transform.position;
		theObject.transform.Translate (Random.Range (-10,10),0.0f,0.0f);
		float nexttime = Random.Range(7,15);
		StartCoroutine(SpawnOne(nexttime));
	}
}
