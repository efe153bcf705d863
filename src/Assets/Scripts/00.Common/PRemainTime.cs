using System;
using System.Globalization;
using UnityEngine;

// End time on the game clock (Time.realtimeSinceStartup seconds); its string form is that end time.
public class PRemainTime
{
	public float endTime = 0f;

	public bool Attach(string str)
	{
		return !string.IsNullOrEmpty(str) && float.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out endTime);
	}

	public void Reset(int h, int m, int s)
	{
		endTime = Time.realtimeSinceStartup + h * 3600 + m * 60 + s;
	}

	public int GetRemainSeconds()
	{
		return Math.Max(0, (int)Math.Ceiling(endTime - Time.realtimeSinceStartup - 0.01f));
	}

	public bool IsExpired()
	{
		return 0 >= GetRemainSeconds();
	}

	public string ToDayString()
	{
		int sec = GetRemainSeconds();
		return 86400 <= sec ? string.Format("D-{0}", (sec + 86399) / 86400) : string.Format("{0:00}:{1:00}:{2:00}", sec / 3600, sec / 60 % 60, sec % 60);
	}

	public override string ToString()
	{
		return endTime.ToString("R", CultureInfo.InvariantCulture);
	}

	#region Save
	// saved form: remaining seconds '@' DateTime.Now ticks; the real time passed is taken off on load
	public string ToSaveString()
	{
		return string.Format("{0}@{1}", GetRemainSeconds(), DateTime.Now.Ticks);
	}

	public bool AttachSaveString(string str)
	{
		string[] split = (str ?? "").Split('@');
		if (2 != split.Length) return false;
		long ticks;
		long.TryParse(split[1], out ticks);
		double passed = Math.Max(0, (DateTime.Now.Ticks - ticks) / (double)TimeSpan.TicksPerSecond);
		endTime = Time.realtimeSinceStartup + (float)(GValueParse.IntParse(split[0]) - passed);
		return true;
	}
	#endregion
}
