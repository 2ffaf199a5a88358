using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Fills the shared figure and statement lists, either from the database handlers here or from text
/// passed in by QueryMinimal. It removes itself once both lists are in.
/// </summary>
public class QueryFigure_Statement : MonoBehaviour
{
	public static WWW wwwFigureJson, wwwStatementJson;
	/// <summary>
	/// Counts finished loads. Figures and statements each add one and feelings add nothing, and
	/// Update acts when the count reaches 2.
	/// </summary>
	private int internetReady = 0;
	string urlFigureJson = "http://rehearsalsdata.example/GetFigures.ashx";
	string urlStatementJson = "http://rehearsalsdata.example/GetStatements.ashx";
	
	public void PublicGrabFigureStart()
	{
		urlFigureJson = "http://"+Globe.databaseURL+"/GetFigures.ashx?editionID="+Globe.editionActive;
		// The statement URL is set only here, so PublicGrabFigureStart must run before
		// PublicGrabStatementStart. Otherwise the request uses the initial field value.
		urlStatementJson = "http://"+Globe.databaseURL+"/GetStatements.ashx";
		StartCoroutine(GrabFigureJson());
	}
	
	IEnumerator FixBadFigureURL (float waitTime){
		yield return new WaitForSeconds(waitTime);
		urlFigureJson = "http://"+Globe.databaseURL+"/GetFigures.ashx?editionID="+Globe.editionActive;
	}
	
	IEnumerator GrabFigureJson()
	{
		wwwFigureJson = new WWW(urlFigureJson);
		yield return wwwFigureJson;
		StartCoroutine(GrabFigureWait(0));
	}
	
	IEnumerator GrabFigureDelay (float waitTime){
		yield return new WaitForSeconds(waitTime);
		StartCoroutine(GrabFigureJson());
	}
	
	IEnumerator GrabFigureWait(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		
		int keepTryingFigure = 0;
		// Checks the static wwwFigureJson that GrabFigureJson assigned, so a newer request
		// replaces what is checked.
		if (wwwFigureJson.error == null) {
			if (wwwFigureJson.uploadProgress == 1 && wwwFigureJson.isDone){
				if (wwwFigureJson.text.StartsWith("[")){
					keepTryingFigure = 1;
				}
			}
		}
		if (keepTryingFigure == 1){
			MakeFigureList(wwwFigureJson.text);
		}
		else{
			// Each retry sends a new request to the same URL every half second, with no limit.
			StartCoroutine(GrabFigureDelay(0.5f));
		}
	}
	
