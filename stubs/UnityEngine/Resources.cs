// Stand-in for the Unity 4 engine (not the real UnityEngine): Resources.Load from the game's data folder, and WWW over HTTP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		// host API: the game's Assets/Resources folder, as copied next to the program
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		// a text file is a TextAsset; NAME.prefab lists a prefab's children, one path a line, each optionally
		// followed by a component and its field values ("door_full DoorOpen", "doorHold2 DoorChapter myChapter=2",
		// "door_base_2 UnityEngine.BoxCollider"); anything else is a blank placeholder prefab (the art and sound are not shipped)
		public static Object Load(string path)
		{
			Object found;
			if (loaded.TryGetValue(path, out found)) return found;
			string file = Path.Combine(Root, path);
			if (File.Exists(file + ".txt"))
			{
				found = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
			}
			else
			{
				GameObject prefab = Engine.Placeholder(Path.GetFileName(path), null, true);
				if (File.Exists(file + ".prefab"))
				{
					foreach (string line in File.ReadAllLines(file + ".prefab"))
					{
						string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
						if (words.Length == 0 || words[0].StartsWith("#")) continue;
						Transform part = words[0] == "." ? prefab.transform : prefab.transform.Find(words[0]);
						if (words.Length > 1) AddScript(part.gameObject, words[1], words.Skip(2));
					}
				}
				found = prefab;
			}
			loaded[path] = found;
			return found;
		}

		static void AddScript(GameObject g, string typeName, IEnumerable<string> fields)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).First(t => t != null);
			Component c = g.AddComponent(type);
			foreach (string f in fields)
			{
				string[] kv = f.Split('=');
				FieldInfo fi = type.GetField(kv[0]);
				fi.SetValue(c, Convert.ChangeType(kv[1], fi.FieldType, System.Globalization.CultureInfo.InvariantCulture));
			}
		}
	}

	public sealed class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	// a real HTTP GET, or a form POST; the proxy comes from HTTP_PROXY
	public sealed class WWW
	{
		static List<Task> inFlight = new List<Task>();
		volatile bool done;
		string body = string.Empty;
		string failure;

		public string url { get; private set; }
		public string text { get { return body; } }
		public string error { get { return failure; } }
		public bool isDone { get { return done; } }
		public float uploadProgress { get { return done ? 1f : 0f; } }

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			Task t = Fetch(form);
			lock (inFlight) inFlight.Add(t);
		}

		async Task Fetch(WWWForm form)
		{
			string proxy = Environment.GetEnvironmentVariable("HTTP_PROXY") ?? Environment.GetEnvironmentVariable("http_proxy");
			HttpClientHandler handler = new HttpClientHandler { UseProxy = proxy != null, Proxy = proxy != null ? new WebProxy(proxy) : null };
			try
			{
				using (HttpClient client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) })
				{
					HttpResponseMessage r = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
					body = await r.Content.ReadAsStringAsync();
					if (!r.IsSuccessStatusCode) failure = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
			done = true;
		}

		// host API: a frame waits for the requests in flight
		public static void WaitForAll(TimeSpan timeout)
		{
			Task[] all;
			lock (inFlight)
			{
				all = inFlight.ToArray();
				inFlight.Clear();
			}
			Task.WaitAll(all, timeout);
		}
	}
}
