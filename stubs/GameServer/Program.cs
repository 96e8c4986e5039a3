// The plain stand-in of the game's HTTP server: the console entry point.
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 18080;
			Server server = Server.Start(port);
			Console.WriteLine("GameServer listening on " + server.Url);
			// Runs until the process is killed.
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
