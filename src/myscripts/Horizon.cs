/*
 * Loads the horizon prefab chosen by chapter and room from Resources and attaches it as a child at
 * this object's position.
 */
using UnityEngine;

public class Horizon : MonoBehaviour {

	public int					room;
	public int					chapter = 2;
	
	void Start () {

		if (!Globe.firstTime)
		{
			// After the first run, the inspector chapter is overridden by the zero-based current
			// category plus one.
			chapter = Manage.currentCategory+1;
		}
		
		

		string resString = "Horizons/Horizon_" + chapter + "_" + room;

		GameObject obj = (GameObject)Instantiate(Resources.Load(resString));
		obj.transform.position = gameObject.transform.position;
		obj.transform.parent = gameObject.transform;
		
		if (Manage.currentCategory == 1) 
			{
				// In category 1 the snow object is moved far away rather than disabled.
				GameObject.Find("Light Snow").transform.Translate(-9999,-9999,0);
			}
		
	}

}
