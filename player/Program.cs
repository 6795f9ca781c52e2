// The start: plays the engine's part for the game's scripts. Loads Title, then reads commands
// from standard input, one a line, echoing each as "> command" before its output.
using System;
using System.Text;

namespace Panel.Player
{
	public static class Program
	{
		public static int Main()
		{
			Console.OutputEncoding = new UTF8Encoding(false);
			Commands.Start();
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (line.Trim().Length > 0) Console.WriteLine("> " + line.Trim());
				if (!Commands.Run(line)) return 0;
			}
			Commands.Run("quit");
			return 0;
		}
	}
}
