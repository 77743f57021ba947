using System;
using System.IO;

static class Capture
{
	// What the action writes to the console, where the stand-ins report native calls and loaded levels.
	public static string Console(Action action)
	{
		var was = System.Console.Out;
		var writer = new StringWriter();
		System.Console.SetOut(writer);
		try
		{
			action();
		}
		finally
		{
			System.Console.SetOut(was);
		}
		return writer.ToString();
	}
}
