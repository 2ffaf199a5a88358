/*
 * A plain data record for one statement: its ID, text, feeling type and strength, all set once by
 * the constructor.
 */
using UnityEngine;

public class StatementObject{

	public int statementID;
	public string statementText;
	public int feelingType;
	public int feelingStrength;

	public StatementObject(int tstatementID, string tstatementText, int tfeelingType, int tfeelingStrength){
		statementID = tstatementID;
		statementText = tstatementText;
		feelingType = tfeelingType;
		feelingStrength = tfeelingStrength;
	}
}
