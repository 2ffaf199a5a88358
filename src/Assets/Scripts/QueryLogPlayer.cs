using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;


public class QueryLogPlayer : MonoBehaviour {
	//incase there's an internet error, the object will hold its own players to push in before it's destroyed
	EncounterObject encounterMemberVar;
	static int badReturnCount = 0;
	
	public void PublicLogPlayerStart(int currentFigureID, string figureName, string response, int statementFeeling, 
	                                 int statementNum, int encounterChapter, string figureSprite, int statementID, string sceneName){
		CreateEncounter(currentFigureID, figureName, response, statementFeeling, statementNum, encounterChapter, figureSprite, statementID, sceneName);
		if (Manage.online == "amazon"){
			PostEncounter();
		}
	}
	void CreateEncounter(int currentFigureID, string figureName, string response, int statementFeeling, 
	                                 int statementNum, int encounterChapter, string figureSprite, int statementID, string sceneName){

		Globe.encounterList[Globe.encounterCount] = new EncounterObject(currentFigureID, figureName, response, statementFeeling, statementNum, encounterChapter, figureSprite, statementID, sceneName);
		encounterMemberVar = Globe.encounterList[Globe.encounterCount];
		Globe.encounterCount++;
	}
	
	void PostEncounter(){
		
		//post the player, if this doesn't go throught maybe worry about it later
		WWWForm postForm = new WWWForm();
		postForm.AddField ("FigureID", encounterMemberVar.figureID);
		string holdStatementID = encounterMemberVar.statementID.ToString();
		postForm.AddField ("StatementID", holdStatementID);
		string holdMyChapter = encounterMemberVar.myCategory.ToString();
		postForm.AddField ("ChapterID", holdMyChapter);
		postForm.AddField ("PlayerID", Globe.playerID.ToString());
		
		string holdBackgroundID = encounterMemberVar.sceneName[encounterMemberVar.sceneName.Length-1].ToString();
		if (holdBackgroundID == "z"){
			holdBackgroundID = encounterMemberVar.sceneName[encounterMemberVar.sceneName.Length-2].ToString();
		}
		if (encounterMemberVar.sceneName.Contains("A1")){
			holdBackgroundID = "8";
		}
		if (encounterMemberVar.sceneName.Contains("last")){
			holdBackgroundID = "9";
		}
		postForm.AddField ("BackgroundID", holdBackgroundID);
		
		WWW wwwEncounterForm;
		wwwEncounterForm = new WWW("http://"+Globe.databaseURL+"/LogPlayerAction.ashx", postForm);
		StartCoroutine(PostLogPlayerReturned(wwwEncounterForm));
	}
	
	IEnumerator PostLogPlayerReturned(WWW wwwEncounterForm) {
		yield return wwwEncounterForm;       
		//Log this player and fill the info so it can go into the manageFigure/figure
		
		bool bad = false;
		if(wwwEncounterForm.error == null) {
			print (wwwEncounterForm.text);
			
			JSONNode log = JSON.Parse (wwwEncounterForm.text);
			string UniqueID = log["UniqueID"].Value;
			string mess = log["Message"].Value;
			string returnedThis = string.Empty;
			if (mess == "success"){
				int figureID = log["Statistics"]["FigureID"].AsInt;
				int statementID = log["Statistics"]["StatementID"].AsInt;
				int numberStatementToFigure = log["Statistics"]["NumberStatementToFigure"].AsInt;
				string examplePlayerName = log["Statistics"]["ExamplePlayerName"].Value;
				string examplePlayerDate = log["Statistics"]["ExamplePlayerDate"].Value;
				int figureFeelingTypeTotals0 = log["Statistics"]["FigureFeelingTypeTotals"][0].AsInt;
				int figureFeelingTypeTotals1 = log["Statistics"]["FigureFeelingTypeTotals"][1].AsInt;
				int figureFeelingTypeTotals2 = log["Statistics"]["FigureFeelingTypeTotals"][2].AsInt;
				
				//insert into encounter memberVar
				encounterMemberVar.uniqueID = UniqueID;
				encounterMemberVar.figureID = figureID;
				encounterMemberVar.numberStatementToFigure = numberStatementToFigure;
				encounterMemberVar.examplePlayerName = examplePlayerName;
				encounterMemberVar.examplePlayerDate = examplePlayerDate;

				encounterMemberVar.figureFeelingTypeTotals[0] = figureFeelingTypeTotals0;
				encounterMemberVar.figureFeelingTypeTotals[1] = figureFeelingTypeTotals1;
				encounterMemberVar.figureFeelingTypeTotals[2] = figureFeelingTypeTotals2;
				
				returnedThis = "returned stats: "+mess+" name:"+encounterMemberVar.myFigure+" figureID:"+figureID+" statementID:"+statementID+" numberState:"+numberStatementToFigure
				+" exPlayer:"+examplePlayerName+" exDate: "+examplePlayerDate+" Unique:"+UniqueID+" figFeelTypeTotal:"+figureFeelingTypeTotals0+" "+figureFeelingTypeTotals1+" "+figureFeelingTypeTotals2;
			}
			else{
				print ("encounter return is bad: "+mess+"remove: "+encounterMemberVar.myFigure+" and count: "+(Globe.encounterCount-1));
				bad = true;
				returnedThis = "returned stats: "+mess+" "+wwwEncounterForm.text;
			}
			Globe.UpdateTextReport(returnedThis);
		} else {
			bad = true;
			print ("LogPlayer had error: "+wwwEncounterForm.error);
		}
		
		//update this playerList memberVar in global so when the player continues, you know there's a bad figure
		if (bad){
			Globe.encounterList[Globe.encounterCount] = null;
			badReturnCount++;
			print ("bad.  Thinks it's: "+encounterMemberVar.myFigure+".  Number of times failed: "+badReturnCount);
			//jitterBug: if there is a combination of page refreshes and internet issue, the figure wont get inserted and you wont get db aws reporting
			//logic: after more than 4 failures it's probably an internet error
			if (badReturnCount > 4){
				GameObject logMonoGmail = (GameObject)Instantiate(Resources.Load("QueryGameObject"));
				//send WWW to send an alert email 
				logMonoGmail.GetComponent<mono_gmail>().PublicMonoGmail(badReturnCount);
			}
			
		}
		
		Destroy (transform.gameObject);

	}
}
