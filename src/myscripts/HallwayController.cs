/*
 * Handles the player touching doors in the hallway. A figure door takes the next room from its
 * category's counter, stores the figure and room in Manage, tops up jumping in the intro chapter,
 * fades the door sounds and opens the intertitle scene, which then loads that room. A chapter door
 * either starts the final room or changes chapter and opens the score scene.
 */
using UnityEngine;

public class HallwayController : MonoBehaviour {

	GameObject			player;

	void CheckForEnoughJumpBoost (int roomChapter, int roomNum) {

		// the player starts the game underpowered for the intro chapter
		if (Globe.chapter < 2 && Globe.chapter == roomChapter) {
			// the amount of power decreased is added to speed

			float jumpAddPower = PlatformerControllerJumping.height - Globe.heightCaps[Globe.chapter];
			if (roomNum == 4) {
				if (jumpAddPower < 0) {
					
					PlatformerControllerJumping.height = Globe.heightCaps[Globe.chapter];
					// If height is below the chapter cap, height is raised to the cap and a tenth
					// of the shortfall goes to walk speed; e.g. height 8 with cap 10 gives a
					// shortfall of 2, so height becomes 10 and walkSpeed grows by 0.2.
					PlatformerControllerMovement.walkSpeed += jumpAddPower * -0.1f;
					
					print ("last room complete jump: " + PlatformerControllerJumping.height);
				}

			}
			
		}
		

	}

	void OnTriggerEnter(Collider other) {
		
		if (other.name == "door_base_2") {
			Globe.roomStars.Clear ();
			Globe.roomCards.Clear ();
			
			
			int figureIDlocal = other.GetComponent<Door>().myID0;
			// In chapter 4 a door opens even if its figure has already been taken.
			if (Manage.figuresInRoom[figureIDlocal].available || Globe.chapter == 4)
			{
				
				Manage.figuresInRoom[figureIDlocal].available = false;
				
				Manage.currentFigureSprite = other.GetComponent<Door>().myAnim;
				Manage.currentFigureName = other.GetComponent<Door>().myText;
				Manage.currentCategory = other.GetComponent<Door>().myCategory;
				Manage.currentFigureID = other.GetComponent<Door>().figureID;


				int categ = Manage.currentCategory;
				int roomNum = Manage.levelRangeBegin[categ];
				string tenSign = string.Empty;
				// roomNum keeps the value from before this increment, so the counter now points at
				// the room for next time.
				Manage.levelRangeBegin[categ]++;
							

				bool endFlag = false;
				if (categ == 0 || categ == 3)
				{
					tenSign = "10";
				}
				
				if (Manage.levelRangeBegin[categ] > Manage.levelRangeMax[categ])
				{
					endFlag = true;
				}
				if (endFlag || Manage.levelRangeBegin[categ] < 1) Manage.levelRangeBegin[categ] = 0;

				string zTag = string.Empty;
				if (categ == 3)
				{
					zTag = "z";
				}
				
				// Categories 0 and 3 get a 10 prefix and category 3 a z suffix: category 3 with
				// roomNum 2 gives room_102z, and category 1 with roomNum 4 gives room_4.
				string lvl = "room_" + tenSign + roomNum + zTag;
				
				CheckForEnoughJumpBoost(categ, roomNum);
				
				
				// The intertitle scene reads this name and loads it after its caption.
				Manage.nextLevel = lvl;
				
				
				Manage.startPos = transform.position;
			
				CardHandle.PublicCleanChildren ();
				CardHandle.togglePick = null;
				for (int i = 0; i < Globe.doorAmbienceList.Count; i++)
				{
					LoadAnswers.PublicOneSoundVolume (0, -0.004f, 0,Globe.doorAmbienceList[i], true);
				}

				Application.LoadLevel ("intertitleA");
				
			}
		}
		
		if (other.name.Contains("door_chapter")) {
			for (int i = 0; i < Globe.doorAmbienceList.Count; i++)
			{
				LoadAnswers.PublicOneSoundVolume (0, -0.004f, 0,Globe.doorAmbienceList[i], true);
			}
			
			// An available chapter door sets the chapter and raises the reset flag before the
			// score scene.
			if (other.transform.parent.name.Contains("doorlastHold"))
			{
				CardHandle.PublicCleanChildren ();
				Manage.currentFigureName = "The Person Who is Never Coming Back"; 
				Manage.currentCategory = 4;
				Manage.currentFigureID = 300;
				Application.LoadLevel ("room_Alast");
				
			}
			else if (other.transform.parent.GetComponent<DoorChapter>().available) 
			{
				int chap = other.transform.parent.GetComponent<DoorChapter>().myChapter;
				Globe.chapter = chap;
				Globe.resetFlag = true;
				CardHandle.PublicCleanChildren ();
				Application.LoadLevel ("circle_score");
			}
		
		}
	}
	

}
