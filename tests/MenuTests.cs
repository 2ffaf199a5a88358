/*
 * Checks the main menu by keys, the pause menu by keys and mouse, and the cards level's choosing,
 * by driving runs through the Game helper and reading state back from static fields. FromRoom
 * fakes the end of a room: collected cards are marked with aChoice 2 and added to readyFeeling,
 * the inventory is let go, and cards is reloaded. Keep builds on FromRoom to pick the top
 * collected card and keep it. Tests then press keys or click screen points and check
 * toggleMenuNum, menuGui, togglePick, the inventory and the loaded level.
 */
using UnityEngine;
using Xunit;

// The main menu by keys, the pause menu by mouse; the cards level keeps, discards and moves on
public class MenuTests
{
	static MenuGui MainMenu()
	{
		// Throws a null reference if the menu clone is not in the scene.
		return GameObject.Find("MenuObject(Clone)").GetComponent<MenuGui>();
	}

	// what a room leaves: the collected cards waiting to be chosen, the inventory let go; then the game loads "cards"
	static void FromRoom(params GameObject[] collected)
	{
		foreach (GameObject card in collected)
		{
			card.GetComponent<CardHandle>().aChoice = 2;
			CardHandle.readyFeeling.Add(card);
		}
		// Runs before the load, as leaving a room would.
		CardHandle.PublicCleanChildren();
		Application.LoadLevel("cards");
		// 300 frames give the cards level time to lay out the collected cards before any key.
		Game.Wait(300);
	}

	// the top collected card picked (Up picks the nearest to the inventory, Left goes a column left) and kept
	static void Keep(GameObject card)
	{
		FromRoom(card);
		// Up picks the collected card nearest the inventory, and two Lefts reach the top collected
		// card; the assertion makes sure that card is the one passed in before Space keeps it.
		Game.Press(KeyCode.UpArrow);
		Game.Press(KeyCode.LeftArrow);
		Game.Press(KeyCode.LeftArrow);
		Assert.Same(card, CardHandle.togglePick);
		Game.Press(KeyCode.Space);
		Game.Wait(120);
	}

	static string Label(GameObject card)
	{
		// childText is the card's label, such as "Hate 2\nDiscard This?" while a discard is being
		// chosen.
		return card.GetComponent<CardHandle>().childText.text;
	}

	[Fact]
	public void MainMenuByKeysLoadsTheAlternateEditionAndTheGameStartsAgainOnItsData()
	{
		Game.Start();
		Game.Wait(60);
		GameObject oldCard = CardHandle.theCards[0, 0];
		// Down twice and Return open the edition list from the main menu; Down and Return pick the
		// alternate edition, which reloads cards on its data and destroys the old cards.
		Game.Press(KeyCode.DownArrow);
		Game.Press(KeyCode.DownArrow);
		Game.Press(KeyCode.Return);
		Assert.Contains("[gui] Main Edition (current)  (colour 1,0.3,0.3)", Game.Shown);
		Game.Press(KeyCode.DownArrow);
		Game.Press(KeyCode.Return);
		Game.Wait(60);
		Assert.Equal("cards", Application.loadedLevelName);
		Assert.Equal("Alternate Edition", Globe.editionTitle);
		Assert.Equal("Your Landlord", Manage.figureList[0, 0].myName);
		Assert.True(oldCard == null);
		Assert.NotNull(CardHandle.theCards[0, 11]);
		Game.Press(KeyCode.DownArrow);
		Game.Press(KeyCode.DownArrow);
		Game.Press(KeyCode.Return);
		Assert.Contains("[gui] Alternate Edition (current)", Game.Shown);
		Game.NoErrors();
	}

