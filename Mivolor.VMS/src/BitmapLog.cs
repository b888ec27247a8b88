/*
 * Collects distinct caller names into one comma-separated string, held in static fields next to a
 * "Bitmap" debug log.
 */
using System;

namespace Mivolor.VMS
{
	public static class BitmapLog
	{
		public static void WriteGraphicsFromImage(string callerName)
		{
		}
		
		private static DebugLog	_log			= new DebugLog("Bitmap");
		private static object	_syncRoot		= new object();
		private static DateTime	_lastWriteTime;
		private static string	_callerNames	= string.Empty;
		private static int		_count			= 0;

		private const string	SOURCE_NAME			= "Bitmap";
		private const int		MIN_TIME_BETWEEN_SEC= 10;
		private const int		MAX_CALLER_NAMES_LENGTH	= 4096;

		private static void CombineCallerNames(string callerName)
		{
			// The length cap is checked before appending, so the string can pass 4096 by one name
			// and separator; after that no name is added.
			if (!_callerNames.ContainsOrdinalIgnoreCase(callerName) && (_callerNames.Length < MAX_CALLER_NAMES_LENGTH))
			{
				if (string.IsNullOrEmpty(_callerNames))
				{
					_callerNames = callerName;
				}
				else
				{
					_callerNames = _callerNames + ", " + callerName;
				}
			}
		}
	}
}