	public void MakeFigureList(string theText){
		JSONNode figures = JSON.Parse (theText);
		
		//and triage adjustment
		List<DoorObject> outlierFigures = new List<DoorObject> ();
		
		int chapterCount = 0;
		int lastChapterUsed = 0;
		
		//Testing only: For chapter 4 outliers: Grab only one phone, one elec, one radio, one dvd
		int grabOne = -1;
		// grabOne is set to 1 or 2 only when more than five figures have ChapterID 3. It then
		// drops IDs 201 to 203 or 204 to 206; otherwise every figure is kept.
		if (CountCh4(figures) > 5){
			grabOne = Random.Range (1,3);
		}
		
		for (int i = 0; i < figures.Count; i++){
			int _ID = figures[i]["ID"].AsInt;
			string _name = figures[i]["Name"].Value;
			int _spriteID = figures[i]["SpriteID"].AsInt;
			int _alignmentType = figures[i]["AlignmentType"].AsInt;
			int _chapter = figures[i]["ChapterID"].AsInt;
			int _subgroup = figures[i]["SubGroupID"].AsInt;

			// Slot counters restart whenever ChapterID changes, so figures must arrive grouped by
			// chapter. A chapter that appears twice overwrites its earlier slots from 0.
			if (_chapter != lastChapterUsed){
				chapterCount = 0;
				lastChapterUsed = _chapter;
			}
			
			bool addFigure = true;
			//Testing: Outlieres: limit only one tv, only one radio, only one plone
			if (_chapter == 3 && grabOne > 0){
				if (grabOne == 1){
					if (_ID == 201 || _ID == 202 || _ID == 203){
						addFigure = false;
					}
				}
				else{
					if (_ID == 204 || _ID == 205 || _ID == 206){
						addFigure = false;
					}
				}
			}
			
			if (addFigure){
				//if there is a subgroup, add this figure to master list
				if (_subgroup != 0){
					Manage.figureList[_chapter,chapterCount] = new DoorObject(_ID, _name, _spriteID, _alignmentType, _chapter, _subgroup);
					chapterCount++;
				}
				//if there is no subgroup, store it for later so you can insert in a list
				else{
					DoorObject anOutlier = new DoorObject(_ID, _name, _spriteID, _alignmentType, _chapter, _subgroup);
					// Outliers are collected from every chapter, but only one is used below and
					// the rest are discarded.
					outlierFigures.Add(anOutlier);
				}
			}
		}
		
		//for the triage chapter, insert outlier at index 4-7
		if (outlierFigures.Count > 0){
			//make and pick outlier figure
			DoorObject pickOutlierFigure = outlierFigures[Random.Range(0,outlierFigures.Count)];
			// Random.Range excludes 8, so the slot is 4 to 7 in chapter 2, and whatever figure sat
			// there is replaced.
			int rand = Random.Range(4,8);
			//insert outlier object -- works because since it's the triage group we didn't increment the count (chapterCount++).
			Manage.figureList[2,rand] = pickOutlierFigure;
			// Requires figureList[2,0] to have been filled by this load, since the outlier takes
			// its subgroup.
			pickOutlierFigure.figureSubGroupID = Manage.figureList[2,0].figureSubGroupID;
			print ("figure success. Insert: "+pickOutlierFigure.myName+" rand: "+rand);
		}else{
			print ("no outlier provided in edition");
		}
		//make sure things are ok to end loading screen
		internetReady++;
	}
	//for testing only, counts the figures in ch 4
	int CountCh4 (JSONNode figures){
		int count = 0;
		for (int i = 0; i < figures.Count; i++){
			int _chapter = figures[i]["ChapterID"].AsInt;
			if (_chapter == 3){
				count++;
			}
		}
		print ("count ch 4: "+count);
		return count;
	}
	IEnumerator fixFakeRedirect (float waitTime){
		yield return new WaitForSeconds(waitTime);
		print ("fixed redirect");
		urlStatementJson = "http://rehearsalsdata.example/GetStatements.ashx?editionID="+Globe.editionActive;
	}
	
	
	public void PublicGrabStatementStart()
	{
		StartCoroutine(GrabStatementJson());
	}
	
	IEnumerator GrabStatementJson()
	{

		wwwStatementJson = new WWW(urlStatementJson);
		yield return wwwStatementJson;
		StartCoroutine(GrabStatementWait(0));
	}
	
	IEnumerator GrabStatementDelay (float waitTime){
		yield return new WaitForSeconds(waitTime);
		StartCoroutine(GrabStatementJson());
	}
	
