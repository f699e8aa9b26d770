/*
 * A Local or Unspecified date is converted to UTC before flooring, so 1970-01-01 00:00:01.9 UTC
 * gives 1.
 */
using System;

namespace SELNERIO
{
	public class Util
	{
		// Unix时间戳：1970-01-01 UTC 以来的整秒数
		public static double ConvertToUnixTimestamp(DateTime date)
		{
			return Math.Floor((date.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds);
		}
	}
}
