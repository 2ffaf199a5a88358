/*
 * Starts a fresh offline run and checks the loaded edition data, the dealt cards and the menu,
 * then types a name and follows the cards level to circle_score; a second test checks that an
 * empty name sets noName.
 */
using UnityEngine;
using Xunit;

// Offline: the edition's data loads, the cards are dealt, the menu shows; a name is typed and the cards read
public class FirstRunTests
{
	[Fact]
	public void OfflineFirstRunDealsTheEditionAndNameEntryLeadsToTheCards()
	{
		Game.Start();
		Game.Wait(60);
		Assert.Equal("Your Neighbor", Manage.figureList[0, 0].myName);
		Assert.Equal(13, Globe.feelingCount[2]);
		Assert.Equal("Everything you can imagine is real.", LoadAnswers.statement_hold[2, 1].statementText);
		Assert.NotNull(CardHandle.theCards[0, 11]);
		Assert.Contains("[gui] Start Game", Game.Shown);
		Assert.Equal(102, ((int[])Globe.figureFeelings[1])[0]);

		Game.Press(KeyCode.Return);
		Game.Wait(30);
		// "Alexx" then a backspace character leaves Alex, so typed text treats \b as removing the
		// last letter.
		Game.Type("Alexx\b");
		Game.Press(KeyCode.Return);
		Assert.Equal("Alex", Globe.playerName);
		Assert.Equal(-100f, GameObject.Find("CameraForName").GetComponent<Camera>().depth);
		Game.Wait(120);
		Assert.NotNull(CardHandle.inventory[3]);

		Game.Press(KeyCode.DownArrow);
		Assert.Contains("Done reading. Move on.", Game.Shown);
		Assert.NotEqual(string.Empty, CardHandle.bubbleResponseText.text);
		Game.Press(KeyCode.Space);
		Game.Wait(1);
		Assert.Equal("circle_score", Application.loadedLevelName);
		Game.NoErrors();
	}

	[Fact]
	public void AnEmptyNameIsNoName()
	{
		Game.ToCards("");
		// The whole screen log is the failure message.
		Assert.True(Globe.noName, Game.Shown);
	}
}