	IEnumerator GrabStatementWait(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		
		int keepTryingStatement = 0;
		if (wwwStatementJson.error == null) {
			if (wwwStatementJson.uploadProgress == 1 && wwwStatementJson.isDone){
				if (wwwStatementJson.text.StartsWith("[")){
					keepTryingStatement = 1;
				}
			}
		}
		
		if (keepTryingStatement == 1){
			MakeStatementList(wwwStatementJson.text);
		}
		else{
			StartCoroutine(GrabStatementDelay(0.5f));
		}
	}
	
	
	
	
	//this part sorts the JSON into the statement lists, one per feeling type
	public void MakeStatementList(string theText){
		JSONNode statements = JSON.Parse (theText);		
		int statementSubCount = 0;
		int lastFeelingUsed = 0;
		//store outlier for triage
		List<StatementObject> outlierStatements = new List<StatementObject> ();
		
		//loop through text and load the file into statement_hold
		for (int i = 0; i < statements.Count; i++){
			int _ID = statements[i]["ID"].AsInt;
			string _text = statements[i]["Text"].Value;
			int _feelingType = statements[i]["FeelingType"].AsInt;
			int _feelingStength = statements[i]["FeelingStrength"].AsInt;

			if (_feelingType != lastFeelingUsed){
				statementSubCount = 0;
				lastFeelingUsed = _feelingType;
			}
			
			StatementObject aGameStatementObject = new StatementObject(_ID, _text, _feelingType, _feelingStength);
			
			//store outlier for later
			if (i < statements.Count - 2 && _feelingType == 2){
				outlierStatements.Add(aGameStatementObject);				
			}
			else{
				//insert statements into the statement array
				LoadAnswers.statement_hold[_feelingType,statementSubCount] = aGameStatementObject;
				statementSubCount++;
			}
			// Outliers are counted too, and feelingCount is never reset here, so a second call
			// adds to the first counts.
			Globe.feelingCount[_feelingType]++;
		}
		print ("statement success. feeling count: "+Globe.feelingCount[2]);
		
		//insert outlier for triage
		for (int i = 0; i < Globe.feelingCount[2]-2; i++){
			LoadAnswers.statement_hold[2,i+2] = outlierStatements [i];
		}
		
		GameObject managerLevel = GameObject.Find ("manager_level");
		// Card variables must exist before cards are dealt. This needs a GameObject named
		// manager_level carrying LoadAnswers.
		managerLevel.GetComponent<LoadAnswers>().CreateCardVariables();
		managerLevel.GetComponent<LoadAnswers>().DealCards();
		
		//make sure things are ok to end loading screen
		internetReady++;
	}
	
	
	public void MakeFeelingsList(string theText){
		JSONNode feelings = JSON.Parse (theText);		
		
		for (int i = 0; i < feelings.Count; i++){
			int _FigureID = feelings[i]["FigureID"].AsInt;
			string _FigureFeelingTypeTotals = feelings[i]["FigureFeelingTypeTotals"].ToString();
			_FigureFeelingTypeTotals = _FigureFeelingTypeTotals.Replace("[", string.Empty);
			_FigureFeelingTypeTotals = _FigureFeelingTypeTotals.Replace("]", string.Empty);
			
			//this part sorts the numbers out once the square brackets are removed
			int[] holdFeelings = new int[3];
			string anotherstring = ",";
			char[] splitchar = anotherstring.ToCharArray();
			// Needs at least three comma-separated parts, or the indexing below throws.
			string[] arr = _FigureFeelingTypeTotals.Split (splitchar);
			// Each part loses its first two characters and its last one, and the third part loses
			// its last two. A shorter part throws, and a failed parse leaves 0.
			int.TryParse (arr[0].Substring (2, arr[0].Length-3), out holdFeelings[0]);
			int.TryParse (arr[1].Substring (2, arr[1].Length-3), out holdFeelings[1]);
			int.TryParse (arr[2].Substring (2, arr[2].Length-4), out holdFeelings[2]);

			Globe.figureFeelings[_FigureID] = holdFeelings;
		}
	}
	
	void Update () {
		if (internetReady == 2){
			//Hide error screen
			GameObject.Find ("InternetErrorBlack").transform.Translate(-99999,0,22);
			GameObject.Find ("NameText").GetComponent<NameText>().errorFlag = false;
			
			//if started full screen turn it back on
			if (LoadAnswers.fullScreenTheyStartedFull && Screen.fullScreen == false){
				LoadAnswers.SetTheScreen(1);
			}
			// Moving past 2 keeps this block from running again before the GameObject is
			// destroyed.
			internetReady = 1000;
			Destroy (transform.gameObject);
		}
		
	}
}
