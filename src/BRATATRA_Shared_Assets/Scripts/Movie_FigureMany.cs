/*
 * Lays out rows of figures next to this plane and gives each figure the next sprite name that
 * Movie collected from category 1 and 2 encounters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Movie_FigureMany : MonoBehaviour {
/*this is the column of repeating figures*/
	int count=0;
	Movie figureListComponent;
	List<int> allFigures=new List<int>();
	void Start () {
		figureListComponent=GameObject.Find("capsule").GetComponent<Movie>();
		// The one-second delay starts after Movie.Start has filled movieFiguresList.
		StartCoroutine(SetFiguresUp(1));
	}
	IEnumerator SetFiguresUp(float waitTime){
		yield return new WaitForSeconds(waitTime);
		
		GetComponent<MeshRenderer>().enabled=false;//plane to generate the rows
		
		float deepCount=1.0f;
		int zChange=500;
		for(int y=0; y<6; y+=1){
			int xChange=0;
			int zDirection=0;
			// deepCount grows by a factor of 1.2 per row, so rows 0 to 5 get 1, 1, 1, 2, 2 and 2
			// figures, nine in all; the cap of 7 is never reached.
			deepCount*=1.2f;
			if(deepCount>7){deepCount=7;}
			for(int z=0; z<(int)deepCount; z+=1){
				GameObject figure=(GameObject) Instantiate(Resources.Load("FigureZ"));
				figure.transform.position=transform.position+new Vector3((y*580)+(xChange), 0, zDirection);
				xChange+=700+Random.Range(-100, 100);
				zDirection+=zChange;
				figure.transform.localScale*=214;
				figure.transform.parent=transform.parent;
				
				tk2dAnimatedSprite anim=figure.GetComponent<tk2dAnimatedSprite>();
				Sprite(anim, figure);
			}
		}
	}
	/// <summary>
	/// Takes and removes the first remaining name from Movie's list; if no clip of the resulting
	/// name exists, the figure is pushed far off along x.
	/// </summary>
	void Sprite(tk2dAnimatedSprite anim, GameObject figure){
		string what= string.Empty;
		if(figureListComponent.movieFiguresList.Count>0){
			what= figureListComponent.movieFiguresList[0];
			figureListComponent.movieFiguresList.Remove(what);
		}
		string sprite="figure"+what+"z";//resource standard, not this generated anim
		if(anim.GetClipByName(sprite)!=null){
		anim.Play(sprite);
		}else{
		figure.transform.Translate(-999999,0,0);
		}
		count+=1;
	}
}
