/*
 * Stores a public index and chapter (defaulting to 2); Start does nothing.
 */
using UnityEngine;

public class MovieFigure : MonoBehaviour {
	public int index, chapter=2;
	void Start () {
	}
	
}