	[Fact]
	public void TheChoiceWrapsAtBothEndsBackLeavesTheEditionAndQuitEndsTheRun()
	{
		Game.Start();
		Game.Wait(60);
		MenuGui menu = MainMenu();
		// On the main menu toggleMenuNum runs 0 to 4 and wraps both ways; in the edition list,
		// menuGui 3, it runs 0 to 2.
		Game.Press(KeyCode.UpArrow);
		Assert.Equal(4, menu.toggleMenuNum);
		Game.Press(KeyCode.DownArrow);
		Assert.Equal(0, menu.toggleMenuNum);
		Game.Press(KeyCode.DownArrow);
		Game.Press(KeyCode.DownArrow);
		Game.Press(KeyCode.Return);
		Assert.Equal(3, MenuGui.menuGui);
		Game.Press(KeyCode.UpArrow);
		Assert.Equal(2, menu.toggleMenuNum);
		Game.Press(KeyCode.DownArrow);
		Assert.Equal(0, menu.toggleMenuNum);
		// Up wraps to the list's last entry, back, which returns to menuGui 1 and leaves edition 1
		// active; Up and Return on the main menu then quit.
		Game.Press(KeyCode.UpArrow);
		Game.Press(KeyCode.Return);
		Assert.Equal(1, MenuGui.menuGui);
		Assert.Equal(1, Globe.editionActive);
		Game.Press(KeyCode.UpArrow);
		Game.Press(KeyCode.Return);
		Assert.True(Engine.QuitRequested);
	}

	// Make Fullscreen takes the desktop; Make Windowed the largest window under the desktop's height
	[Theory]
	[InlineData(1920, 1080, 1600, 1000)]
	[InlineData(1600, 1000, 1440, 900)]
	[InlineData(1440, 900, 1280, 800)]
	[InlineData(1280, 800, 1152, 720)]
	[InlineData(1152, 720, 1024, 640)]
	[InlineData(1024, 640, 960, 600)]
	public void MakeFullscreenAndMakeWindowedSetTheScreen(int desktopWidth, int desktopHeight, int width, int height)
	{
		Game.Start();
		// Set before the menu shows. Windowed takes the largest listed size below the desktop's
		// height: a 1920x1080 desktop gives 1600x1000, and a 1600x1000 desktop gives 1440x900.
		Screen.SetDesktop(desktopWidth, desktopHeight);
		Game.Wait(60);
		Game.Press(KeyCode.DownArrow);
		Game.Press(KeyCode.Return);
		Assert.True(Screen.fullScreen);
		Assert.Equal(desktopWidth, Screen.width);
		Assert.Equal(desktopHeight, Screen.height);
		Game.Wait(10);
		// Escape reopens the menu, where the same entry now reads Make Windowed.
		Game.Press(KeyCode.Escape);
		Assert.Contains("[gui] Make Windowed", Game.Shown);
		Game.Press(KeyCode.DownArrow);
		Game.Press(KeyCode.Return);
		Assert.False(Screen.fullScreen);
		Assert.Equal(width, Screen.width);
		Assert.Equal(height, Screen.height);
	}

	[Fact]
	public void WithShowVersionAnIdleGameWarnsAKeyCancelsAndThenItRestartsAsANewGame()
	{
		Game.ToCards();
		// Cycle 1 and an empty FromRoom put the game past its first round before showVersion is
		// turned on.
		Globe.cycle = 1;
		FromRoom();
		Globe.showVersion = true;
		PlatformerControllerJumping.height = 9f;
		// 28 seconds at 60 frames, plus 2, bring up the warning (menuGui 4); a key cancels it to
		// -1 and starts the count again.
		Game.Wait(28 * 60 + 2);
		Assert.Equal(4, MenuGui.menuGui);
		Assert.Contains("This game will restart in a few seconds", Game.Shown);
		Game.Press(KeyCode.LeftShift);
		Assert.Equal(-1, MenuGui.menuGui);
		Game.Wait(28 * 60 + 2);
		Assert.Equal(4, MenuGui.menuGui);
		// 14 seconds after the warning the game restarts into cards as a new game, and the jump
		// height of 9 set above is back to 7.
		Game.Wait(14 * 60);
		Assert.Equal("cards", Application.loadedLevelName);
		Assert.Equal(-1, MenuGui.menuGui);
		Assert.Equal(7f, PlatformerControllerJumping.height);
		Game.Wait(60);
		Assert.NotNull(CardHandle.theCards[0, 11]);
		Game.NoErrors();
	}

