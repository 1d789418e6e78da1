// Stands in for the game's account/feedback/analytics server: starts SproutServer on 127.0.0.1:<port> [saves-file].
using System;
using System.Threading;

namespace SproutStandIn
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			SproutServer server = new SproutServer();
			server.Start(int.Parse(args[0]), args.Length > 1 ? args[1] : null);
			Console.WriteLine("Sprout stand-in listening on http://127.0.0.1:" + args[0] + "/");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
