/*
 * Runs the end-of-game slideshow. Start picks up to ten of the player's recorded encounters from
 * Globe.encounterList into encounterListEdited: two random category-0 ones, up to four random
 * category-1/2 ones, then the last four of the category-3 group. It also sets up the camera, the
 * fade overlay and the text objects. For each slide, the SetAllUp coroutine asks Evaluation for a
 * sentence comparing the player's answer with other players' totals, shows the player's own
 * response in the speech bubble, then advances encounterStepThrough. Update counts frame-scaled
 * ticks and, after a timeout or a key press, either calls PrepareNext for the next slide or starts
 * the credits once it reaches an empty slot. encounterStepThrough is the shared cursor read by
 * Evaluation, FixGrammar, TimeCompare and HandleMatch, so they must run before SetAllUp increments
 * it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic; //List
using System.Globalization; //TimeComparison stuff
using System.Threading; //comparison stuff - Adding a namespace indicated by the using Keyword 

public class Movie : MonoBehaviour {
	
	GameObject aCamera;
	GameObject bubble, guiResponse, guiBigBlack;
	/// <summary>
	/// Index of the slide being shown; SetAllUp reads it before incrementing, so during Evaluation
	/// it equals the slide number 0 to 9 that the switch cases expect.
	/// </summary>
	int encounterStepThrough;
	/// <summary>
	/// Sprite names of category 1 and 2 encounters, filled in Start; Movie_FigureMany removes
	/// entries from the front of this list as it assigns clips to its figures.
	/// </summary>
	public List<string> movieFiguresList=new List<string>();
	/// <summary>
	/// Slides in play order; slots past the chosen encounters stay null, and Update treats the
	/// first null slot as the end of the movie.
	/// </summary>
	EncounterObject[] encounterListEdited=new EncounterObject[30];
	tk2dTextMesh bubbleSayText;
	/// <summary>
	/// countToNext is a tick counter that Update advances by about 60 per second; values at or
	/// above 9999 freeze the slide logic.
	/// </summary>
	float cameraOriginal, countToNext;
	/// <summary>
	/// tendToBeNiceFlag lets the tendency remark appear at most once; someEncountersGood is false
	/// only when, in amazon mode, no encounter carries a date, and then no slides are built.
	/// </summary>
	bool tendToBeNiceFlag=false, someEncountersGood=false;
	GameObject[] guiBorders=new GameObject[4];
	
	void Start () {
		// With no name entered, the name prompt is pushed far off and the other text is moved
		// aside.
		if(Globe.noName){
			GameObject.Find("TypeYourFirstName").transform.Translate(999999,9999,0);
			GameObject.Find("SayThat").transform.Translate(100,0,0);
		}
		
		LoadAnswers.PublicOneSoundVolume(0.02f, -0.5f, 0.0f, Globe.windSound, false);
		// On replays the first music track is silenced; the very first play keeps it.
		if(!Globe.totalFirstTime && Globe.music[0]!=null){Globe.music[0].GetComponent<AudioSource>().volume=0;}
		HideCards();
		// Category 1 and 2 encounters supply figure sprites for the crowd, and category 2 ones are
		// also queued in Globe.encounterTweets.
		for(int i=0; i<Globe.encounterCount; i++){
			EncounterObject resp=Globe.encounterList[i];
			if(resp.myCategory.ToString()=="1" || resp.myCategory.ToString()=="2"){movieFiguresList.Add(resp.mySprite);}
			if(resp.myCategory.ToString()=="2"){Globe.encounterTweets.Add(resp);}
		}
		
		
		
		
		
		
		
		
		encounterStepThrough=0;
		//sorting
		//need nonTweets first, tweets then nonTweets, then triumphs, with restrictions
		int counting=0;
		int countingIndex=0;
		// In amazon mode an encounter counts only if it has an example player date, and a single
		// dated encounter is enough to go on building slides.
		if(Manage.online=="amazon"){
			for(int i=0; i<Globe.encounterCount; i++){
				if(Globe.encounterList[i].examplePlayerDate!=string.Empty && Globe.encounterList[i].examplePlayerDate!=null){
						someEncountersGood=true;
				}
			}
		}else{
			someEncountersGood=true;
		}
		if(someEncountersGood){
		List<EncounterObject> still=new List<EncounterObject>();
		List<EncounterObject> tweet=new List<EncounterObject>();
		List<EncounterObject> triump=new List<EncounterObject>();
		// a, b and c count categories 0, 1 to 2 and 3; the loops below take index ranges 0..a,
		// a..a+b and a+b..a+b+c by position, so Globe.encounterList must already be grouped in
		// that category order.
		int a=0, b=0, c=0;
		for(int i=0; i<Globe.encounterCount; i++){
			if(Globe.encounterList[i].myCategory==0){a+=1;}
			if(Globe.encounterList[i].myCategory==1 || Globe.encounterList[i].myCategory==2){b+=1;}
			if(Globe.encounterList[i].myCategory==3){c+=1;}
		}
		for (int i=0; i<a; i++){//name it Still because those are the non-tweet visions - add all still vison to one list
			if(countingIndex<Globe.encounterCount){// now there's an overflow problem where the pieces don't add up
				bool go=true;
				if(Manage.online=="amazon"){
					if(Globe.encounterList[i].examplePlayerDate==string.Empty || Globe.encounterList[i].examplePlayerDate==null){
						go=false;
					}
				}
				// In amazon mode an undated encounter is logged and left out of its group.
				if(!go){
					print ("bad date when sorting first group: "+Globe.encounterList[i].myFigure);
				}else{
					still.Add (Globe.encounterList[i]);
				}
			}
			countingIndex+=1;
		}
		for (int i=a; i<a+b; i++){
			if(countingIndex<Globe.encounterCount){
				bool go=true;
				if(Manage.online=="amazon"){
					if(Globe.encounterList[i].examplePlayerDate==string.Empty || Globe.encounterList[i].examplePlayerDate==null){
						go=false;
					}
				}
				if(!go){
					print ("bad date when sorting middle group: "+Globe.encounterList[i].myFigure);
				}else{
					tweet.Add (Globe.encounterList[i]);
				}
			}
			countingIndex+=1;
		}
		for (int i=a+b; i<a+b+c; i++){
			if(countingIndex<Globe.encounterCount){
				bool go=true;
				if(Manage.online=="amazon"){
					if(Globe.encounterList[i].examplePlayerDate==string.Empty || Globe.encounterList[i].examplePlayerDate==null){
						go=false;
					}
				}
				if(!go){
					print ("bad date when sorting last group: "+Globe.encounterList[i].myFigure);
				}else{
					triump.Add (Globe.encounterList[i]);
				}
			}
			countingIndex+=1;
		}
		// The last recorded encounter is appended to triump whatever its category; when it is
		// dated it becomes the final slide, and c grows by one so the limit below still admits it.
		int miscIndex=Globe.encounterCount-1;
		bool keepLast=true;
		if(Manage.online=="amazon"){
			if(Globe.encounterList[miscIndex].examplePlayerDate==string.Empty || Globe.encounterList[miscIndex].examplePlayerDate==null){
				keepLast=false;
			}
		}
		if(!keepLast){
			print ("bad date when sorting very last figure: "+Globe.encounterList[miscIndex].myFigure);
		}else{
			triump.Add (Globe.encounterList[miscIndex]);
			c+=1;
		}
		
		// Example: with 5 still, 7 tweet and 3 triump entries plus the appended last one, slots 0
		// to 1 get two random stills, 2 to 5 get four random tweets, and 6 to 9 get the four
		// triumphs in list order, for ten slides.
		int randomEncounter=0;
		for (int i=0; i<2; i++){//for first part, the first 2
			if(counting<a && still.Count>0){
				// The int overload of Random.Range excludes the maximum, so the index is always
				// valid, and removing the pick prevents repeats.
				randomEncounter=UnityEngine.Random.Range(0, still.Count);
				encounterListEdited[counting]=still[randomEncounter];
				still.Remove(still[randomEncounter]);
				counting+=1;
			}
		}
		int stillLimit=tweet.Count;//all the tweets or 4, whichever is least
		if(stillLimit>4){stillLimit=4;}
		for (int i=0; i<stillLimit; i++){//second part
			if(counting<a+b){
				randomEncounter=UnityEngine.Random.Range(0, tweet.Count);
				encounterListEdited[counting]=tweet[randomEncounter];
				tweet.Remove(tweet[randomEncounter]);
				counting+=1;
			}
		}
		// Only the last four triump entries are used, in stored order rather than shuffled.
		int limit=triump.Count-4;
		if(limit<0){limit=0;}
		for (int i=limit; i<triump.Count; i++){//4 targeted encounters at end
			if(counting<a+b+c){
				encounterListEdited[counting]=triump[i];
				counting+=1;
			}
		}
		}else{
			print ("start with bad encounters");
		}
		aCamera=GameObject.Find("Main_Camera");
		cameraOriginal=aCamera.GetComponent<Camera>().orthographicSize;
		// guiBigBlack is scaled past the screen and set to opaque gray; SetAllUp attaches a
		// FadeDown to it on every slide.
		guiBigBlack=GameObject.Find("guiBigBlack");
		guiBigBlack.transform.position=new Vector3(0.5f, 0.5f, 40);
		guiBigBlack.transform.localScale=new Vector3(2f, 2f, 1f);
		guiBigBlack.GetComponent<GUITexture>().color=new Color(0.5f, 0.5f, 0.5f, 1);
		guiBorders[0]=GameObject.Find("guiBorderT");
		guiBorders[1]=GameObject.Find("guiBorderB");
		guiBorders[2]=GameObject.Find("guiBorderL");
		guiBorders[3]=GameObject.Find("guiBorderR");
		for (int i=0; i<4; i++){
			guiBorders[i].GetComponent<GUITexture>().color=new Color(0.5f, 0.5f, 0.5f, 1);}
		guiResponse=GameObject.Find("guiResponse");
			// Font size follows screen width; for example, 1920 pixels gives 43.
			guiResponse.GetComponent<GUIText>().fontSize=(int)(Screen.width/44d);
		guiResponse.GetComponent<GUIText>().text=string.Empty;
		GameObject bubbleSay=GameObject.Find("bubblePresentText");
			bubbleSayText=bubbleSay.GetComponent<tk2dTextMesh>();
		// The first slide is set up with no delay.
		StartCoroutine(SetAllUp(0));
	}
	
	/// <summary>
	/// Shows the slide at encounterStepThrough after waitTime seconds, then moves the cursor on.
	/// With no usable encounters it only fades and sets countToNext to 1001, past the 590
	/// threshold, so the next Update goes straight to the credits.
	/// </summary>
	IEnumerator SetAllUp(float waitTime){
		yield return new WaitForSeconds(waitTime);
		
		guiBigBlack.AddComponent<FadeDown>();guiBigBlack.GetComponent<FadeDown>().InitIt (0.03f, 0, 1, 0.5f);
		
		if(!someEncountersGood){//dud data
			print ("all bad returns");
			countToNext=1001;
		}else{
		
		// Int overload: a whole zoom offset from 2 to 17 is added to the starting orthographic
		// size.
		float cameraAdjust=UnityEngine.Random.Range(2, 18);
		aCamera.GetComponent<Camera>().orthographicSize=cameraOriginal+cameraAdjust;
			// Evaluation has to run before the increment at the end, because it reads the current
			// slide through encounterStepThrough.
			guiResponse.GetComponent<GUIText>().text=this.Evaluation();
		Globe.UpdateTextReport( guiResponse.GetComponent<GUIText>().text);
		string answer=encounterListEdited[encounterStepThrough].myResponse;
		
		// Categories above 1 get their tense rewritten by CardHandle.TenseFix, except when the
		// feeling is 2.
		if(encounterListEdited[encounterStepThrough].myCategory>1 && encounterListEdited[encounterStepThrough].myFeeling!=2){//if tweet, fix tense
			
		
			answer=CardHandle.TenseFix(answer);
			
		}
			answer=answer.Replace("\n", " ");//bubble only allows one return
		
		bubbleSayText.text=answer;
			bubbleSayText.Commit();
		// Red stays at 0.5, while green and blue each take one of 0.4 to 0.8 in steps of 0.1.
		aCamera.GetComponent<Camera>().backgroundColor=new Color(0.5f, UnityEngine.Random.Range(4, 9)*0.1f,  UnityEngine.Random.Range(4, 9)*0.1f);
		
		// From the second slide on, a_hold (the object Movie_avatar scrolls) is shifted 400 units
		// left.
		if(encounterStepThrough>0)
			GameObject.Find("a_hold").transform.Translate(-400, 0, 0);
		
		encounterStepThrough+=1;
		
		}//for dud data
	}
	
	void Update () {
		// Scaling by deltaTime*60 makes the count frame-rate independent: 100 is about 1.7 seconds
		// and 590 about 10 seconds.
		countToNext+=Time.deltaTime*60;
		if(countToNext<9999){
		// After the first 100 ticks, any key except Escape while menuGui is -1 sets the counter to
		// 2000, so the slide advances at once.
		if(Input.anyKeyDown && !Input.GetKeyDown(KeyCode.Escape) && MenuGui.menuGui==-1 && countToNext>100){
			countToNext=2000;
		}
		if(countToNext>590){
			// A null slot or missing data ends the movie. countToNext becomes 12000 (integer
			// 9000*4/3), which is above 9999, so this block stops running.
			if(encounterListEdited[encounterStepThrough]==null || !someEncountersGood){
			GameObject intertitle=GameObject.Find("Intertitle");
			intertitle.transform.parent.GetComponent<Camera>().depth=100; //to make sure it's on top
			intertitle.GetComponent<Credits>().PublicDoCredits();
			countToNext=9000*4/3;
			print ("move to credits");
			}else{
			countToNext=0;
			PrepareNext();
			
			}
		}
		}
		// With cheat keys on, T jumps to the twitter scene when tweets exist in amazon mode,
		// otherwise to theEnd. Application.LoadLevel takes effect after this frame, so the wind
		// sound setup below still runs.
		if (Input.GetKeyDown (KeyCode.T) && Globe.cheatKeysOn)
		{		
			if(Globe.encounterTweets.Count>0 && Manage.online=="amazon"){
				Application.LoadLevel("twitter");
			}else{
				Application.LoadLevel("theEnd");
			}
			if(Globe.windSound==null){
				Globe.windSound= (GameObject) Instantiate(Resources.Load("windObject"));		
			}
			
			Globe.windSound.GetComponent<AudioSource>().Play();
			Globe.windSound.GetComponent<AudioSource>().volume=0;
			LoadAnswers.PublicOneSoundVolume(0.02f, 0.0015f, 0.3f, Globe.windSound, false);
			LoadAnswers.PublicOneSoundVolume(0, -0.0035f, 0.0f, Globe.endMusic, false);
			
		}
	}
	/// <summary>
	/// Adds a FadeUp to guiBigBlack and gives it one second before SetAllUp swaps in the next
	/// slide's content.
	/// </summary>
	void PrepareNext(){
		guiBigBlack.AddComponent<FadeUp>();guiBigBlack.GetComponent<FadeUp>().InitIt (0.03f, 0, 1, 0.5f, 1);
		float waitToAllowVisionToRun=1;
		StartCoroutine(SetAllUp(waitToAllowVisionToRun));
	}
	/// <summary>
	/// Builds the comparison sentence for the current slide from crowd totals. In amazon mode these
	/// come from the encounter's own figureFeelingTypeTotals and numberStatementToFigure; otherwise
	/// they come from Globe.figureFeelings indexed by figureID, an int[3] of per-feeling counts.
	/// </summary>
	string Evaluation(){
		string response=string.Empty;
		int playerFeelingExpressed=encounterListEdited[encounterStepThrough].myFeeling;
		EncounterObject encounter=encounterListEdited[encounterStepThrough];
		string thisEncountersStatementID=encounter.uniqueID;//could just use this instead of encuonterStepThrough
		string examplePlayerName=encounter.examplePlayerName;
		string examplePlayerDate=encounter.examplePlayerDate;
		int nameNumAtGoogleQuestion=1;
		nameNumAtGoogleQuestion=encounter.figureID;
		// figureTotal sums the three feeling counts for this figure, and feelingTypeTotal below is
		// the count for the feeling the player chose.
		int[] figureTypeTotal=new int[3];
		int figureTotal=0;
		if(Manage.online=="amazon"){
		for (int i=0; i<figureTypeTotal.Length; i++){
			figureTypeTotal[i]=encounter.figureFeelingTypeTotals[i];
			figureTotal+=figureTypeTotal[i];
		}
		}else{
			print ("figureID: "+nameNumAtGoogleQuestion+"  - "+Globe.figureFeelings[nameNumAtGoogleQuestion]);
			for (int chec=0; chec<3; chec++){
				if(Globe.figureFeelings[nameNumAtGoogleQuestion]!=null){
				figureTotal+= ((int[])Globe.figureFeelings[nameNumAtGoogleQuestion])[chec];
				}else{
					Globe.UpdateTextReport("bad figureID bad at figureTotal");//usuall refrun
				}
			}
		}
		
		float feelingTypeTotal=0;
		if(Manage.online=="amazon"){
		feelingTypeTotal=figureTypeTotal[playerFeelingExpressed];
		}else{
			if(Globe.figureFeelings[nameNumAtGoogleQuestion]!=null){
				feelingTypeTotal=((int[])Globe.figureFeelings[nameNumAtGoogleQuestion])[playerFeelingExpressed];//should only happen if error
			}else{
				Globe.UpdateTextReport("figureID bad at feelingTotal");
			}
		}
		
		int numThisStatement; //number of people who said this for this figure
		if(Manage.online=="amazon"){numThisStatement=encounter.numberStatementToFigure;}else{
			// Offline, the statement count is taken as a tenth of the feeling count; for example,
			// 45 gives 4.
			numThisStatement=(int)(feelingTypeTotal/10);
			if(feelingTypeTotal==2){numThisStatement=(int)(feelingTypeTotal/110);}
		}
		string blurb=string.Empty;//extra about names for amazon with example people
		// The name blurb is added only in amazon mode, and only for names other than "null",
		// "none", empty or a single space.
		if(examplePlayerName!="null" && examplePlayerName!=string.Empty && examplePlayerName!="none" && examplePlayerName!= " "  && Manage.online=="amazon"){blurb="\nOne of them was named "+examplePlayerName+".";}
		string word=WordForFeeling(playerFeelingExpressed, encounterListEdited[encounterStepThrough].myNum);
		string becareful=string.Empty;
		// FixGrammar rewrites myFigure before any sentence below uses it, so responses show the
		// third-person figure name.
		FixGrammar(encounterStepThrough);
		
		// Slide 0 reports the exact statement count and slides 3, 6 and 9 the feeling count.
		// Slides 1, 4 and 7 give the feeling's share. Slides 2, 5 and 8 give a dated example
		// person for categories 1 and 2, or the statement's share otherwise. Any other step leaves
		// response empty.
		switch(encounterStepThrough){
			case 0:
				string statementReport="case "+encounterStepThrough+". Num this statement to "+encounterListEdited[encounterStepThrough].myFigure+":"+numThisStatement+" player expressed:"+playerFeelingExpressed+" total to that figure:"+figureTotal+" statement:"+encounter.myResponse+" statmentID:"+encounter.statementID;
				Globe.UpdateTextReport(statementReport);
				response=numThisStatement+" out of "+figureTotal+" people said that to "+encounterListEdited[encounterStepThrough].myFigure+"."+blurb;
			break;
			case 3:
			case 6:
			case 9:
				string feelingReport="case "+encounterStepThrough+". Feeling -"+playerFeelingExpressed+"- this many times: "+feelingTypeTotal+" to "+encounterListEdited[encounterStepThrough].myFigure+". Figure total: "+figureTotal;
				Globe.UpdateTextReport(feelingReport);
				response=feelingTypeTotal+" out of "+figureTotal+" people said something "+WordForFeeling(playerFeelingExpressed,encounterListEdited[encounterStepThrough].myNum)+" to "+encounterListEdited[encounterStepThrough].myFigure+"."+blurb;
			break;
			case 1: case 4: case 7:
				string howMany="Not many people";
				// Example: 40 of 100 is 0.4, above 0.3, giving "Most people"; a figureTotal of 0
				// yields Infinity or NaN from this float division.
				float percentOfOthers=feelingTypeTotal/figureTotal;
				if(percentOfOthers>0.3){
					howMany="Most people";
				}
				string feelingShareReport="case "+encounterStepThrough+". Num of this feeling:"+feelingTypeTotal+". Total encounters for "+encounterListEdited[encounterStepThrough].myFigure+":"+figureTotal+" statement:"+encounter.myResponse+" statmentID:"+encounter.statementID;
				Globe.UpdateTextReport(feelingShareReport);
				response=howMany+" said something "+word+" to "+encounterListEdited[encounterStepThrough].myFigure+".";
				becareful=word;
			break;
			case 2: case 5: case 8:
			
			if(encounter.myCategory==1 || encounter.myCategory==2){
				string howLong=this.TimeCompare(examplePlayerDate);
				string howBad=string.Empty;
				if(playerFeelingExpressed<2){
					// For nice or hateful answers, card numbers 7 to 9 add "very " and 10 or above
					// add "extremely ".
					if(encounterListEdited[encounterStepThrough].myNum>6){howBad="very ";}
					if(encounterListEdited[encounterStepThrough].myNum>9){howBad="extremely ";}
					}
				response=" also said something "+howBad+word+" to "+encounterListEdited[encounterStepThrough].myFigure+".";
					string person="someone";
					// The named form needs amazon mode, a real name and at least one matching
					// statement.
					if(examplePlayerName!="null" && examplePlayerName!=string.Empty && examplePlayerName!="none" && numThisStatement>0  && Manage.online=="amazon"){person="someone named "+examplePlayerName+" also";}
				response=howLong+person+response;
				string dateReport="case "+encounterStepThrough+", ch 2,3. Player expressed to "+encounterListEdited[encounterStepThrough].myFigure+":"+word+" pastDate:"+examplePlayerDate+" curDate:"+DateTime.UtcNow.ToString().Substring(0,10)+" statement:"+encounter.myResponse+" statmentID:"+encounter.statementID;
				Globe.UpdateTextReport(dateReport);
				becareful=word;
				
			}else{
				howMany="Not that many people";
				// Example: 12 of 30 is 0.4, so the sentence says "Many people".
				float percentSaidThat=(float)numThisStatement/(float)figureTotal;
				if(percentSaidThat>0.3){
					howMany="Many people";
				}
				string statementShareReport="case "+encounterStepThrough+", ch 1,4. Num this statement to "+encounterListEdited[encounterStepThrough].myFigure+":"+numThisStatement+" total to figure:"+figureTotal+" otherSaid:"+percentSaidThat+" statement:"+encounter.myResponse+" statmentID:"+encounter.statementID;
				Globe.UpdateTextReport(statementShareReport);
				response=howMany+" said that to "+encounterListEdited[encounterStepThrough].myFigure+".";
			}
			break;//as statement
		}
		
		// Replaces the whole sentence, once per movie, on a slide that set becareful (1, 4, 7, or
		// a dated 2, 5, 8), when the player's feeling matches their overall tendency from
		// FeelingIsStrong.
		if(becareful!=string.Empty && !tendToBeNiceFlag && playerFeelingExpressed==FeelingIsStrong()){
			tendToBeNiceFlag=true;
			string optionalAddition="Players tend to be nice, ";
			string ifSameAsPreviousFeeling="but you were often "+word+".";
			if(playerFeelingExpressed==0){
				ifSameAsPreviousFeeling="and you were as well.";
			}
			response=optionalAddition+ifSameAsPreviousFeeling;
		}
		return response;
	}
	
	/// <summary>
	/// Parses length characters from start as an int and logs the result; a failed parse returns 0,
	/// because TryParse sets the out value to 0.
	/// </summary>
	int DatePiece(string date, int start, int length){
		int piece=0;
		if(int.TryParse(date.Substring(start, length), out piece)){
		Globe.UpdateTextReport("parse date works: "+piece);
		}else{
		Globe.UpdateTextReport("parse date fails: "+piece);
		}
		return piece;
	
	}
	/// <summary>
	/// Picks a time phrase for a dated example. Slide position gives the fallback: "Recently ",
	/// then "A while back " after step 2 and "The other day " after step 5. In amazon mode the date
	/// fields may override it.
	/// </summary>
	string TimeCompare(string examplePlayerDate){
		//MakeDates are like "2016-10-17T13:12:35Z"
		Globe.UpdateTextReport("how is this nonconverted time? "+DateTime.UtcNow.ToString()+" exampleplayerdate: "+examplePlayerDate);
		string howLong="Recently ";
		if(encounterStepThrough>2){
			howLong="A while back ";
		}
		if(encounterStepThrough>5){
			howLong="The other day ";
		}
		if(examplePlayerDate!=string.Empty && examplePlayerDate!=null && Manage.online=="amazon"){
		// The invariant culture makes DateTime.ToString give MM/dd/yyyy HH:mm:ss, while the
		// example date is ISO. So curDay and examDay hold months, curHour and exampleHour hold
		// days, and curMonth and exampMonth hold two-digit years. The culture stays set on this
		// thread afterwards.
		Thread.CurrentThread.CurrentCulture=new CultureInfo("");
		string currentDateString=DateTime.UtcNow.ToString();
		int curDay=DatePiece(currentDateString, 0, 2);
		int examDay=DatePiece(examplePlayerDate, 5, 2);
		int curHour=DatePiece(currentDateString, 3, 2);
		int exampleHour=DatePiece(examplePlayerDate, 8, 2);
		
		int curMonth=DatePiece(currentDateString, 8, 2);
		int exampMonth=DatePiece(examplePlayerDate, 2, 2);
		
		// Example: now 10/19/2016 and example 2016-10-17. Months 10 and 10 match and years 16 and
		// 16 match; the gap of 2 is under 4 but not under 2, giving "A couple of days ago ".
		int changeDay=curDay-examDay;
		if(changeDay!=0){//not same day
			// When the months differ and the example's two-digit year exceeds 11, the phrase names
			// the example's month.
			if(exampMonth>11){//too long ago
				howLong="Back in "+CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(examDay)+" ";//propbably an error here with overflow into next month, but rare enough stop coding
			}
		}else{//same day
			if(curMonth==exampMonth){//used to be shorter than day, now is same day but not this day
				howLong="Recently ";
				int changeHour=curHour-exampleHour;
				if(changeHour<4){howLong="A couple of days ago ";}
				if(changeHour<2){howLong="Yesterday ";}
				if(curHour==exampleHour ){
				howLong="Earlier today ";
				
				}
			}
		}
		
		}else{
		}
		return howLong;
	}
	/// <summary>
	/// Produces a plausible sentence without server data: step modulo 3 picks the form, HandleMatch
	/// decides whether the answer counts as common, and the numbers are random ranges around fixed
	/// bases.
	/// </summary>
	string EvaluationOffline(){
		string response=string.Empty;
		bool isStateOfTheHeart=this.HandleMatch();
		int playerFeelingExpressed=encounterListEdited[encounterStepThrough].myFeeling;
		int feelingType=encounterStepThrough%3;
		FixGrammar(encounterStepThrough);
		//first spoke, second spoke, last, first book, second book (bad rainer), last book
		switch(feelingType){
			case 0:
				int numThisStatement=0;//number of people who said this for this figure
				int figureTotal=3000;
				if(isStateOfTheHeart){
					numThisStatement=50;
					figureTotal=1100;
				}
				if(playerFeelingExpressed==2){numThisStatement=5;}
				string blurb=string.Empty;
				if(encounterStepThrough==3){blurb=" One of them was named Joe.";}
				// The int Random.Range excludes its maximum; for example, with a match this gives
				// 52 to 57 out of 1155 to 1299.
				response=UnityEngine.Random.Range(numThisStatement+2, numThisStatement+8)+" out of "+UnityEngine.Random.Range(figureTotal+55, figureTotal+200)+" people said that to "+encounterListEdited[encounterStepThrough].myFigure+"."+blurb;
			break;
			case 1:
				string howMany="Not that many people";
				if(isStateOfTheHeart){
					if(playerFeelingExpressed<2)
						howMany="Many people";
				}
				response=howMany+" said that to "+encounterListEdited[encounterStepThrough].myFigure+".";//as statement
			break;
			case 2:
				int cardNum=encounterListEdited[encounterStepThrough].myNum;
				string what="nice";
				if(playerFeelingExpressed==1){
					what="hateful";
					if(cardNum<4){what="unkind";}
					}
				if(playerFeelingExpressed==2){what="wise";}
				string another="Few people";
				if(isStateOfTheHeart){another="Many other people";}
				// For nice or hateful answers a placeholder name is used, switching to "Yesterday
				// someone also" from step 5 on.
				if(playerFeelingExpressed<2){another="Someone named Ann also";if(encounterStepThrough>=5){another="Yesterday someone also";}
				}else{
				}
				string howBad=string.Empty;
				if(playerFeelingExpressed<2){
					if(cardNum>6){howBad="very ";}
					if(cardNum>9){howBad="extremely ";}
				}
				response=" said something "+howBad+what+" to "+encounterListEdited[encounterStepThrough].myFigure+".";
				response=another+response;//have to make this temp data feminine
				// When the placeholder name appears, the pronouns and the verb "See" in the
				// rewritten figure name are switched to feminine singular forms.
				if(response.Contains(" Ann ")){
					response=response.Replace("Their ", "Her ");
					response=response.Replace("They ", "She ");
					response=response.Replace(" See", " Sees");
				}
			break;//as statement
		}
		return response;
	}
	/// <summary>
	/// Decides whether the answer counts as common. For figure names containing one of a fixed set
	/// of fragments, only feeling 1 matches. Otherwise feeling 0 matches one time in three (two in
	/// three for category 3), feeling 1 never matches, and feeling 2 always does.
	/// </summary>
	bool HandleMatch(){
		bool isStateOfTheHeart=true;
		int category=encounterListEdited[encounterStepThrough].myCategory;
		int playerFeelingExpressed=encounterListEdited[encounterStepThrough].myFeeling;
		string figureName=encounterListEdited[encounterStepThrough].myFigure;
		if(figureName.Contains("Jong-un") || figureName.Contains("Genghis") || figureName.Contains("Augusto") || figureName.Contains("Heston") || figureName.Contains("Himmler") || figureName.Contains("Mother") || figureName.Contains("Osama")|| figureName.Contains("Griffith")|| figureName.Contains("Riefenstahl")){
			if(playerFeelingExpressed!=1){
				isStateOfTheHeart=false;
			}
		}else if(playerFeelingExpressed==0){
			isStateOfTheHeart= (Mathf.Floor(UnityEngine.Random.Range(1, 4))==1);
			if(category==3){//game over - assigned a statement, no positive matches
				isStateOfTheHeart= (Mathf.Floor(UnityEngine.Random.Range(1, 4))>1);
			}
		}else if(playerFeelingExpressed==1){
			isStateOfTheHeart=false;
		}
		return isStateOfTheHeart;	
	}
	/// <summary>
	/// Rewrites the second-person figure name to third person and removes line breaks, storing the
	/// result back in encounterListEdited. "You " becomes "Themselves " in names containing "10
	/// Years" and "They " elsewhere.
	/// </summary>
	void FixGrammar(int encounterStepThrough){
		string figureName=encounterListEdited[encounterStepThrough].myFigure;
		figureName= figureName.Replace("Your ","Their ");
		if(figureName.Contains("10 Years")){
			figureName= figureName.Replace("You ","Themselves ");
		}else{
		figureName= figureName.Replace("You ","They ");
		}
		figureName= figureName.Replace("Your Parents \nWhen They Were Your Age","Their Parents \nWhen They Were Their Age");
		figureName= figureName.Replace("\n","");
		encounterListEdited[encounterStepThrough].myFigure=figureName;
	}
	/// <summary>
	/// Maps feeling 0 to "nice", 2 to "wise" and 1 to "hateful", softened to "unkind" below card
	/// number 4; for example, feeling 1 with card 3 gives "unkind".
	/// </summary>
	string WordForFeeling(int playerFeelingExpressed, int cardNum){
		string what="nice";
			if(playerFeelingExpressed==1){
				what="hateful";
				if(cardNum<4){what="unkind";}
				}
		if(playerFeelingExpressed==2){what="wise";}
		return what;
	}
	
	/// <summary>
	/// Finds the player's dominant feeling over the first 30 slots of Globe.encounterList. It
	/// returns 2 when wise answers make up at least 55% of non-null entries, else 1 if hateful
	/// outnumber nice, else 0. Example: 11 wise of 20 is 0.55, giving 2; with no entries the share
	/// is NaN and the counts tie at zero, giving 0.
	/// </summary>
	int FeelingIsStrong(){
		int[] whichFeeling=new int[3];
		float totalUps=0;
		float percentageForStrongness=0.55f;
		for(int i=0; i<30; i++){
			EncounterObject resp=Globe.encounterList[i];
			if(resp!=null){
				whichFeeling[resp.myFeeling]+=1;//player feeling expressed as resp.myFeeling = 0, 1, 2
				totalUps+=1;
			}
		}
		int result=0;
		if(whichFeeling[2]/totalUps>=percentageForStrongness){
			result=2;
		}else if(whichFeeling[1]>whichFeeling[0]){
			result=1;
		}
		return result;
	}
	

	/// <summary>
	/// Loads the named scene after waitTime seconds.
	/// </summary>
	IEnumerator CallLoadLevel(float waitTime, string level){
		yield return new WaitForSeconds(waitTime);
		Application.LoadLevel(level);
	}
	
	/// <summary>
	/// Moves every non-null card in CardHandle.theCards (up to Globe.feelingCount entries per
	/// feeling row) and the three inventory slots 1000 units along negative z.
	/// </summary>
	void HideCards(){
		for(int t=0; t<3; t++){
			for(int u=0; u<Globe.feelingCount[t]; u++){
				if(CardHandle.theCards[t, u]!=null){
					CardHandle.theCards[t, u].transform.Translate(0,0,-1000);
		}}}
		if(CardHandle.inventory[0]!=null){
			CardHandle.inventory[0].transform.Translate(0,0,-1000);}
		if(CardHandle.inventory[1]!=null){
			CardHandle.inventory[1].transform.Translate(0,0,-1000);}
		if(CardHandle.inventory[2]!=null){
			CardHandle.inventory[2].transform.Translate(0,0,-1000);}
	}
	

}
