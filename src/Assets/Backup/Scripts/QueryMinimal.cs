/*
 * Fetches figure, statement and feelings JSON files from URLs built from Globe settings, and hands
 * each good reply to the QueryFigure_Statement component on the same GameObject (MakeFigureList,
 * MakeStatementList or MakeFeelingsList). Each Public...Start method builds its URL, opens a WWW
 * request and starts a coroutine that waits for it. A reply counts only if it has no error, has
 * finished and its text begins with "[". Any other reply waits half a second and calls the same
 * Start method again, with no limit on attempts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class QueryMinimal : MonoBehaviour
{
	/// <summary>
	/// Each Start method replaces the matching static request, but the Returned coroutines read
	/// their own parameter of the same name, not these fields.
	/// </summary>
	public static WWW wwwFigureJson, wwwStatementJson, wwwFeelingsJson;
	/// <summary>
	/// Defaults only: the figure and statement Start methods overwrite these fields before making
	/// any request.
	/// </summary>
	string urlFigureJson = "http://rehearsalsandreturns.example/minimal/figure101.txt";
	string urlStatementJson = "http://rehearsalsandreturns.example/minimal/statement101.txt";
	string urlFeelingsJson = "http://rehearsalsandreturns.example/minimal/feelings101.txt";
	
	public void PublicMinimalFigureStart()
	{
		// Random.Range with ints excludes the upper bound, so randNum runs from 1 to
		// editionFigureMax. Single digits are zero-padded, so 7 becomes "07", which gives
		// figure107.txt when editionActive is 1.
		int randNum = Random.Range(1,Globe.editionFigureMax+1);
		string randNumString = randNum.ToString();
		if (randNum < 10) randNumString = "0"+randNumString;
		urlFigureJson = "http://"+Globe.databaseURL+"/minimal/figure"+Globe.editionActive+randNumString+".txt";
		print ("state: "+urlFigureJson);
		wwwFigureJson = new WWW(urlFigureJson);
		StartCoroutine(MinimalFigureReturned(wwwFigureJson));
	}
	
	IEnumerator MinimalFigureReturned(WWW wwwFigureJson) {
		yield return wwwFigureJson;
		
		int keepTryingFigure = 0;
		// The body is used only when there is no error, the request has finished and the text
		// starts with "[" (a JSON array). An error page or any other text takes the retry path.
		if (wwwFigureJson.error == null) {
			if (wwwFigureJson.uploadProgress == 1 && wwwFigureJson.isDone){
				if (wwwFigureJson.text.StartsWith("[")){
					keepTryingFigure = 1;
				}
			}
		}
		
		if (keepTryingFigure == 1){
			GetComponent<QueryFigure_Statement>().MakeFigureList(wwwFigureJson.text);
		}
		else{
			print ("delay minimal figure");
			StartCoroutine(PostMinimalFigureDelay(0.5f));
		}
	}
	
	IEnumerator PostMinimalFigureDelay (float waitTime){
		yield return new WaitForSeconds(waitTime);
		// A retry goes back through the Start method, so each attempt draws a new random file
		// number.
		PublicMinimalFigureStart();
	}
	
	public void PublicMinimalStatementStart()
	{
		int randNum = Random.Range(1,Globe.editionStatementMax+1);
		string randNumString = randNum.ToString();
		if (randNum < 10) randNumString = "0"+randNumString;
		// The prefix here is the literal 1 rather than Globe.editionActive, so the edition does
		// not change which statement file is fetched.
		urlStatementJson = "http://"+Globe.databaseURL+"/minimal/statement1"+randNumString+".txt";
		print ("state: "+urlStatementJson);
		wwwStatementJson = new WWW(urlStatementJson);
		StartCoroutine(MinimalStatementReturned(wwwStatementJson));
	}
	
	IEnumerator MinimalStatementReturned(WWW wwwStatementJson) {
		yield return wwwStatementJson;
		
		int keepTryingFigure = 0;
		if (wwwStatementJson.error == null) {
			if (wwwStatementJson.uploadProgress == 1 && wwwStatementJson.isDone){
				if (wwwStatementJson.text.StartsWith("[")){
					keepTryingFigure = 1;
				}
			}
		}
		if (keepTryingFigure == 1){
			GetComponent<QueryFigure_Statement>().MakeStatementList(wwwStatementJson.text);
		}
		else{
			print ("delay minimal statement");
			StartCoroutine(PostMinimalStatementDelay(0.5f));
		}
	}
	
	IEnumerator PostMinimalStatementDelay (float waitTime){
		yield return new WaitForSeconds(waitTime);
		PublicMinimalStatementStart();
	}
	
	public void PublicMinimalFeelingsStart()
	{
		// There is one fixed feelings file per edition, numbered 01, with no random pick. This
		// local hides the field of the same name.
		string urlFeelingsJson = "http://"+Globe.databaseURL+"/minimal/feelings"+Globe.editionActive+"01.txt";
		print ("state: "+urlFeelingsJson);
		wwwFeelingsJson = new WWW(urlFeelingsJson);
		StartCoroutine(MinimalFeelingsReturned(wwwFeelingsJson));
	}
	
	IEnumerator MinimalFeelingsReturned(WWW wwwFeelingsJson) {
		yield return wwwFeelingsJson;
		
		int keepTryingFigure = 0;
		if (wwwFeelingsJson.error == null) {
			if (wwwFeelingsJson.uploadProgress == 1 && wwwFeelingsJson.isDone){
				if (wwwFeelingsJson.text.StartsWith("[")){
					keepTryingFigure = 1;
				}
			}
		}
		
		if (keepTryingFigure == 1){
			// Of the three targets, MakeFeelingsList is the one that only fills
			// Globe.figureFeelings. It does not increment the internetReady counter that the other
			// two raise.
			GetComponent<QueryFigure_Statement>().MakeFeelingsList(wwwFeelingsJson.text);
		}
		else{
			print ("delay minimal feelings");
			StartCoroutine(PostMinimalFeelingsDelay(0.5f));
		}
	}
	
	IEnumerator PostMinimalFeelingsDelay (float waitTime){
		yield return new WaitForSeconds(waitTime);
		PublicMinimalFeelingsStart();
	}
}
