/*
 * Data record for one figure's encounter response. The constructor sets nine fields and leaves
 * uniqueID, numberStatementToFigure and the example player fields at their defaults.
 */
using UnityEngine;

public class EncounterObject{

	public string myFigure;
	public string myResponse;
	public int myFeeling;
	public int myNum;
	public int myCategory;
	public string mySprite;
	public int statementID;
	public string sceneName;
	public string uniqueID;

	public int figureID;

	public int numberStatementToFigure;

	public string examplePlayerName;
	public string examplePlayerDate;

	/// <summary>
	/// Each instance gets its own three-slot array, all zero at first.
	/// </summary>
	public int[] figureFeelingTypeTotals = new int[3];


	public EncounterObject(int tFigureID, string tFigure, string tResponse, int tFeeling, int tNum, int tCategory, string tSprite,int tstatementID, string tSceneName){
		figureID = tFigureID;
		myFigure = tFigure;
		myResponse = tResponse;
		myFeeling = tFeeling;
		myNum = tNum;
		myCategory = tCategory;
		mySprite = tSprite;
		statementID = tstatementID;
		sceneName = tSceneName;
	}
}
