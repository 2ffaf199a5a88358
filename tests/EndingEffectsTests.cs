/*
 * Drives whole runs of the game through the Game helper to check the ending movie's sentences, the
 * credits and where they lead, the end menu, and a set of scene effects. Say records encounters
 * the way the cards level does, and the movie and credits then read what was recorded. Movie and
 * Credits press Space at fixed frame intervals and read back what the screen log gathered, which
 * Lines filters by a prefix. Each test begins with Game.Start, ToCards or ToStairway, which put
 * the scripts' static state back as at launch, so the tests depend on that reset and on running
 * one at a time. The remaining checks read live objects found by name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The ending movie, the credits and the end menu; the scene effects
public class EndingEffectsTests
{
	/// <summary>
	/// The final figure's name is used both as the recorded figure and inside the expected
	/// sentences, so a change must be made in both places.
	/// </summary>
	const string Last = "The Person Who is Never Coming Back";

	// an encounter recorded as CardHandle.PlatformLevelCardChosen records it
	static EncounterObject Say(int figureID, string figure, string sprite, int chapter, int feeling, int cardNum)
	{
		// Each call makes a new copy of the QueryGameObject prefab, which Resources.Load builds
		// once and then hands back from its cache; the copy's QueryLogPlayer records one
		// encounter.
		GameObject q = (GameObject)Object.Instantiate(Resources.Load("QueryGameObject"));
		q.GetComponent<QueryLogPlayer>().PublicLogPlayerStart(figureID, figure, "What I said " + cardNum, feeling, cardNum, chapter, sprite, 1, chapter == 4 ? "room_Alast" : "room_1");
		// The newest encounter sits at encounterCount - 1; returning it lets a test set its server
		// fields before the movie reads them.
		return Globe.encounterList[Globe.encounterCount - 1];
	}

	// the movie (as room_Alast loads it), each encounter's sentence skipped on by a key
	static string[] Movie(int count)
	{
		// Loading movie straight from the cards level means the movie reads only the encounters
		// that Say recorded; two frames let it start and show its first sentence.
		Application.LoadLevel("movie");
		Game.Wait(2);
		// The first sentence is already up, so count sentences take count - 1 presses; Movie(6)
		// runs five rounds of 100 + 1 + 61 = 162 frames.
		for (int i = 1; i < count; i++)
		{
			// The 100 frames let the current sentence finish before Space skips it, and the 61
			// after let the next one appear; together these waits set when each key lands.
			Game.Wait(100);
			Game.Press(KeyCode.Space);
			Game.Wait(61);
		}
		// Each sentence shown in the guiResponse GUI text was logged with this prefix, so the
		// result lists them in the order they were shown.
		return Lines("[guitext] guiResponse: ");
	}

	static string[] Lines(string start)
	{
		// Splits the whole screen log into lines, keeps those that begin with start, then strips
		// the prefix and any trailing carriage return so that \r\n line ends give the same
		// strings.
		return Game.Shown.Split('\n').Where(l => l.StartsWith(start)).Select(l => l.Substring(start.Length).TrimEnd('\r')).ToArray();
	}

	static string Clip(string name)
	{
		// Throws if no object has that name, or if it has no animated sprite; CurrentClip stays
		// null until Play or PlayFromFrame runs, so an unplayed sprite throws as well.
		return GameObject.Find(name).GetComponent<tk2dAnimatedSprite>().CurrentClip.name;
	}

	// the credits, each title skipped on by a key
	static string[] Credits()
	{
		// A first key after 100 frames, then 12 more keys 31 frames apart and 61 frames to settle;
		// the tests expect this to carry the credits to their last title and on to the next level.
		Game.Wait(100);
		Game.Press(KeyCode.Space);
		for (int i = 0; i < 12; i++)
		{
			Game.Wait(31);
			Game.Press(KeyCode.Space);
		}
		Game.Wait(61);
		// The text mesh logs a title only when it changes and is not empty, so this counts the
		// distinct titles shown in Camera_Credits' Intertitle.
		return Lines("[text] Camera_Credits/Intertitle: ");
	}

	[Fact]
	public void OfflineMovieComparesEachEncounterWithOthersThenCreditsLeadToTheEnd()
	{
		// Six encounters across chapters 0 to 4; the first two repeat one figure and one card, and
		// each still gets its own sentence.
		Game.ToCards();
		Say(1, "Your Neighbor", "1", 0, 0, 2);
		Say(1, "Your Neighbor", "1", 0, 0, 2);
		Say(12, "Captain\nBrand", "6", 1, 1, 7);
		Say(31, "Your Mother", "107", 3, 0, 3);
		Say(32, "Your Father", "15", 3, 2, 0);
		Say(300, Last, "300", 4, 0, 1);
		string[] said = Movie(6);
		// The figure name "Captain\nBrand" comes out as CaptainBrand, so the movie drops the line
		// break; feelings 0, 1 and 2 read as nice, hateful and wise.
		Assert.Equal(new[] {
			"10 out of 161 people said that to Their Neighbor.",
			"Players tend to be nice, and you were as well.",
			"Recently someone also said something very hateful to CaptainBrand.",
			"83 out of 165 people said something nice to Their Mother.",
			"Most people said something wise to Their Father.",
			"Not that many people said that to " + Last + "." }, said);
		// The bubble holds the last encounter's text, card 1 in room_Alast.
		Assert.Contains("[text] bubblePresentText: What I said 1", Game.Shown);
		// Nine FigureZ clones stand after the movie, and one plays figure6z, the clip that goes
		// with sprite "6" given to the third encounter.
		Assert.Equal(9, Object.FindObjectsOfType<tk2dAnimatedSprite>().Count(a => a.name == "FigureZ(Clone)"));
		Assert.Contains(Object.FindObjectsOfType<tk2dAnimatedSprite>(), a => a.name == "FigureZ(Clone)" && a.CurrentClip.name == "figure6z");
		Assert.StartsWith("boy", Clip("avatar"));
		Assert.True(GameObject.Find("a_hold").transform.position.x < -2000f);

		// Line breaks in a title are logged as a backslash and n, hence the escaped backslash in
		// the ninth title.
		string[] credits = Credits();
		Assert.Equal(11, credits.Length);
		Assert.Equal("Rehearsals and Returns", credits[0]);
		Assert.Equal("Dedicated To \\nCameron Ellery", credits[8]);
		Assert.Equal("2014", credits[10]);
		// Offline, the credits end on the theEnd level.
		Assert.Equal("theEnd", Application.loadedLevelName);
		Game.NoErrors();
	}

	// FeelingIsStrong: wisdom in most encounters, or more hate than love, or else love; it is said once, when the player says it
	[Theory]
	[InlineData(1, 1, 5, "Players tend to be nice, but you were often hateful.")]
	[InlineData(2, 2, 5, "Players tend to be nice, but you were often wise.")]
	[InlineData(0, 1, 2, "Most people said something unkind to CaptainBrand.")]
	public void TheMovieSaysOnceWhatThePlayerTendedToSay(int first, int then, int cardNum, string second)
	{
		// Both encounters fall in chapters before the last; with only two, the second sentence
		// carries the verdict, naming the player's tendency when both share a feeling and the
		// figure's own statistic in the love-then-hate row.
		Game.ToCards();
		Say(2, "Your Boss", "2", 0, first, 1);
		Say(12, "Captain\nBrand", "6", 1, then, cardNum);
		Assert.Equal(second, Movie(2)[1]);
	}

	// amazon: the server's statistics and an example player; an encounter the server did not date is left out
	[Fact]
	public void AmazonMovieUsesTheServerStatisticsAndCreditsLeadToTwitterWithTweets()
	{
		// Only boss and last get server fields below; the other two keep none and are left out of
		// the movie, each logged as a bad date in its group.
		Game.ToCards();
		EncounterObject boss = Say(2, "Your Boss", "2", 0, 0, 1);
		Say(1, "Your Neighbor", "1", 0, 0, 2);
		Say(21, "Baron\nGrey", "8", 2, 2, 0);
		EncounterObject last = Say(300, Last, "300", 4, 1, 8);
		// Switching to amazon only after ToCards has run offline means the encounters were
		// recorded offline and only the movie and credits use the server fields.
		Manage.online = "amazon";
		foreach (EncounterObject e in new[] { boss, last })
		{
			e.numberStatementToFigure = 7;
			e.figureFeelingTypeTotals = new[] { 30, 20, 10 };
			e.examplePlayerName = "Sam";
			e.examplePlayerDate = "2016-10-17T13:12:35Z";
		}
		// 60 is the sum of the feeling totals 30 + 20 + 10, and 7 is numberStatementToFigure; the
		// example player's line follows after an escaped line break.
		Assert.Equal(new[] { "7 out of 60 people said that to Their Boss.\\nOne of them was named Sam.", "Most people said something hateful to " + Last + "." }, Movie(2));
		Assert.Contains("bad date when sorting first group: Your Neighbor", Game.Shown);
		// The log keeps the figure name's line break, unlike the movie's sentences.
		Assert.Contains("bad date when sorting middle group: Baron\nGrey", Game.Shown);
		Assert.Equal(11, Credits().Length);
		// In this mode the credits lead to twitter instead of theEnd; its first offer is lit red
		// (1,0.3,0.3), and Down then Return goes back to cards.
		Assert.Equal("twitter", Application.loadedLevelName);
		Game.Wait(2);
		Assert.Contains("[gui] Tweet one of your interactions?  (colour 1,0.3,0.3", Game.Shown);
		Game.Press(KeyCode.DownArrow);
		Game.Press(KeyCode.Return);
		Game.Wait(1);
		Assert.Equal("cards", Application.loadedLevelName);
	}

	[Fact]
	public void AmazonMovieWithNoDatedEncounterGoesStraightToTheCredits()
	{
		Game.ToCards();
		// One encounter with no server date leaves nothing to show: within 30 frames the movie
		// logs all bad returns, the credits' first title is up, and no sentence was shown.
		Say(2, "Your Boss", "2", 0, 0, 1);
		Manage.online = "amazon";
		Application.LoadLevel("movie");
		Game.Wait(30);
		Assert.Contains("all bad returns", Game.Shown);
		Assert.Equal("Rehearsals and Returns", GameObject.Find("Intertitle").GetComponent<tk2dTextMesh>().text);
		Assert.Empty(Lines("[guitext] guiResponse: "));
	}

	// Up and down move the red choice round; alternate edition, play again, quit
	[Fact]
	public void EndMenuChoosesAnEditionPlaysAgainOrQuits()
	{
		Game.ToCards();
		Application.LoadLevel("theEnd");
		Game.Wait(2);
		// Replace drops carriage returns so the log's end compares with \n alone; the red colour
		// marks the current choice and black the others.
		Assert.EndsWith("[gui] Play an alternate edition?  (colour 1,0.3,0.3)\n[gui] Play again?  (colour 0,0,0)\n[gui] Quit?  (colour 0,0,0)\n", Game.Shown.Replace("\r", ""));
		Game.Press(KeyCode.DownArrow);
		Assert.EndsWith("[gui] Play an alternate edition?  (colour 0,0,0)\n[gui] Play again?  (colour 1,0.3,0.3)\n[gui] Quit?  (colour 0,0,0)\n", Game.Shown.Replace("\r", ""));
		// Play again reloads cards with the player's name cleared.
		Game.Press(KeyCode.Return);
		Game.Wait(1);
		Assert.Equal("cards", Application.loadedLevelName);
		Assert.Equal(string.Empty, Globe.playerName);

		Application.LoadLevel("theEnd");
		Game.Wait(2);
		// Return on the first choice opens the edition list with the current edition lit; Down and
		// Return then pick edition 2 and reload cards.
		Game.Press(KeyCode.Return);
		Game.Wait(1);
		Assert.Contains("[gui] Main Edition (current)  (colour 1,0.3,0.3)", Game.Shown);
		Game.Press(KeyCode.DownArrow);
		Game.Press(KeyCode.Return);
		Game.Wait(1);
		Assert.Equal(2, Globe.editionActive);
		Assert.Equal("cards", Application.loadedLevelName);

		Application.LoadLevel("theEnd");
		Game.Wait(2);
		// Up from the first choice wraps to Quit, the last; the quit request is checked without
		// waiting a frame.
		Game.Press(KeyCode.UpArrow);
		Game.Press(KeyCode.Return);
		Assert.True(Engine.QuitRequested);
		Game.NoErrors();
	}

	// the way into a figure room: cards, the chapter score, the stairway's first door, the intertitle
	static GameObject Room()
	{
		// From stairway1, 120 frames to settle, then touching the first door enters; 120 more
		// frames and Space pass the intertitle into the room.
		Game.ToStairway();
		Game.Wait(120);
		Game.Touch(GameObject.Find("door_base_2"));
		Game.Wait(120);
		Game.Press(KeyCode.Space);
		Game.Wait(2);
		return GameObject.Find("capsule_controller");
	}

	static T[] All<T>(string name) where T : Component
	{
		// Matches the exact object name, so clones are asked for with their "(Clone)" suffix.
		return Object.FindObjectsOfType<T>().Where(c => c.name == name).ToArray();
	}

	// The effects of a figure room, of room_Alast and those placed on a level
	[Fact]
	public void SceneEffectsDoTheirVisibleWork()
	{
		GameObject body = Room();
		Assert.StartsWith("room_", Application.loadedLevelName);
		Paralax cloud = All<Paralax>("cloud1(Clone)").First();
		float cloudX = cloud.transform.position.x;
		// Thirty one-frame presses move the cloud 3.5 × 0.71 ≈ 2.485 units, checked to one decimal
		// place.
		for (int i = 0; i < 30; i++) Game.Press(KeyCode.RightArrow);
		Assert.Equal(cloudX + 3.5f * 0.71f, cloud.transform.position.x, 1);
		Assert.Equal(270, All<Paralax>("cloud1(Clone)").Length);
		Assert.Equal(400, GameObject.Find("Main_Camera").transform.Cast<Transform>().Count(t => t.name == "star_sky(Clone)"));
		Assert.Equal(0.1f, GameObject.Find("skyElement").GetComponent<tk2dSprite>().color.a);
		Assert.True(GameObject.Find("skyElement").transform.position.y > 30f);
		Assert.NotEqual(6f, GameObject.Find("starRotate").transform.position.x);
		Assert.Equal(0.9f, GameObject.Find("hole").transform.localScale.x, 2);
		Assert.StartsWith("Horizon_", GameObject.Find("horizon").transform.Cast<Transform>().Single().name);
		// Placed before the 20 seconds run: the Lock should then stand at the body's position, and
		// the DeleteMeSoon object should be gone.
		Lock follower = Scenes.Place("lock", 40f, 40f).AddComponent<Lock>();
		follower.InitIt(body);
		GameObject soon = Scenes.Place("soon");
		soon.AddComponent<DeleteMeSoon>();

		Renderer cover = GameObject.Find("cover").renderer, lightning = GameObject.Find("lightning").renderer;
		bool flashed = false;
		// At no frame may cover and lightning both be on; at least one must show at some frame,
		// and both must be off at 20 seconds.
		while (Time.timeSinceLevelLoad < 20f)
		{
			Assert.False(cover.enabled && lightning.enabled);
			flashed |= cover.enabled || lightning.enabled;
			Game.Wait(1);
		}
		Assert.True(flashed && !cover.enabled && !lightning.enabled, "lightning");
		Transform grid = All<Transform>("GlitchGrid").First();
		Assert.True(grid.GetComponent<GlitchEat>().moveY < 0f && grid.localPosition.y < 0f, "dissolve");
		Assert.Equal(0.7f, Globe.windSound.GetComponent<AudioSource>().volume, 1);
		Assert.Equal(body.transform.position, follower.transform.position);
		// Unity's overloaded bool makes a destroyed object false.
		Assert.False(soon);
		Scenes.Place("judges").AddComponent<Judges>();
		Game.Press(KeyCode.Space);
		// Space with Judges placed loads aConfig.
		Assert.Equal("aConfig", Application.loadedLevelName);

		Application.LoadLevel("room_Alast");
		Game.Wait(60);
		float y = GameObject.Find("anim").transform.position.y;
		// After 60 frames in room_Alast, ten BackgroundOne pieces lie within 10 units of anim's
		// height, and every wallPattern1 clone lies between 48.1 below and 55 above it.
		Assert.Equal(10, Object.FindObjectsOfType<BackgroundOne>().Count(r => Mathf.Abs(r.transform.position.y - y) <= 10f));
		Assert.NotEmpty(All<Wallpaper>("wallPattern1(Clone)"));
		Assert.All(All<Wallpaper>("wallPattern1(Clone)"), w => Assert.InRange(w.transform.position.y - y, -48.1f, 55f));
		Game.NoErrors();
	}

	// Scoot: a thing slides to its spot, then loses the Scoot, or goes, or moves out of sight; a new level ends the slide
	[Theory]
	[InlineData(true, false, false, false)]
	[InlineData(false, true, false, false)]
	[InlineData(true, false, true, false)]
	[InlineData(true, false, false, true)]
	public void ScootArrivesThenLetsGo(bool destroyScoot, bool destroyAll, bool disappear, bool newLevel)
	{
		Game.Start();
		GameObject thing = Scenes.Place("thing", 10f, 0f);
		// Kept across loads, so a new level removes only the Scoot, and the checks see only the
		// Scoot's own response.
		Object.DontDestroyOnLoad(thing);
		Scoot scoot = thing.AddComponent<Scoot>();
		scoot.InitIt(new Vector3(0f, 5f, 0f), destroyScoot, destroyAll, disappear, 0f, 0.01f, 0.1f);
		if (newLevel) Application.LoadLevel("circle_score");
		Game.Wait(2);
		// Unity's == null is true for a destroyed component; after two frames the Scoot is gone
		// only in the new-level row.
		Assert.Equal(newLevel, scoot == null);
		Game.Wait(100);
		// After 100 more frames the thing is gone only with destroyAll, and in every row the Scoot
		// is gone.
		Assert.Equal(destroyAll, thing == null);
		Assert.True(scoot == null);
		// A thing still there stands at x 0, the target's x, unless disappear moved it to -99999.
		if (thing && !newLevel) Assert.Equal(disappear ? -99999f : 0f, thing.transform.position.x, 1);
	}

	// SoundFadeObject: the volume moves to its goal, then the fader goes, and the sound with it when let go
	[Theory]
	[InlineData(0f, 0.01f, 0.5f, false)]
	[InlineData(0.6f, -0.01f, 0.2f, true)]
	public void SoundFadesToItsGoal(float from, float adjust, float goal, bool letGo)
	{
		Game.Start();
		GameObject sound = Scenes.Place("sound");
		AudioSource audio = sound.AddComponent<AudioSource>();
		audio.volume = from;
		// The fader moves the volume by adjust toward goal: 0 up to 0.5 in the first row, 0.6 down
		// to 0.2 in the second, where letting go takes the sound away too.
		LoadAnswers.PublicOneSoundVolume(0f, adjust, goal, sound, letGo);
		Game.Wait(30);
		// At 30 frames the fader still runs; at 60 the volume is at goal to one decimal place and
		// the fader has removed itself.
		Assert.NotEmpty(All<SoundFadeObject>("SoundFadeObject(Clone)"));
		Game.Wait(30);
		Assert.Equal(goal, audio.volume, 1);
		Assert.Empty(All<SoundFadeObject>("SoundFadeObject(Clone)"));
		Assert.Equal(letGo, sound == null);
	}

	// FadeDown on each kind of part: sprite with text, GUI texture, GUI text, text mesh, mesh, animated sprite; and back up
	// with FadeUp on the two kinds its callers fade up (sprite with text, GUI texture)
	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	[InlineData(5)]
	public void FadesWorkOnEachKindOfPart(int type)
	{
		Game.Start();
		GameObject part = Scenes.Place("part");
		// The child named text gives type 0 a text mesh that fades along with the sprite.
		Scenes.Place("text", 0f, 0f, part);
		FadeDown down = part.AddComponent<FadeDown>();
		down.InitIt(0.05f, 10, type, 0.5f);
		Game.Wait(40);
		Assert.True(Alpha(part, type) <= 0f && down == null);
		// Only types 0 and 1 go on to FadeUp.
		if (type > 1) return;
		FadeUp up = part.AddComponent<FadeUp>();
		up.InitIt(0.05f, 10, type, 0.5f, 0.8f);
		Game.Wait(40);
		// FadeUp ends at exactly 0.8 and removes itself.
		Assert.True(Alpha(part, type) == 0.8f && up == null);
	}

	static float Alpha(GameObject part, int type)
	{
		switch (type)
		{
			// Type 0 also requires the child text's alpha to equal the sprite's, so the two fade
			// together.
			case 0: Assert.Equal(part.GetComponent<tk2dSprite>().color.a, part.transform.Find("text").GetComponent<tk2dTextMesh>().color.a); return part.GetComponent<tk2dSprite>().color.a;
			case 1: return part.GetComponent<GUITexture>().color.a;
			case 2: return part.GetComponent<GUIText>().material.color.a;
			case 3: return part.GetComponent<tk2dTextMesh>().color.a;
			case 4: return part.GetComponent<MeshRenderer>().material.color.a;
			// Type 5, and any other number, reads the animated sprite.
			default: return part.GetComponent<tk2dAnimatedSprite>().color.a;
		}
	}
}
