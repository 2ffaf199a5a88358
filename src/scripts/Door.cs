/*
 * Holds the figure data handed to SetUp and shows the figure's name on the given text mesh, with
 * each '$' turned into a line break before Commit redraws it.
 */
using UnityEngine;

public class Door : MonoBehaviour {

	public int myID0;
	public string myText;
	public string myAnim;
	public int myCategory;
	public bool myAvailable;

	public int spriteID;
	public int alignmentType;
	public int subGroupID;
	public int figureID;

	public void SetUp(string _myName, GameObject textMeshSprite,int _myCategory, int _myID0, bool _available, int _figureSpriteID, int _figureAlignmentType, int _figureSubGroupID, int _figureID){
		myText = _myName;
		myCategory = _myCategory;
		myID0 = _myID0;
		spriteID = _figureSpriteID;
		alignmentType = _figureAlignmentType;
		subGroupID = _figureSubGroupID;
		myAvailable = _available;
		figureID = _figureID;
		// The sprite ID doubles as the animation name, so ID 12 becomes "12".
		myAnim = _figureSpriteID.ToString ();
		
		tk2dTextMesh textMeshBox = textMeshSprite.GetComponent<tk2dTextMesh>();
		myText = myText.Replace('$','\n');
		textMeshBox.text = myText;
		textMeshBox.Commit();
	}


}
