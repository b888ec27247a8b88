/*
 * Maps QueueMode to localized names and back. Unknown modes display as "?", and any string other
 * than the Transport name, "?" included, parses as People.
 */
namespace Mivolor.VMS
{
	public static class QueueModeExtension
	{
		public static string ToUserString(this QueueMode mode)
		{
			switch (mode)
			{
				case QueueMode.People: return Properties.Resources.QueueMode_People;
				case QueueMode.Transport: return Properties.Resources.QueueMode_Transport;
				default: return "?";
			}
		}

		public static QueueMode FromUserString(string userString)
		{
			if (userString == Properties.Resources.QueueMode_Transport)
				return QueueMode.Transport;
			else
				return QueueMode.People;
		}
	}
}
