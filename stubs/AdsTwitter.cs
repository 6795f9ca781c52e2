// Stand-in for the game's Android Java class jp.co.peltalin.panel.Twitter (sharing to Twitter),
// reached through AndroidJavaObject from src/SocialManager.cs. CanShare answers true; share prints
// the message (line breaks as \n) and the image path, and answers whether the image file exists.
using System;
using System.IO;

namespace jp.co.peltalin.panel
{
	public class Twitter
	{
		public bool CanShare()
		{
			Console.WriteLine("Twitter CanShare True");
			return true;
		}

		public bool share(string message, string imagePath)
		{
			bool exists = File.Exists(imagePath);
			Console.WriteLine("Twitter share " + (message ?? "").Replace("\n", "\\n") + " image=" + imagePath + (exists ? "" : " (missing)"));
			return exists;
		}
	}
}
