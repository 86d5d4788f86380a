/*
 * Stand-in for the program's server: the console program that runs it.
 * Usage: DALDARA.Mobile.StandInServer.exe <port> [--https] [--data <file>]
 */
using System;
using System.Globalization;
using System.Threading;

namespace DALDARA.Mobile.StandInServer
{
	internal static class Program
	{
		private static int Main(string[] args)
		{
			int port;
			if (args.Length < 1 || !int.TryParse(args[0], NumberStyles.None, CultureInfo.InvariantCulture, out port))
			{
				Console.Error.WriteLine("usage: DALDARA.Mobile.StandInServer.exe <port> [--https] [--data <file>]");
				return 1;
			}
			bool https = Array.IndexOf(args, "--https") > 0;
			int data = Array.IndexOf(args, "--data");
			using (Server server = Server.Start(port, https, data > 0 && data + 1 < args.Length ? args[data + 1] : null))
			{
				Console.WriteLine("Server listening on {0}://127.0.0.1:{1}/services/", https ? "https" : "http", port);
				Console.WriteLine(server.Command("help"));
				string line;
				while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
				{
					if (line.Trim().Length > 0)
					{
						Console.WriteLine(server.Command(line));
					}
				}
				if (line == null)
				{
					// no console (started in the background): serve until killed
					Thread.Sleep(Timeout.Infinite);
				}
			}
			return 0;
		}
	}
}
