/*
 * Returns current UTC time as whole seconds since the Unix epoch.
 */
using System;

public class TimeHelper
{
	public static int unixTime()
	{
		TimeSpan span = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1));
		return (int)span.TotalSeconds;
	}
}
