// Stand-in for the Rehearsals and Returns game server (not the real service): answers the game's requests from its own data files and what it has stored.
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace RehearsalsServer;

/// <summary>The game's data files plus the players and actions stored since start.</summary>
class Store
{
	static readonly JsonSerializerOptions JsonOptions = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	readonly string dataDir;
	readonly object gate = new();
	readonly List<Player> players = new();
	readonly List<PlayerAction> actions = new();

	record Player(int ID, string Name);
	record PlayerAction(int FigureID, int StatementID, int ChapterID, int PlayerID, int BackgroundID, DateTime Time);

	public Store(string dataDir)
	{
		this.dataDir = dataDir;
	}

	public Reply Figures(string editionID)
	{
		if (!TryInt(editionID, out int edition))
			return Reply.Text(404, "not found");
		return DataFile("figure" + edition.ToString(CultureInfo.InvariantCulture) + "01.txt");
	}

	public Reply Statements() => DataFile("statement101.txt");

	public Reply Minimal(string fileName)
	{
		if (fileName.Length == 0 || fileName.Contains('/') || fileName.Contains('\\') || fileName.Contains(".."))
			return Reply.Text(404, "not found");
		return DataFile(fileName);
	}

	Reply DataFile(string fileName)
	{
		string text = ReadData(fileName);
		return text == null ? Reply.Text(404, "not found") : Reply.Json(text);
	}

	string ReadData(string fileName)
	{
		string file = Path.Combine(dataDir, fileName);
		return File.Exists(file) ? File.ReadAllText(file) : null;
	}

	public Reply CreatePlayer(Dictionary<string, string> form)
	{
		if (!TryInt(form.GetValueOrDefault("AvatarSpriteID"), out int sprite) || !TryInt(form.GetValueOrDefault("EditionID"), out int edition))
			return Reply.Text(400, "AvatarSpriteID and EditionID must be numbers");
		string name = form.GetValueOrDefault("Name") ?? "";
		int id;
		lock (gate)
		{
			id = players.Count + 1;
			players.Add(new Player(id, name));
		}
		return Json(new
		{
			ID = id,
			Name = name,
			AvatarSpriteID = sprite,
			EditionID = edition,
			UniqueID = Guid.NewGuid().ToString(),
			DateCreated = Date(DateTime.UtcNow),
		});
	}

	public Reply LogPlayerAction(Dictionary<string, string> form)
	{
		string[] names = { "FigureID", "StatementID", "ChapterID", "PlayerID", "BackgroundID" };
		var v = new int[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			if (!TryInt(form.GetValueOrDefault(names[i]), out v[i]))
				return LogFailed(names[i] + " missing or not a number");
		}
		int figureID = v[0], statementID = v[1], playerID = v[3];
		var feelingOf = StatementFeelings();
		var totals = FeelingTotals(figureID);

		lock (gate)
		{
			if (playerID < 1 || playerID > players.Count)
				return LogFailed("unknown player");
			var action = new PlayerAction(figureID, statementID, v[2], playerID, v[4], DateTime.UtcNow);
			actions.Add(action);

			var same = actions.Where(a => a.FigureID == figureID && a.StatementID == statementID).ToList();
			var example = same.Count > 1 ? same[^2] : action;
			foreach (var a in actions.Where(a => a.FigureID == figureID))
			{
				if (feelingOf.TryGetValue(a.StatementID, out int type) && type >= 0 && type < totals.Length)
					totals[type]++;
			}
			return Json(new
			{
				UniqueID = Guid.NewGuid().ToString(),
				Message = "success",
				Statistics = new
				{
					FigureID = figureID,
					StatementID = statementID,
					NumberStatementToFigure = same.Count,
					ExamplePlayerName = players[example.PlayerID - 1].Name,
					ExamplePlayerDate = Date(example.Time),
					FigureFeelingTypeTotals = totals,
				},
			});
		}
	}

	static Reply LogFailed(string reason) => Json(new { UniqueID = "", Message = reason });

	// Statement ID -> FeelingType, from statement101.txt.
	Dictionary<int, int> StatementFeelings()
	{
		var feelingOf = new Dictionary<int, int>();
		string text = ReadData("statement101.txt");
		if (text == null)
			return feelingOf;
		using var doc = JsonDocument.Parse(text);
		foreach (var s in doc.RootElement.EnumerateArray())
		{
			if (s.TryGetProperty("ID", out var id) && s.TryGetProperty("FeelingType", out var type))
				feelingOf.TryAdd(id.GetInt32(), type.GetInt32());
		}
		return feelingOf;
	}

	// The figure's totals from the first feelings*01.txt that lists it; [0,0,0] when none does.
	int[] FeelingTotals(int figureID)
	{
		var files = Directory.GetFiles(dataDir, "feelings*01.txt");
		Array.Sort(files, StringComparer.Ordinal);
		foreach (var file in files)
		{
			using var doc = JsonDocument.Parse(File.ReadAllText(file));
			foreach (var f in doc.RootElement.EnumerateArray())
			{
				if (f.TryGetProperty("FigureID", out var id) && id.GetInt32() == figureID && f.TryGetProperty("FigureFeelingTypeTotals", out var list))
				{
					var totals = new int[3];
					int i = 0;
					foreach (var n in list.EnumerateArray().Take(totals.Length))
						totals[i++] = n.GetInt32();
					return totals;
				}
			}
		}
		return new int[3];
	}

	static bool TryInt(string s, out int value) => int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);

	static string Date(DateTime utc) => utc.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);

	static Reply Json(object value) => Reply.Json(JsonSerializer.Serialize(value, JsonOptions));
}
