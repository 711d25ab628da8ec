// Starts in the menu scene on a 1280 by 720 screen and reads one input a line from standard input,
// printing the screen after each: click X Y, drag X1 Y1 X2 Y2, pinch X Y FROM TO, hold X Y SECONDS,
// key NAME, wait SECONDS. Screen positions are pixels from the lower left.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		Screen.width = 1280;
		Screen.height = 720;
		Scenes.register();
		Host.LoadScene(Scenes.MENU);
		Host.Frame();
		Console.Write(ScreenPrinter.print());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			try
			{
				run(words);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine("? " + line + " (click X Y, drag X1 Y1 X2 Y2, pinch X Y FROM TO, hold X Y SECONDS, key Escape, wait SECONDS)");
				continue;
			}
			Console.WriteLine("> " + line);
			Console.Write(ScreenPrinter.print());
		}
		return 0;
	}

	private static void run(string[] words)
	{
		Func<int, float> number = i => float.Parse(words[i], CultureInfo.InvariantCulture);
		switch (words[0])
		{
		case "click": Player.click(number(1), number(2)); break;
		case "drag": Player.drag(number(1), number(2), number(3), number(4)); break;
		case "pinch": Player.pinch(number(1), number(2), number(3), number(4)); break;
		case "hold": Player.hold(number(1), number(2), number(3)); break;
		case "key": Player.key(Enum.Parse<KeyCode>(words[1], true)); break;
		case "wait": Player.wait(number(1)); break;
		default: throw new FormatException();
		}
	}
}
