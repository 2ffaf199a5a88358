using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The chapter score, the stairway of doors, the intertitle, a room with a figure and the conversation rooms
public class StairwayRoomTests
{
	// a figure's door (there are two runs of packages: the nearer one)
	static GameObject DoorOf(int figure)
	{
		// There are two runs of packages, so the door nearest the body is taken.
		Vector3 body = GameObject.Find("capsule_controller").transform.position;
		return Object.FindObjectsOfType<Door>().Where(d => d.myID0 == figure)
			.OrderBy(d => Vector3.Distance(d.transform.position, body)).First().gameObject;
	}

	static GameObject ChapterDoor(int chapter)
	{
		// Chapter doors placed at x below -1000 are skipped.
		DoorChapter hold = Object.FindObjectsOfType<DoorChapter>().First(d => d.myChapter == chapter && d.transform.position.x > -1000f);
		return hold.transform.Find("door_chapter").gameObject;
	}

	static void Enter(GameObject thing)
	{
		Game.Touch(thing);
		Game.Wait(2);
	}

	// through each next chapter door and its circle_score, back to the stairs
	static void ToChapter(int chapter)
	{
		// Each pass relies on the door raising Globe.chapter by one; Space skips circle_score's
		// count.
		while (Globe.chapter < chapter)
		{
			Enter(ChapterDoor(Globe.chapter + 1));
			Game.Wait(40);
			Game.Press(KeyCode.Space);
			Game.Wait(2);
		}
	}

	// a figure's door, its intertitle skipped by a key, the room
	static void ToRoom(int figure)
	{
		Enter(DoorOf(figure));
		Game.Wait(40);
		Game.Press(KeyCode.Space);
		Game.Wait(5);
	}

	// the body reaches the figure; Space through the greetings to the open inventory
	static void ToInventory()
	{
		Game.Touch(GameObject.Find("goal(Clone)"));
		// Inventory opens at state 6; Space is pressed until then, with 80 frames between presses
		// for each greeting.
		while (Globe.state < 6f)
		{
			Game.Wait(80);
			Game.Press(KeyCode.Space);
		}
		Game.Wait(2);
	}

	// The chapter's count, then the stairs after the tally and load delays
	[Fact]
	public void CircleScoreShowsTheCountThenLoadsTheStairway()
	{
		Game.ToCards();
		Game.Press(KeyCode.DownArrow);
		Game.Press(KeyCode.Space);
		Game.Wait(1);
		Assert.Equal("circle_score", Application.loadedLevelName);
		Assert.Contains("[text] starScore: 0/10 door collectables until the next set.", Game.Shown);
		// The stairway loads between frame 591 and frame 602 of circle_score.
		Game.Wait(590);
		Assert.Equal("circle_score", Application.loadedLevelName);
		Game.Wait(12);
		Assert.Equal("stairway1", Application.loadedLevelName);
		Game.NoErrors();
	}

