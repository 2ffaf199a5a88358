/*
 * Registers the player with the server by posting a create-player form. It retries every half
 * second until the reply looks like a JSON object, then stores the returned ID in Globe.playerID,
 * appends a report line and destroys its own GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class QueryPlayer : MonoBehaviour {
	
	
	public void PublicPostPlayer() {
		StartPostPlayer();
	}

	void StartPostPlayer() {
		WWWForm postForm = new WWWForm();
		
		string playerNameHold = Globe.playerName;
		// An empty name is sent as "none", so the Name field is never posted empty.
		if (playerNameHold == string.Empty){
			playerNameHold = "none";
		}
		postForm.AddField ("Name", playerNameHold);
		
		// The avatar sprite is 2 when Globe.gender contains "girl" and 1 otherwise.
		int spriteNum = 1;
		if (Globe.gender.Contains ("girl")){
			spriteNum = 2;
		}
		postForm.AddField ("AvatarSpriteID", spriteNum);
		
		// The edition is sent as the literal "1", not Globe.editionActive.
		postForm.AddField ("EditionID", "1");
		WWW wwwPlayerForm = new WWW("http://"+Globe.databaseURL+"/CreatePlayer.ashx", postForm);
		StartCoroutine(PostPlayerReturned(wwwPlayerForm));
	}
	
	IEnumerator PostPlayerDelay (float waitTime){
		yield return new WaitForSeconds(waitTime);
		StartPostPlayer();
	}
	
	//this wwwPlayer creates a player and assigns the Globe under Globe.playerID - that the PostStatement/FigureForm needs
	IEnumerator PostPlayerReturned(WWW wwwPlayerForm) {
		yield return wwwPlayerForm;
		
		int keepTryingStatement = 0;
		if (wwwPlayerForm.error == null) {
			if (wwwPlayerForm.uploadProgress == 1 && wwwPlayerForm.isDone){
				// Success needs no error, a finished request and text beginning with "{". On an
				// error, the message is printed before the retry.
				if (wwwPlayerForm.text.StartsWith("{")){
					keepTryingStatement = 1;
				}
			}
		} else {
			print("internet error "+wwwPlayerForm.error);
		}

		if (keepTryingStatement == 1){
			ReceivePostPlayer(wwwPlayerForm);
		}
		else{
			print("delay statement ");
			// Each retry rebuilds and reposts the whole form.
			StartCoroutine(PostPlayerDelay(0.5f));
		}
	}
	
	void ReceivePostPlayer(WWW wwwPlayerForm){
		//Log this player in case there's jsut object destorys before maintaining its data (internet issue)
		JSONNode playerObj = JSON.Parse (wwwPlayerForm.text);
		int ID = playerObj["ID"].AsInt;				
		string Name = playerObj["Name"].Value;
		int AvatarSpriteID = playerObj["AvatarSpriteID"].AsInt;
		int EditionID = playerObj["EditionID"].AsInt;
		string UniqueID = playerObj["UniqueID"].Value;
		string DateCreated = playerObj["DateCreated"].Value;
		
		// Only ID is kept. The other parsed fields go only into the text report.
		Globe.playerID = ID;
		string report = "player returned: "+ID+" playerName:"+Name+" avatarSprite:"+AvatarSpriteID+" edition:"+EditionID+ " UniqueID:"+UniqueID+" Date:"+DateCreated;
		Globe.UpdateTextReport(report);
		
		// Destroying the object is the only way the retry loop ends, so it runs until the server
		// answers.
		Destroy (transform.gameObject);
	}
}
