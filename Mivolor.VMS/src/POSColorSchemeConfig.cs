/*
 * Keeps a color for each POS operation type, loaded from an XML file in the local application data
 * folder. The static constructor loads it once. If the file is missing, the default scheme from
 * resources is written there first. UpdatePosColorScheme saves a new scheme and then reloads it,
 * so GetPosOperationColor returns only what survives the round trip through the file. Errors while
 * loading the file are logged and not thrown. Errors while saving, or while reading the built-in
 * default, are logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Mivolor.VMS
{
	public static class POSColorSchemeConfig
    {
        #region Constants

        private const string CONFIG_DIRECTORY = "config";
        private const string CONFIG_NAME = "POSColorScheme.config";

		#endregion

		#region Constructors

		static POSColorSchemeConfig()
		{
			_loadedPosColorScheme = new List<KeyValuePair<PosOperationType, Color>>();

			LoadPosColorSchemeSafe();
		}

		#endregion

		#region Private members

		private static List<KeyValuePair<PosOperationType, Color>> _loadedPosColorScheme;

		#endregion

		#region Public methods

		public static Color? GetPosOperationColor(PosOperationType operationType)
        {
			Color? colorResult = null;

			// Find returns a default pair when no entry matches, and its Value is Color.Empty, so
			// a type with no entry yields null.
			KeyValuePair<PosOperationType, Color> color = _loadedPosColorScheme.Find(s => s.Key == operationType);

			if (color.Value != Color.Empty)
				colorResult = color.Value;

			return colorResult;
		}

		public static void UpdatePosColorScheme(List<KeyValuePair<PosOperationType, Color?>> posColorScheme)
        {
			if (posColorScheme == null) throw new ArgumentNullException(); // posColorScheme is null

			// The scheme is saved first and then reloaded. Entries with a null color are written
			// with an empty value, are dropped on reload, and so read back as null.
			SavePosColorScheme(posColorScheme);

			LoadPosColorSchemeSafe();
		}

		public static List<KeyValuePair<PosOperationType, Color>> GetDefaultPosColorScheme()
        {
			try
			{
				return LoadPosColorSchemeFrom(XDocument.Parse(Mivolor.VMS.Properties.Resources.DefaultPosColorScheme), false);
			}
			catch (Exception ex)
			{
				DebugLog.Errors.WriteError("Default POS Color Scheme load error", ex);
				// Rethrown after logging, so a caller learns that the built-in default could not
				// be parsed.
				throw;
			}
			
		}

		#endregion

		#region Private methods

		private static void LoadPosColorSchemeSafe()
        {
			try
			{
				string configPath = GetConfigPath();
				// The list is cleared before reading, so a read that throws after this point
				// leaves no colors.
				_loadedPosColorScheme.Clear();

				if (!File.Exists(configPath))
					SaveDefaultPOSColorSchemeConfig(configPath);

				_loadedPosColorScheme = LoadPosColorSchemeFrom(XDocument.Load(configPath), true);
			}
			catch (Exception ex)
			{
				DebugLog.Errors.WriteError("POSColorScheme.config load error", ex);
			}
		}

		private static List<KeyValuePair<PosOperationType, Color>> LoadPosColorSchemeFrom(XDocument document, bool logWarnings)
        {
			List<KeyValuePair<PosOperationType, Color>> posColorScheme = new List<KeyValuePair<PosOperationType, Color>>();

			var addKeys = document.Descendants("add");
			if (addKeys != null)
			{
				// An add element with a missing key or value attribute throws on .Value, which
				// ends the whole load through the catch in LoadPosColorSchemeSafe.
				for (int i = 0; i < addKeys.Count(); i++)
				{
					PosOperationType operationType;
					// This Enum.TryParse overload is case-sensitive and also accepts numeric
					// strings. Keys that do not parse are skipped, with a warning only when
					// logWarnings is set.
					if (Enum.TryParse(addKeys.ElementAt(i).Attribute("key").Value, out operationType))
					{
						Color? color = GetColorFromHexString(addKeys.ElementAt(i).Attribute("value").Value);

						// Values that are blank or fail to parse come back as null, so that
						// operation type gets no color.
						if (color != null)
							posColorScheme.Add(new KeyValuePair<PosOperationType, Color>(operationType, color.Value));
					}
					else if (logWarnings)
						DebugLog.Errors.WriteWarning($"Operation type issue in POSColorScheme.config, key=\"{addKeys.ElementAt(i).Attribute("key").Value}\"");
				}
			}

			return posColorScheme;
		}

        private static void SaveDefaultPOSColorSchemeConfig(string configPath)
        {
			XDocument configDoc = XDocument.Parse(Mivolor.VMS.Properties.Resources.DefaultPosColorScheme);
			// Creates the folder when needed; CreateDirectory does nothing if the folder already
			// exists.
			Directory.CreateDirectory(Path.GetDirectoryName(configPath));
			configDoc.Save(configPath);
		}

        private static void SavePosColorScheme(List<KeyValuePair<PosOperationType, Color?>> posColorScheme)
        {
			try
			{
				XDocument doc = GenerateXml(posColorScheme);

				Directory.CreateDirectory(Path.GetDirectoryName(GetConfigPath()));
				doc.Save(GetConfigPath());
			}
			catch (Exception ex)
			{
				DebugLog.Errors.WriteError("POSColorScheme.config save error", ex);
				throw;
			}
		}

		private static XDocument GenerateXml(List<KeyValuePair<PosOperationType, Color?>> posColorScheme)
        {
			XElement posColorSchemeElement = new XElement("PosColorScheme");

			foreach (var item in posColorScheme)
			{
				string itemValue = string.Empty;

				if (item.Value != null)
					itemValue = ToHex(item.Value.Value);

				XElement addElement = new XElement("add",
								new XAttribute("key", item.Key.ToString()),
								new XAttribute("value", itemValue));

				posColorSchemeElement.Add(addElement);
			}

			// The output is a PosColorScheme root with one add element per entry, where key is the
			// enum name and value is the hex color or an empty string.
			return new XDocument(new XDeclaration("1.0", "UTF-8", "yes"), posColorSchemeElement);
		}

		public static string ToHex(this Color color)
		{
			// Formats a color as #AARRGGBB, with each channel as two uppercase hex digits and
			// single digits padded with 0. For example, A=255, R=0, G=128, B=10 gives #FF00800A.
			return $"#{(color.A.ToString("X").Length == 1 ? $"0{color.A.ToString("X")}" : color.A.ToString("X"))}{(color.R.ToString("X").Length == 1 ? $"0{color.R.ToString("X")}" : color.R.ToString("X"))}{(color.G.ToString("X").Length == 1 ? $"0{color.G.ToString("X")}" : color.G.ToString("X"))}{(color.B.ToString("X").Length == 1 ? $"0{color.B.ToString("X")}" : color.B.ToString("X"))}";
		}

		private static Color? GetColorFromHexString(string hexStr)
        {
			if (!string.IsNullOrWhiteSpace(hexStr))
			{
				try
				{
					// Parse failures are logged with the offending text and treated as a missing
					// color.
					return ColorTranslator.FromHtml(hexStr);
				}
				catch (Exception ex)
				{
					DebugLog.Errors.WriteErrorFormated(ex, "Color issue in POSColorScheme.config, value=\"{0}\"", hexStr);
				}
			}

			return null;
		}

        private static string GetConfigPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Brand.GetClientNameEN(), CONFIG_NAME);
        }

		#endregion
	}
}
