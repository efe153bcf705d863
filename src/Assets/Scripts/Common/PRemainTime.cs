using System;
using System.Globalization;
using UnityEngine;

// End time on the game clock (Time.realtimeSinceStartup seconds). Its string form is that end '@' the seconds left '@' the date
// written: read in the same run it is that end; in a later run, the seconds left less the real time passed since.
public class PRemainTime
{
	/// <summary>
	/// Fixed on the class's first use in this run.
	/// </summary>
	static DateTime g_startDate = DateTime.Now.AddSeconds(-Time.realtimeSinceStartup);	// the date at the game clock's 0

	public float endTime = 0f;

	public bool Attach(string str)
	{
		string[] split = (str ?? "").Split('@');
		if (3 != split.Length) return false;
		long ticks;
		// An unreadable date reads as 0, so it is treated as an earlier run.
		long.TryParse(split[2], out ticks);
		if (ticks >= g_startDate.Ticks)
			endTime = float.Parse(split[0], CultureInfo.InvariantCulture);
		else
			endTime = GValueParse.IntParse(split[1]) - (float)((g_startDate.Ticks - ticks) / (double)TimeSpan.TicksPerSecond);
		return true;
	}

	public void Reset(int h, int m, int s)
	{
		endTime = Time.realtimeSinceStartup + h * 3600 + m * 60 + s;
	}

	public int GetRemainSeconds()
	{
		// Small tolerance: 58.995 left shows 59, and 59.19 shows 60. Never below 0.
		return Math.Max(0, (int)Math.Ceiling(endTime - Time.realtimeSinceStartup - 0.01f));
	}

	public bool IsExpired()
	{
		return 0 >= GetRemainSeconds();
	}

	public string ToDayString()
	{
		int sec = GetRemainSeconds();
		// Days round up: 90000 seconds show D-2. Under a day, 3725 seconds show 01:02:05.
		return 86400 <= sec ? string.Format("D-{0}", (sec + 86399) / 86400) : string.Format("{0:00}:{1:00}:{2:00}", sec / 3600, sec / 60 % 60, sec % 60);
	}

	public override string ToString()
	{
		// R keeps the float exact when it is read back.
		return string.Format(CultureInfo.InvariantCulture, "{0:R}@{1}@{2}", endTime, GetRemainSeconds(), DateTime.Now.Ticks);
	}
}
