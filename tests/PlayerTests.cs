using Xunit;

// the Player as a user runs it, by input alone: the pause menu in the stairway, the chapter doors one by one, the last
// door to room_Alast, a card said there, the movie and the credits, the end menu's Quit
public class PlayerTests
{
	[Fact]
	public void InputAloneShowsThePauseMenuAndReachesTheEnd()
	{
		// Each "wait N" runs N frames. "wait 9000" covers the movie and the credits before the end
		// menu takes the arrows and Return.
		Game.Play("wait 60", "Return", "wait 30", "type Alex", "Return", "wait 200", "DownArrow", "Space", "wait 40", "Space", "wait 5",
			"Escape", "mouse 640 400", "wait 2", "mouse 1200 720", "wait 2", "click", "wait 10", "touch goal(Clone)",
			"touch doorHold1/door_chapter", "wait 40", "Space", "wait 5", "touch doorHold2/door_chapter", "wait 40", "Space", "wait 5",
			"touch doorHold3/door_chapter", "wait 40", "Space", "wait 5", "touch doorlastHold/door_chapter", "wait 5",
			"touch conversationTrigger", "wait 15", "Space", "wait 15", "Space", "wait 15", "Space", "wait 15", "Space", "wait 15", "Space",
			"wait 15", "DownArrow", "Space", "wait 9000", "DownArrow", "DownArrow", "Return");
		// The goal touch in the stairway finds nothing, as the fourth line below expects. The
		// three starScore lines belong to the three chapter doors.
		string[] shown = { "== level stairway1 ==", "[camera] Camera_Menu: to the front (depth 100)", "[shown] text_restart",
			"[hidden] text_restart", "[shown] text_X", "[camera] Camera_Menu: back (depth -100)", "[hidden] text_X",
			"[touch] nothing called goal(Clone) is here", "[text] starScore: 0/10", "[text] starScore: 0/10", "[text] starScore: 0/10",
			"== level room_Alast ==", "[text] bubble1/TextMesh: Hi Alex,", "== level movie ==",
			"people said that to The Person Who is Never Coming Back.", "[text] Camera_Credits/Intertitle: 2014", "== level theEnd ==",
			"[gui] Quit?  (colour 1,0.3,0.3)", "[quit]" };
		// Lines must appear in this order. Each search starts past the previous match, so the
		// repeated starScore line must occur three separate times.
		int at = 0;
		foreach (string line in shown)
		{
			at = Game.Shown.IndexOf(line, at);
			Assert.True(at >= 0, line);
			at += line.Length;
		}
		// Three chapter doors taken in turn leave chapter 3.
		Assert.Equal(3, Globe.chapter);
		Game.NoErrors();
	}
}
