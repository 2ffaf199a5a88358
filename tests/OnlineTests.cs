using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// Online: the game's web requests go through HTTP_PROXY to the game server's stand-in
public class OnlineTests
{
	// nothing listens on port 1: a proxy there fails every request at once
	const string unreachable = "http://127.0.0.1:1";

	/// <summary>
	/// The editions differ in what the server returns: amazon gives playerID 1 and no feelings
	/// entries, while minimal gives playerID 0 and 28 entries.
	/// </summary>
	[Theory]
	[InlineData("amazon", 1, 0)]
	[InlineData("minimal", 0, 28)]
	public void OnlineFirstRunLoadsTheEditionOverHttpAndNameEntryLeadsToTheCards(string online, int playerID, int feelings)
	{
		OnServer(proxy => {
			Game.ToCards("Alex", online);
			Assert.Equal("Your Neighbor", Manage.figureList[0, 0].myName);
			Assert.Equal("Everything you can imagine is real.", LoadAnswers.statement_hold[2, 1].statementText);
			Assert.NotNull(CardHandle.theCards[0, 11]);
			Assert.Contains("[gui] Start Game", Game.Shown);
			Assert.Equal(feelings, Globe.figureFeelings.Count);
			Assert.Equal(playerID, Globe.playerID);
			Assert.NotNull(CardHandle.inventory[3]);
			Game.NoErrors();
		});
	}

	// an answer with an empty body is asked for again until the edition comes
	[Theory]
	[InlineData("amazon")]
	[InlineData("minimal")]
	public void AnEmptyAnswerIsAskedForAgainUntilTheEditionComes(string online)
	{
		// The server reads its edition files from this directory, so empty files here produce
		// answers with empty bodies.
		string data = Directory.CreateTempSubdirectory().FullName;
		string[] files = { "figure101.txt", "statement101.txt", "feelings101.txt" };
		foreach (string file in files) File.WriteAllText(Path.Combine(data, file), string.Empty);
		OnServer(proxy => {
			Game.Start(online);
			Game.Wait(60);
			Game.NoErrors();
			// The figure list is still null after the wait, so the empty answers were not taken as
			// an edition.
			Assert.Null(Manage.figureList[0, 0]);
			// The real edition files overwrite the empty ones, so the next repeated request
			// receives a full edition.
			foreach (string file in files) File.Copy(Path.Combine(AppContext.BaseDirectory, "Resources", "offline", file), Path.Combine(data, file), true);
			Game.Wait(60);
			Assert.Equal("Your Neighbor", Manage.figureList[0, 0].myName);
			Assert.NotNull(CardHandle.theCards[0, 11]);
			Game.NoErrors();
		}, data);
		Directory.Delete(data, true);
	}

	[Fact]
	public void ASaidCardsEncounterGetsTheServersStatistics()
	{
		OnServer(proxy => {
			Game.ToCards("Alex", "amazon");
			SayACardInTheFirstRoom();
			Assert.Equal(1, Globe.encounterCount);
			EncounterObject said = Globe.encounterList[0];
			Assert.Equal(1, said.figureID);
			Assert.False(string.IsNullOrEmpty(said.uniqueID));
			Assert.Equal(1, said.numberStatementToFigure);
			Assert.Equal("Alex", said.examplePlayerName);
			Assert.Matches(@"^\d{4}-\d\d-\d\dT\d\d:\d\d:\d\dZ$", said.examplePlayerDate);
			// Your Neighbor's totals in feelings101, and this card
			int[] totals = { 102, 24, 35 };
			// The expected totals are the file's totals plus this card; for example, feeling 1
			// expects {102, 25, 35}.
			totals[said.myFeeling]++;
			Assert.Equal(totals, said.figureFeelingTypeTotals);
			Game.NoErrors();
		});
	}

	[Fact]
	public void TheInternetCheckWarnsAfterTwoFailuresAndClearsWhenOnePasses()
	{
		OnServer(proxy => {
			Game.ToCards("Alex", "amazon");
			// After a long online stretch, menuGui -1 shows that no warning is up.
			Game.Wait(600);
			Assert.Equal(-1, MenuGui.menuGui);

			Environment.SetEnvironmentVariable("HTTP_PROXY", unreachable);
			Game.Wait(660);
			Assert.Equal(2, MenuGui.menuGui);
			Assert.Contains("We need the internet.", Game.Shown);
			// The report appears only at the second failure, because a single failure writes no
			// "Internet failed: 1".
			Assert.Contains("Internet failed: 2", Globe.textReport);
			Assert.DoesNotContain("Internet failed: 1", Globe.textReport);

			Environment.SetEnvironmentVariable("HTTP_PROXY", proxy);
			Game.Wait(180);
			Assert.Equal(-1, MenuGui.menuGui);
			Assert.Contains("Internet restored", Globe.textReport);

			// With the proxy unreachable again and the warning showing, Q still requests a quit.
			Environment.SetEnvironmentVariable("HTTP_PROXY", unreachable);
			Game.Wait(660);
			Game.Press(KeyCode.Q);
			Assert.True(Engine.QuitRequested);
		});
	}

