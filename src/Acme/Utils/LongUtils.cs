/*
 * Small long helpers and a time formatter that writes seconds as hh:mm:ss, mm:ss or plain seconds,
 * padding fields under 10 with a zero.
 */
using System.Text;

using UnityEngine;

namespace Acme.Utils
{
	public static class LongUtils
	{
		public static long Max(long a, long b)
		{
			return (a > b) ? a : b;
		}

		public static long Min(long a, long b)
		{
			return (a < b) ? a : b;
		}

		public static StringBuilder Zero(this StringBuilder builder, long value)
		{
			// Example: 7 becomes 07, while 12 stays 12.
			if (value < 10)
				builder.Append("0");

			builder.Append(value);
			return builder;
		}

		public static StringBuilder Zero(this StringBuilder builder, int value)
		{
			if (value < 10)
				builder.Append("0");

			builder.Append(value);
			return builder;
		}

		public static string FormatTime(long time)
		{
			// Zero or negative time yields null, not an empty string.
			if (time <= 0)
				return null;
			
			StringBuilder builder = new StringBuilder();
			int hours = (int)(time / 3600);
			int minutes = (int)((time % 3600) / 60);
			int senconds = (int)(time % 60);
			
			// Examples: 3725 s gives 01:02:05, 125 s falls through to 02:05 below, and 45 s gives
			// 45s.
			if (hours > 0)
				return builder
						 .Zero(hours)
						 .Append(":")
						 .Zero(minutes)
						 .Append(":")
						 .Zero(senconds)
						 .ToString();

			if (minutes > 0)
				return builder
						 .Zero(minutes)
						 .Append(":")
						 .Zero(senconds)
						 .ToString();

			return builder
					 .Append(senconds)
					 .Append("s")
					 .ToString();
		}
	}
}