	// The doors labelled from the figure data open once the player has moved; a figure door leads through
	// intertitleA; back on the stairs (after the room and the cards) its door is greyed and blocked
	[Fact]
	public void StairwayDoorsTakeTheirFigureAndATakenDoorIsGreyedAndBlocked()
	{
		Game.ToStairway();
		Assert.Contains("[text] hallway_package(Clone)/TextMesh: Your Hilarious \\nUncle", Game.Shown);
		tk2dAnimatedSprite opening = DoorOf(0).transform.parent.Find("door_full").GetComponent<tk2dAnimatedSprite>();
		Game.Wait(10);
		// Doors stay shut until the player moves.
		Assert.Null(opening.CurrentClip);
		Game.Press(KeyCode.RightArrow);
		Game.Wait(1);
		Assert.Equal("doorOpen", opening.CurrentClip.name);
		Assert.NotNull(GameObject.Find("guiPuzzleTexture").GetComponent<FadeDown>());

		Game.Touch(DoorOf(1));
		// nextLevel is set on touch; the level itself loads on the next frame.
		Assert.Equal("room_100", Manage.nextLevel);
		Game.Wait(1);
		Assert.Equal("intertitleA", Application.loadedLevelName);
		Assert.Equal("Your Boss", Manage.currentFigureName);
		// myID0 starts at 0 and the figure ID at 1, so door 1 gives ID 2.
		Assert.Equal(2, Manage.currentFigureID);
		Assert.False(Manage.figureList[0, 1].available);

		// back on the stairs, where the cards level leads after the room
		Engine.LoadLevel("stairway1");
		Game.Wait(1);
		GameObject taken = DoorOf(1);
		// A taken door is grey at 0.5, and its block collider is solid (not a trigger), so the
		// body cannot pass; an untaken door keeps a trigger.
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), taken.GetComponent<tk2dSprite>().color);
		Assert.False(taken.transform.parent.Find("block_door").GetComponent<BoxCollider>().isTrigger);
		Assert.False(taken.transform.parent.Find("door_full").GetComponent<DoorOpen>().onIt);
		Assert.True(DoorOf(2).transform.parent.Find("block_door").GetComponent<BoxCollider>().isTrigger);
		Enter(taken);
		Assert.Equal("stairway1", Application.loadedLevelName);
		Game.NoErrors();
	}

	// The cycle's title, then the chosen room after its reading time
	[Fact]
	public void IntertitleShowsTheTitleThenLoadsTheRoom()
	{
		Game.ToStairway();
		Enter(DoorOf(0));
		Assert.Contains("[text] intertitle: Meanwhile.", Game.Shown);
		Assert.Equal(1, Globe.cycle);
		// The intertitle lasts 60 frames: it is still shown at frame 59 and gone by frame 61.
		Game.Wait(59);
		Assert.Equal("intertitleA", Application.loadedLevelName);
		Game.Wait(2);
		Assert.Equal("room_100", Application.loadedLevelName);
		Game.NoErrors();
	}

	// A chapter-1 figure's room: a collected card boosts the jump and is swallowed by the we-bar; the figure
	// greets, hints and asks; the picked card is said, recorded, and shown on black to the figure; a key goes to cards
	[Fact]
	public void RoomWithAFigureTakesTheSaidCardAndGoesToTheCards()
	{
		Game.ToStairway();
		ToChapter(1);
		ToRoom(5);
		Assert.Equal("room_0", Application.loadedLevelName);
		Assert.Contains("[text] bubbleOnly(Clone)/TextMesh: . . . Ada the Inventor", Game.Shown);
		float height = PlatformerControllerJumping.height;
		GameObject card = CardHandle.theCards[0, 0];
		We we = Object.FindObjectsOfType<We>()[0];
		Vector3 rest = we.transform.localPosition;
		Game.Touch(card);
		Assert.Equal(height + PlatformerControllerJumping.heightBoost, PlatformerControllerJumping.height);
		Assert.Contains(card, CardHandle.readyFeeling);
		int hopped = 0;
		// Counts the frames the we-bar is off its rest position over 120 frames; 1 to 30 means a
		// short hop and then rest.
		for (int i = 0; i < 120; i++, Game.Wait(1)) if (we.transform.localPosition != rest) hopped++;
		Assert.InRange(hopped, 1, 30);

		ToInventory();
		Assert.Contains("[text] bubbleOnlyZ(Clone)/TextMesh: Since no one is listening,\\ntell me...", Game.Shown);
		Assert.True(CardHandle.inventorySprite.GetComponent<MeshRenderer>().enabled);
		Game.Press(KeyCode.DownArrow);
		string said = CardHandle.togglePick.GetComponent<CardHandle>().myAnswer;
		Game.Press(KeyCode.Space);
		Assert.Equal(1, Globe.encounterCount);
		Assert.Equal("Ada the \nInventor", Globe.encounterList[0].myFigure);
		Assert.Equal(said, Globe.encounterList[0].myResponse);
		// The response on black begins with the figure's first name and the answer's first letter
		// in lower case.
		Assert.Contains("[guitext] guiResponse: Ada, " + char.ToLower(said[0]), Game.Shown);
		Game.Wait(45);
		Game.Press(KeyCode.Return);
		Game.Wait(1);
		Assert.Equal("cards", Application.loadedLevelName);
		Game.NoErrors();
	}

	// After a said card, the chapters on to a fall in a last-chapter room: room_A1's lines name the player
	// and sum up what was said, Space by Space, to the inventory; the card said there shows on black
	[Fact]
	public void ConversationRoomTalksOfThePastThenTakesTheCard()
	{
		Game.ToStairway();
		ToRoom(0);
		ToInventory();
		Game.Press(KeyCode.DownArrow);
		Game.Press(KeyCode.Space);
		Game.Wait(45);
		Game.Press(KeyCode.Return);
		Game.Wait(2);
		// the cards level: a card read, then on to the stairs
		Game.Wait(200);
		Game.Press(KeyCode.DownArrow);
		Game.Press(KeyCode.Space);
		Game.Wait(3);
		Assert.Equal("stairway1", Application.loadedLevelName);
		ToChapter(3);
		ToRoom(20);
		Assert.Equal("room_100z", Application.loadedLevelName);
		Enter(GameObject.Find("fallTrigger"));
		Assert.Equal("room_A1", Application.loadedLevelName);
		Game.Wait(5);

		Enter(GameObject.Find("conversationTrigger"));
		Assert.Contains("[text] bubble0/TextMesh: . . . My Mother", Game.Shown);
		// The greeting that names the player is not shown when the room is entered.
		Assert.DoesNotContain("Hey Alex", Game.Shown);
		// The cap of 10 keeps the loop from running forever if the inventory never opens; exactly
		// seven presses are expected.
		int spaces = 0;
		while (!CardHandle.inventorySprite.GetComponent<MeshRenderer>().enabled && spaces < 10)
		{
			Game.Wait(15);
			Game.Press(KeyCode.Space);
			spaces++;
		}
		Assert.Equal(7, spaces);
		Assert.Contains("[text] bubble1/TextMesh: Hey Alex, it's \\nbeen a while.", Game.Shown);
		Assert.Contains("[text] bubble1/TextMesh: You didn't give \\nyour opinion much today. \\nBut your wisdom \\nis appreciated.", Game.Shown);
		Game.Press(KeyCode.DownArrow);
		Game.Press(KeyCode.Space);
		Game.Wait(1);
		Assert.Equal(2, Globe.encounterCount);
		Assert.NotEmpty(Globe.displayAnswer);
		Assert.Contains("[gui] " + Globe.displayAnswer.Replace("\n", "\\n"), Game.Shown);
		Game.Wait(70);
		Game.Press(KeyCode.Space);
		Game.Wait(1);
		Assert.Equal("cards", Application.loadedLevelName);
		Game.NoErrors();
	}

	// HallwayController: a category's rooms in turn (room_10N for the first chapter), back to the first after the
	// fifth, whose entry tops an underpowered jump up to the chapter's cap and adds the rest to the walk
	[Fact]
	public void FigureDoorsNameTheirRoomsInTurnAndTheFifthTopsUpTheJump()
	{
		Game.ToStairway();
		string[] rooms = new string[5];
		for (int i = 0; i < 5; i++)
		{
			Game.Touch(DoorOf(i));
			rooms[i] = Manage.nextLevel;
			// The first four doors leave the jump at 7; only the fifth tops it up.
			if (i < 4) Assert.Equal(7f, PlatformerControllerJumping.height);
		}
		Assert.Equal(new[] { "room_100", "room_101", "room_102", "room_103", "room_104" }, rooms);
		Assert.Equal(0, Manage.levelRangeBegin[0]);
		// The fifth door raises the jump to chapter 0's cap, and the surplus over the cap goes to
		// the walk, making 7.2.
		Assert.Equal(Globe.heightCaps[0], PlatformerControllerJumping.height);
		Assert.Equal(7.2f, PlatformerControllerMovement.walkSpeed, 4);
		Game.NoErrors();
	}

	// DoorChapter's four states (old, now, next, future); the next chapter door starts that chapter with its music;
	// the last door leads to room_Alast, whose card said leads to the movie
	[Fact]
	public void ChapterDoorsShowTheirStateAndTheLastDoorLeadsToTheEnd()
	{
		Game.ToStairway();
		ToChapter(1);
		Enter(ChapterDoor(2));
		Assert.Equal("circle_score", Application.loadedLevelName);
		Assert.Equal("musicRunthrough1(Clone)", Globe.music[0].name);
		Assert.True(Globe.music[0].GetComponent<AudioSource>().isPlaying);
		Game.Wait(40);
		Game.Press(KeyCode.Space);
		Game.Wait(2);
		// Chapter doors 1 to 4 read old, now, next and future; the future door's text is empty and
		// moved past x 9000.
		string[] texts = Enumerable.Range(1, 4).Select(c => ChapterDoor(c).transform.parent.Find("TextMesh").GetComponent<tk2dTextMesh>().text).ToArray();
		Assert.Equal(new[] { "Practice\nis over.", "Run-Through\nis right now.", "The Next Step: \nRendition", string.Empty }, texts);
		Assert.True(ChapterDoor(4).transform.parent.Find("TextMesh").position.x > 9000f);
		// the next door opens once while the body stays near it
		Game.Wait(120);
		int ambience = Globe.doorAmbienceList.Count;
		GameObject.Find("capsule_controller").transform.position = ChapterDoor(3).transform.position;
		Game.Wait(150);
		Assert.Equal(ambience + 1, Globe.doorAmbienceList.Count);
		// The current and old chapter doors both leave the body on the stairs and chapter 2
		// unchanged.
		Enter(ChapterDoor(2));
		Enter(ChapterDoor(1));
		Assert.Equal("stairway1", Application.loadedLevelName);
		Assert.Equal(2, Globe.chapter);

		// The last door works from chapter 2, and it sets category 4.
		Enter(ChapterDoor(4));
		Assert.Equal("room_Alast", Application.loadedLevelName);
		Assert.Equal(4, Manage.currentCategory);
		Enter(GameObject.Find("conversationTrigger"));
		while (!CardHandle.inventorySprite.GetComponent<MeshRenderer>().enabled)
		{
			Game.Wait(15);
			Game.Press(KeyCode.Space);
		}
		Assert.Contains("[text] bubble1/TextMesh: Me too. \\nNow it is time for you \\nto return.", Game.Shown);
		Game.Press(KeyCode.DownArrow);
		Game.Press(KeyCode.Space);
		// Three hundred thirty-one frames after the card is said, the movie loads.
		Game.Wait(331);
		Assert.Equal("movie", Application.loadedLevelName);
		Game.NoErrors();
	}

	// the stairs are endless: packages and walls keep around the player going down; too long there ends in the score
	[Fact]
	public void TheStairsAreEndlessAndTooLongOnThemLeadsToTheScore()
	{
		Game.ToStairway();
		Transform body = GameObject.Find("capsule_controller").transform;
		// One run is 57.75, so the body starts at y -86.625.
		float run = 5 * 11.55f;
		body.position = new Vector3(40f, -1.5f * run, 0f);
		Game.Wait(5);
		// Every package stays within one run of the body, and at least one lies more than half a
		// run below it.
		Assert.All(Manage.packageStack, p => Assert.InRange(p.transform.position.y - body.position.y, -run, run));
		Assert.Contains(Manage.packageStack, p => p.transform.position.y < body.position.y - run / 2f);
		Assert.NotEmpty(Object.FindObjectsOfType<Wallpaper>());
		Assert.All(Object.FindObjectsOfType<Wallpaper>(), w => Assert.InRange(w.transform.position.y - body.position.y, -60f, 70f));

		// Far from any door, 1200 frames on the stairs end in circle_score with stairTooLong set.
		body.position = new Vector3(1000f, -2000f, 0f);
		Game.Wait(1200);
		Assert.Equal("circle_score", Application.loadedLevelName);
		Assert.True(Globe.stairTooLong);
		Assert.True(GameObject.Find("longStairText").GetComponent<MeshRenderer>().enabled);
		Game.NoErrors();
	}

	// GuiRoom.AnswerForBlack: a dash starts its own line; a line breaks at a space past 55 letters, and after a comma or
	// full stop past 25 letters when more than 10 are left (the space after it dropped)
	[Theory]
	[InlineData("Fall seven times, stand up eight. - Old proverb", "Fall seven times, stand up eight. \n- Old proverb")]
	[InlineData("One two three four five six seven. Eight nine ten eleven.", "One two three four five six seven.\nEight nine ten eleven.")]
	[InlineData("Love is patient and love is kind and it keeps no record of wrongs at all", "Love is patient and love is kind and it keeps no record\nof wrongs at all")]
	public void AnswersOnBlackBreakTheirLines(string answer, string shown)
	{
		// The method is private and found by name; if it is renamed, GetMethod returns null.
		Assert.Equal(shown, typeof(GuiRoom).GetMethod("AnswerForBlack", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new GuiRoom(), new object[] { answer }));
	}

	static object Call(Goal goal, string method, params object[] args)
	{
		return typeof(Goal).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(goal, args);
	}

	static string Said(Goal goal, string bubble)
	{
		GameObject said = (GameObject)typeof(Goal).GetField(bubble, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(goal);
		return said.transform.Find("TextMesh").GetComponent<tk2dTextMesh>().text;
	}

	static string Hint(Goal goal)
	{
		Call(goal, "FigureHintsBeforeAsks");
		return Said(goal, "bubbleFigureExtra");
	}

	// Goal's hints before the question: six in turn (the first chapter's own first two), once a chapter the stairway
	// hint when the jump is strong enough; MentionPast recalls the encounter five back, or a random one, and the
	// figure then asks "What about me?"
	[Fact]
	public void FigureHintsTurnAndMentionThePast()
	{
		Game.ToStairway();
		ToRoom(0);
		Goal goal = GameObject.Find("goal(Clone)").GetComponent<Goal>();
		// Seven calls: six hints in turn, and the seventh wraps back to the first.
		string[] hints = Enumerable.Range(0, 7).Select(i => Hint(goal)).ToArray();
		Assert.Equal(new[] { "It's true.\nThere are no\njump buttons.", "Falling may look like death,\nbut it is progress.",
			"You can see that \nI'm taking a break \nfrom everything.\nBut anyway...", "Since it's just\nyou and me...",
			"We will not meet\nagain so...", "I am curious...", "It's true.\nThere are no\njump buttons." }, hints);
		// At the cap, the stairway hint comes once; the next call resumes the turn at the second
		// hint.
		PlatformerControllerJumping.height = Globe.heightCaps[0];
		Assert.Equal("In the stairway, \nyou can go ahead and \njump to the Practice door. \nBut anyway...", Hint(goal));
		Assert.Equal("Falling may look like death,\nbut it is progress.", Hint(goal));

		// With no encounters, MentionPast gives the stock line.
		Assert.Equal("Like they say...", Call(goal, "MentionPast", 1));
		// With a count of 6, five back is index 1, the only one built with 2 and not 0; the
		// newline in the name is dropped in the line.
		for (int i = 0; i < 6; i++) Globe.encounterList[i] = new EncounterObject(13, "Marta the \nPoet", "Yes.", i == 1 ? 2 : 0, 9, 1, "102", i, "room_0");
		Globe.encounterCount = 6;
		Assert.Equal("Earlier, you said\nsomething wise to\nMarta the Poet.", Call(goal, "MentionPast", 1));
		// With one encounter there is nothing five back, and a random pick has only this one to
		// choose.
		Globe.encounterList[0] = new EncounterObject(12, "Captain \nBrand", "No.", 1, 8, 1, "6", 0, "room_1");
		Globe.encounterCount = 1;
		Manage.currentCategory = 1;
		Manage.levelRangeBegin[1] = 3;
		// With category 1 and its range starting at 3, the hint is MentionPast's line.
		Assert.Equal("Earlier, you said\nsomething very mean to\nCaptain Brand.", Hint(goal));
		Call(goal, "FigureAsks");
		Assert.Equal("What about me?", Said(goal, "bubbleFigure"));
	}

	// Coin: from its index on, the first card not yet taken, past the exceptions (indices 2, 5 and 6 before the last
	// chapter); a coin for another chapter goes away
	[Fact]
	public void CoinsSkipTheExceptedAndTakenCards()
	{
		Game.ToStairway();
		ToRoom(0);
		Coin[] coins = new Coin[4];
		// Expected results: coin 0 gets card 1, coin 1 gets card 3 (2 excepted), and coin 2 gets
		// card 7 (5 and 6 excepted).
		int[] from = { 0, 2, 5, 0 };
		for (int i = 0; i < 4; i++)
		{
			coins[i] = Scenes.Place("coin" + i, 50f + 10f * i, 4f).AddComponent<Coin>();
			coins[i].multi = from[i];
		}
		coins[3].chapterOnly = 2;
		Game.Wait(3);
		Assert.Equal(new Vector3(50f, 4f, 0f), CardHandle.theCards[0, 1].transform.position);
		Assert.Equal(new Vector3(60f, 4f, 0f), CardHandle.theCards[0, 3].transform.position);
		Assert.Equal(new Vector3(70f, 4f, 0f), CardHandle.theCards[0, 7].transform.position);
		Assert.Equal(0, CardHandle.theCards[0, 2].GetComponent<CardHandle>().aChoice);
		// Coin 3 is for chapter 2 while the game is in chapter 0, so it is moved past x -9000.
		Assert.True(coins[3].transform.position.x < -9000f);
		Game.NoErrors();
	}

	// Star: each active star counts; the threshold's star clears the room's others; an inactive one does not count
	[Fact]
	public void StarsCountToTheThreshold()
	{
		Game.ToStairway();
		ToRoom(0);
		Star[] stars = Enumerable.Range(0, 11).Select(i => Scenes.Place("star" + i, 40f + i, 6f).AddComponent<Star>()).ToArray();
		stars[10].isActive = false;
		Game.Wait(1);
		Game.Touch(stars[10].gameObject);
		// The inactive star is touched first, and it adds nothing.
		Assert.Equal(0, Globe.collectStars);
		for (int i = 0; i < 9; i++) Game.Touch(stars[i].gameObject);
		Assert.Equal(9, Globe.collectStars);
		// At 9 stars, new_star9 fades and the room's star stays in place.
		Assert.NotNull(GameObject.Find("new_star9(Clone)").GetComponent<FadeDown>());
		Assert.True(GameObject.Find("star").transform.position.y > 0f);
		Game.Touch(stars[9].gameObject);
		Assert.Equal(10, Globe.collectStars);
		Assert.NotNull(GameObject.Find("new_chapter(Clone)").GetComponent<FadeDown>());
		// The tenth star reaches the threshold: new_chapter fades and the room's star goes below y
		// -90000.
		Assert.True(GameObject.Find("star").transform.position.y < -90000f);
		Game.NoErrors();
	}

	// TriggerPosition: a fall puts the body back under the we-bar, blinking, and so does going far out of bounds;
	// a bouncer launches a jump to the jump height and back down; a lift carries the body standing on it
	[Fact]
	public void FallsRespawnAndBouncersAndLiftsMoveTheBody()
	{
		Game.ToStairway();
		ToRoom(0);
		Transform body = GameObject.Find("capsule_controller").transform;
		// The respawn spot is 2 units under the we-bar.
		Vector3 spot = GameObject.Find("we_bar").transform.position + new Vector3(0f, -2f, 0f);
		Game.Touch(GameObject.Find("fallTrigger"));
		Assert.Equal(spot, body.position);
		tk2dSprite look = GameObject.Find("anim").GetComponent<tk2dSprite>();
		bool blinked = false;
		// The blink is an alpha of 0.5 seen within 12 frames.
		for (int i = 0; i < 12; i++, Game.Wait(1)) blinked |= look.color.a == 0.5f;
		Assert.True(blinked);
		// Y -150 is out of bounds and resets the body within one frame.
		body.position = new Vector3(0f, -150f, 0f);
		Game.Wait(1);
		Assert.Equal(spot, body.position);

		PlatformerController controller = body.GetComponent<PlatformerController>();
		Game.Touch(GameObject.Find("bouncer"));
		float top = spot.y;
		for (int i = 0; i < 90; i++, Game.Wait(1)) top = System.Math.Max(top, body.position.y);
		// Within 90 frames the peak is between 90% and 100% of the jump height, the body lands
		// back on the spot, and the jump ends.
		Assert.InRange(top - spot.y, 0.9f * PlatformerControllerJumping.height, PlatformerControllerJumping.height);
		Assert.Equal(spot.y, body.position.y);
		Assert.False(controller.jump.jumping);

		Transform lift = GameObject.Find("lift").transform;
		float liftY = lift.position.y;
		Game.Touch(lift.gameObject);
		Game.Wait(30);
		Assert.Equal(lift, controller.jump.watchPlatform);
		// The body rides the lift to within 0.1 of the lift's own rise, which must exceed 2.
		Assert.InRange(body.position.y - spot.y, lift.position.y - liftY - 0.1f, lift.position.y - liftY);
		Assert.True(lift.position.y - liftY > 2f);
		Game.NoErrors();
	}
}
