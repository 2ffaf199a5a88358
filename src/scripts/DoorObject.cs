/*
 * Plain data for one figure door: the constructor copies its arguments, storing the chapter ID as
 * myCategory, and marks every new instance available.
 */
using UnityEngine;

public class DoorObject{

	public int figureID;
	public string myName;
	public int figureSpriteID;
	public int figureAlignmentType;
	public int myCategory;
	public int figureSubGroupID;

	public bool available;

	public DoorObject(int tfigureID,string tfigureName, int tfigureSpriteID,int tfigureAlignmentType,int tfigureChapterID,int tfigureSubGroupID){

		figureID = tfigureID;
		myName = tfigureName;
		figureSpriteID = tfigureSpriteID;
		figureAlignmentType = tfigureAlignmentType;
		myCategory = tfigureChapterID;
		figureSubGroupID = tfigureSubGroupID;

		available = true;
	}
}
