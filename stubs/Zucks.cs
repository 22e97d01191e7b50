// Stand-in for the Zucks conversion-measurement plugin: prints the conversion it would send.
using System;

public static class ZucksMeasurePlugin
{
	public static void setConversionWithcode(string eventKey, string accountKey)
	{
		Console.WriteLine("[Zucks] Conversion event=" + eventKey + " account=" + accountKey);
	}
}