	[Fact]
	public void EscapeOpensAndClosesBothMenusAndThePauseMenuRestarts()
	{
		Game.ToStairway();
		Camera menuCamera = GameObject.Find("Camera_Menu").GetComponent<Camera>();
		// Escape switches menuGui between 1 and -1 and the menu camera's depth between 100 and
		// -100.
		Game.Press(KeyCode.Escape);
		Assert.Equal(1, MenuGui.menuGui);
		Assert.Equal(100f, menuCamera.depth);
		Game.Press(KeyCode.Escape);
		Assert.Equal(-1, MenuGui.menuGui);
		Assert.Equal(-100f, menuCamera.depth);
		Game.Press(KeyCode.Escape);
		// Clicking the centre of the screen on the open pause menu restarts: cards, the world
		// unpaused and the name cleared.
		Game.Click(640, 400);
		Game.Wait(1);
		Assert.Equal("cards", Application.loadedLevelName);
		Assert.Equal(-1, Globe.pauseWorld);
		Assert.Equal(string.Empty, Globe.playerName);
	}

	// the menu camera at (1000,1000) shows 16x10 world units on the 1280x800 screen: X at (1006,1004), Quit at (1000,998)
	[Fact]
	public void PauseMenuByMouseLightsTheHoveredButtonClosesOnXAndQuitsOnQuit()
	{
		Game.ToStairway();
		Camera menuCamera = GameObject.Find("Camera_Menu").GetComponent<Camera>();
		MeshRenderer textX = GameObject.Find("text_X").GetComponent<MeshRenderer>();
		MeshRenderer textQuit = GameObject.Find("text_quit").GetComponent<MeshRenderer>();
		Game.Press(KeyCode.Escape);
		// At 16/1280 = 0.0125 units a pixel, (1120,720) is 480 right of and 320 above the centre
		// (640,400), which is 6 and 4 units: X at (1006,1004).
		Input.SetMouse(1120, 720);
		Game.Wait(1);
		Assert.True(textX.enabled && !textQuit.enabled);
		Game.Click(1120, 720);
		Assert.Equal(-100f, menuCamera.depth);
		Game.Press(KeyCode.Escape);
		// (640,240) is 160 pixels below the centre, which is 2 units down: Quit at (1000,998);
		// only the hovered button's text is lit.
		Input.SetMouse(640, 240);
		Game.Wait(1);
		Assert.True(textQuit.enabled && !textX.enabled);
		Game.Click(640, 240);
		Assert.True(Engine.QuitRequested);
		Game.NoErrors();
	}

	[Fact]
	public void CardsLevelKeepsACollectedCardAndWithThreeKeptDiscardsTheChosenOneForTheNewOne()
	{
		Game.ToCards();
		Globe.cycle = 1;
		GameObject first = CardHandle.theCards[0, 0], second = CardHandle.theCards[0, 1];
		FromRoom(first, second);
		// The two collected cards stand at x -1, y 2.8 and 1.9, within 0.02.
		Assert.True(Vector3.Distance(new Vector3(-1f, 2.8f, -0.1f), first.transform.position) < 0.02f);
		Assert.True(Vector3.Distance(new Vector3(-1f, 1.9f, -0.1f), second.transform.position) < 0.02f);
		Assert.Equal("weBarWait", GameObject.Find("we_bar").GetComponent<tk2dAnimatedSprite>().CurrentClip.name);
		// Marks the log's length so the next check reads only what was logged after the pick.
		int picked = Game.Shown.Length;
		Game.Press(KeyCode.UpArrow);
		Game.Press(KeyCode.LeftArrow);
		Assert.Same(first, CardHandle.togglePick);
		Assert.Equal(first.GetComponent<CardHandle>().myAnswer, CardHandle.bubbleResponseText.text);
		Assert.Contains("[text] spacebar/spacebarTextMesh: Keep that one.", Game.Shown.Substring(picked));
		Game.Wait(20);
		Assert.True(first.GetComponent<CardHandle>().myBorder.GetComponent<tk2dSprite>().color.a < 0.5f);
		Game.Press(KeyCode.Space);
		Game.Wait(120);
		Assert.Same(first, CardHandle.inventory[0]);
		// The card not kept gets aChoice 0.
		Assert.Equal(0, second.GetComponent<CardHandle>().aChoice);
		Assert.Equal("stairway1", Application.loadedLevelName);

		// Two more keeps fill the inventory's slots 0 to 2.
		Keep(CardHandle.theCards[0, 2]);
		GameObject middle = CardHandle.theCards[1, 0];
		Keep(middle);
		Assert.Same(middle, CardHandle.inventory[2]);
		GameObject newCard = CardHandle.theCards[1, 1];
		FromRoom(newCard);
		Game.Press(KeyCode.UpArrow);
		Game.Press(KeyCode.LeftArrow);
		Game.Press(KeyCode.LeftArrow);
		// With three cards kept, keeping a fourth asks for a discard: labels gain "Discard This?",
		// Left moves to inventory[1], and Space discards it so the new card takes its slot with
		// its plain label.
		Game.Press(KeyCode.Space);
		Game.Wait(60);
		Assert.Equal("Hate 2\nDiscard This?", Label(newCard));
		Assert.Equal("Love 3\nDiscard This?", Label(CardHandle.inventory[1]));
		GameObject discarded = CardHandle.inventory[1];
		Game.Press(KeyCode.LeftArrow);
		Assert.Same(discarded, CardHandle.togglePick);
		Game.Press(KeyCode.Space);
		Game.Wait(1);
		Assert.Same(newCard, CardHandle.inventory[1]);
		Assert.True(discarded == null);
		Assert.Equal("Hate 2", Label(newCard));
		Game.Wait(120);
		Assert.Equal("stairway1", Application.loadedLevelName);

		// With nothing collected, Up offers "Done reading. Move on." and Space goes straight on.
		FromRoom();
		int shown = Game.Shown.Length;
		Game.Press(KeyCode.UpArrow);
		Assert.Contains("[text] spacebar/spacebarTextMesh: Done reading. Move on.", Game.Shown.Substring(shown));
		Game.Press(KeyCode.Space);
		Game.Wait(1);
		Assert.Equal("stairway1", Application.loadedLevelName);
		Game.NoErrors();
	}

