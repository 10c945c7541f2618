// Stand-in for the Android share bridge (a native plugin): shares are printed and the last one kept.
using System;

public static class AndroidShare
{
	// The last share, for tests: its kind ("text", "image", "whatsapp") and arguments.
	public static string LastKind;
	public static string LastTitle;
	public static string LastText;
	public static string LastSubject;
	public static string LastImagePath;

	public static void ShareText(string subject, string message, string title)
	{
		Keep("text", title, message, subject, null);
		Print("text", subject, message, title);
	}

	public static void ShareImage(string title, string text, string imagePath)
	{
		Keep("image", title, text, null, imagePath);
		Print("image", title, text, imagePath);
	}

	public static void ShareImageToWhatsapp(string title, string text, string imagePath)
	{
		Keep("whatsapp", title, text, null, imagePath);
		Print("whatsapp", title, text, imagePath);
	}

	static void Keep(string kind, string title, string text, string subject, string imagePath)
	{
		LastKind = kind;
		LastTitle = title;
		LastText = text;
		LastSubject = subject;
		LastImagePath = imagePath;
	}

	static void Print(string kind, params string[] args)
	{
		Console.WriteLine("[share] " + kind + " | " + string.Join(" | ", args));
	}
}
