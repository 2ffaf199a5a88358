// Stand-in for the Rehearsals and Returns game server (not the real service): answers the game's requests from its own data files and what it has stored.
namespace RehearsalsServer;

static class Program
{
	static int Main(string[] args)
	{
		if (args.Length < 1 || args.Length > 2 || !int.TryParse(args[0], out int port) || port < 0 || port > 65535)
		{
			Console.Error.WriteLine("usage: RehearsalsServer PORT [DATA_DIR]");
			return 2;
		}
		Server server;
		try
		{
			server = Server.Start(port, args.Length > 1 ? args[1] : null);
		}
		catch (Exception e) when (e is DirectoryNotFoundException || e is System.Net.Sockets.SocketException)
		{
			Console.Error.WriteLine(e.Message);
			return 1;
		}
		Console.WriteLine("RehearsalsServer listening on 127.0.0.1:" + server.Port);
		// Runs until the process is killed (Ctrl+C / SIGTERM).
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}
}