	// with one Love card kept and a Love and a Hate card collected
	[Fact]
	public void ChoicesAreTheCollectedThenLoveHateThenWisdomTopDownAndArrowsMoveToTheNearestThatWay()
	{
		Game.ToCards();
		Globe.cycle = 1;
		GameObject kept = CardHandle.theCards[0, 0];
		Keep(kept);
		GameObject love = CardHandle.theCards[0, 1], hate = CardHandle.theCards[1, 0];
		FromRoom(love, hate);
		// Choices are ordered as the collected cards, then the kept Love and Hate cards, then the
		// Wisdom cards in slots 3 to 5, each group from the top down.
		Assert.Equal(new[] { love, hate, kept, CardHandle.inventory[3], CardHandle.inventory[4], CardHandle.inventory[5] }, CardHandle.toggleChoices);
		Game.Press(KeyCode.UpArrow);
		Assert.Same(kept, CardHandle.togglePick);
		Game.Press(KeyCode.LeftArrow);
		Assert.Same(love, CardHandle.togglePick);
		Game.Press(KeyCode.DownArrow);
		Assert.Same(hate, CardHandle.togglePick);
		Game.Press(KeyCode.RightArrow);
		Assert.Same(kept, CardHandle.togglePick);
		Game.Press(KeyCode.RightArrow);
		Game.Press(KeyCode.DownArrow);
		Assert.Same(CardHandle.inventory[4], CardHandle.togglePick);
		Game.Press(KeyCode.UpArrow);
		Assert.Same(CardHandle.inventory[3], CardHandle.togglePick);
		Game.NoErrors();
	}

	// what was said is shown to the figure in the past tense, but for the timeless sayings and a Wisdom card
	[Theory]
	[InlineData("They are kind.", -1, "They were kind.")]
	[InlineData("You could be more patient.", 0, "You could have been more patient.")]
	[InlineData("You are what you are.", -1, "You are what you are.")]
	[InlineData("I pray that people like you are happy.", -1, "I pray that people like you are happy.")]
	[InlineData("They are kind.", 2, "They are kind.")]
	public void TenseFixPutsWhatWasSaidInThePast(string said, int pickedFeeling, string shown)
	{
		Game.Start();
		// With -1 no card is picked; otherwise a bare card holding only a CardHandle is enough for
		// TenseFix to read myFeeling, and feeling 2, Wisdom, leaves the saying unchanged.
		if (pickedFeeling >= 0)
		{
			CardHandle.togglePick = new GameObject("card");
			CardHandle.togglePick.AddComponent<CardHandle>().myFeeling = pickedFeeling;
		}
		Assert.Equal(shown, CardHandle.TenseFix(said));
	}
}
