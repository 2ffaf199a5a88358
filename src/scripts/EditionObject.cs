using UnityEngine;

public class EditionObject{


	//input by the designer, specifies the data for each particular edition
	public int number;
	public string name;
	public int statementRandomMax;
	public int figureRandomMax;
	


	public EditionObject(int _number,string _name,int _statementRandomMax,int _figureRandomMax){
		number = _number;
		name=  _name;
		statementRandomMax=  _statementRandomMax;
		figureRandomMax=  _figureRandomMax;

	}

}
