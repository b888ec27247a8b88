/*
 * Supplies the PostgreSQL connection settings. The static constructor builds Main once by reading
 * config/Postgre.config under Kernel.Directory through LoadConfig. It falls back to built-in
 * defaults when the file is missing or reading it fails. LoadConfig replaces blank values and
 * unusable ports with the same defaults.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Mivolor.VMS
{
    [Serializable]
    public class PostgresConfig
    {
        public readonly string ServerName;
        public readonly int ServerPort;
        public readonly string UserName;
        public readonly string Password;

        private const string CONFIG_NAME = "Postgre.config";
        private const string DEFAULT_SERVER_NAME = "localhost";
        private const int DEFAULT_SERVER_PORT = 5432;
        private const string DEFAULT_USER_NAME = "postgres";
        private const string DEFAULT_PASSWORD = "postgres";

        public static readonly PostgresConfig Main;

        static PostgresConfig()
        {
            // A missing file makes LoadConfig return null, which falls through to the defaults
            // below. Any exception, such as one from a missing element, is logged and also ends
            // with the defaults, so Main is never null.
            try
            {
                var cfg = LoadConfig(Path.Combine(Kernel.Directory, "config", CONFIG_NAME));
                if (cfg != null)
                {
                    Main = cfg;
                    return;
                }
            }
            catch (Exception ex)
            {
                DebugLog.Errors.WriteError("Cannot load postgre config.", ex);

            }

            Main = new PostgresConfig(DEFAULT_SERVER_NAME, DEFAULT_SERVER_PORT, DEFAULT_USER_NAME, DEFAULT_PASSWORD);
        }


        public PostgresConfig(string serverName, int serverPort, string userName, string password)
        {
            ServerName = serverName;
            ServerPort = serverPort;
            UserName = userName;
            Password = password;
        }

        public static PostgresConfig LoadConfig(string configPath)
        {
            if (configPath == null)
                throw new ArgumentNullException();

            if (!File.Exists(configPath))
                return null;

            var xDoc = XDocument.Load(configPath);
            // Each setting is read from the first matching child of any configuration element. If
            // a setting is missing, ElementAt throws instead of falling back to a default.
            var elements = xDoc.Descendants("configuration");

            var serverName = elements.Elements("serverName").ElementAt(0).Value;
            if (string.IsNullOrWhiteSpace(serverName))
                serverName = DEFAULT_SERVER_NAME;

            int serverPort;
            // A port that is not an integer, or is zero or negative, becomes 5432. For example,
            // "abc" and "0" give 5432, while "6543" is kept.
            if (!int.TryParse(elements.Elements("serverPort").ElementAt(0).Value, out serverPort) || serverPort <= 0)
                serverPort = DEFAULT_SERVER_PORT;

            var userName = elements.Elements("userName").ElementAt(0).Value;
            if (string.IsNullOrWhiteSpace(userName))
                userName = DEFAULT_USER_NAME;

            var password = elements.Elements("password").ElementAt(0).Value;
            if (string.IsNullOrWhiteSpace(password))
                password = DEFAULT_PASSWORD;

            return new PostgresConfig(serverName, serverPort, userName, password);
        }
    }
}