	[Fact]
	public void FiveFailedLogsSendAnAlertMail()
	{
		OnServer(proxy => {
			Game.Start("amazon");
			Game.Wait(10);
			// Port 0 lets the system choose a free port, which is read back for the mailer below.
			TcpListener smtp = new TcpListener(IPAddress.Loopback, 0);
			smtp.Start();
			mono_gmail mailer = ((GameObject)Resources.Load("QueryGameObject")).AddComponent<mono_gmail>();
			mailer.smtpHost = "127.0.0.1";
			mailer.smtpPort = ((IPEndPoint)smtp.LocalEndpoint).Port;
			// Accepting starts before any log fails, so the mailer's connection is waiting to be
			// taken.
			Task<string> mail = ReceiveMail(smtp);
			try
			{
				// no name was entered: the server knows no such player
				LogAnEncounter();
				// These first two logs fail on the server's side, and the three after the proxy
				// switch fail on the network; all five count toward the alert.
				LogAnEncounter();
				Environment.SetEnvironmentVariable("HTTP_PROXY", unreachable);
				LogAnEncounter();
				LogAnEncounter();
				Assert.DoesNotContain("alert mail", Globe.textReport);
				LogAnEncounter();
				Assert.Contains("alert mail sent: 5 failed logs", Globe.textReport);
				// Result blocks until the SMTP conversation has ended.
				Assert.Contains("Subject: Rehearsals and Returns: 5 failed logs", mail.Result);

				// With the listener stopped, the sixth failure's mail cannot connect.
				smtp.Stop();
				LogAnEncounter();
				Assert.Contains("alert mail failed", Globe.textReport);
			}
			finally
			{
				// The component was added to the loaded QueryGameObject asset, which
				// LogAnEncounter instantiates, so it is removed here.
				UnityEngine.Object.DestroyImmediate(mailer);
				smtp.Stop();
			}
		});
	}

	// the stand-in server on a free port, every web request of the game sent to it
	static void OnServer(Action<string> play, string data = null)
	{
		// Port 0 picks a free port, and server.Port reports the one actually used.
		RehearsalsServer.Server server = RehearsalsServer.Server.Start(0, data);
		string proxy = "http://127.0.0.1:" + server.Port;
		Environment.SetEnvironmentVariable("HTTP_PROXY", proxy);
		try
		{
			play(proxy);
		}
		finally
		{
			Environment.SetEnvironmentVariable("HTTP_PROXY", null);
			server.Stop();
		}
	}

	// from the dealt cards through circle_score and the stairway into the first figure's room; the figure is reached
	// and a wisdom card said
	static void SayACardInTheFirstRoom()
	{
		Game.Press(KeyCode.DownArrow);
		Game.Press(KeyCode.Space);
		Game.Wait(30);
		Game.Press(KeyCode.Space);
		Game.Wait(60);
		// The door is found by name among all colliders.
		Game.Touch(Array.Find(UnityEngine.Object.FindObjectsOfType<Collider>(), c => c.name == "door_base_2").gameObject);
		Game.Wait(60);
		Game.Press(KeyCode.Space);
		Game.Wait(60);
		Game.Touch(GameObject.Find("goal(Clone)"));
		Game.Wait(120);
		// Each Space steps through one of the figure's lines, and after the fourth the inventory
		// is open.
		for (int i = 0; i < 4; i++)
		{
			Game.Press(KeyCode.Space);
			Game.Wait(60);
		}
		Game.Press(KeyCode.DownArrow);
		Game.Press(KeyCode.Space);
		Game.Wait(10);
	}

	// a said card's log, as CardHandle starts it
	static void LogAnEncounter()
	{
		GameObject query = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("QueryGameObject"));
		query.GetComponent<QueryLogPlayer>().PublicLogPlayerStart(1, "Your Neighbor", "Hello.", 0, 0, 0, "1", 1, "room_100");
		// The short wait lets the log request finish and report.
		Game.Wait(2);
	}

	// an SMTP server for one mail: what the client sent
	static Task<string> ReceiveMail(TcpListener listener)
	{
		return Task.Run(() => {
			using (TcpClient client = listener.AcceptTcpClient())
			{
				StreamReader reader = new StreamReader(client.GetStream());
				StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
				StringBuilder mail = new StringBuilder();
				bool data = false;
				string line;
				// SMTP clients wait for a 220 greeting before sending anything.
				writer.WriteLine("220 ready");
				while ((line = reader.ReadLine()) != null)
				{
					mail.AppendLine(line);
					// Once in DATA, only a line holding just "." ends the message.
					if (data && line == ".") break;
					if (data) continue;
					// Every command gets 250, except DATA, which gets 354 and switches to reading
					// message lines without replies.
					data = line.StartsWith("DATA");
					writer.WriteLine(data ? "354 go on" : "250 ok");
				}
				// This final 250 accepts the message.
				writer.WriteLine("250 ok");
				return mail.ToString();
			}
		});
	}
}
