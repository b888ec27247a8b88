/*
 * Reads Firebird server connection settings from an XML file in the kernel's config folder and
 * exposes them through the static Main instance. The static constructor runs once, on first use of
 * the type. If the file is absent, LoadConfig returns null; if reading fails, the error is logged.
 * In both cases Main gets the built-in defaults. Within a file that loads, each blank or invalid
 * value falls back to its own default on its own.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Mivolor.VMS
{
    [Serializable]
    public class FirebirdConfig
    {
        private const string CONFIG_NAME = "Firebird.config";
        private const int DEFAULT_SERVER_PORT = 3050;
        private const string DEFAULT_SERVER_NAME = "localhost";
        private const string DEFAULT_USER_NAME = "SYSDBA";
        private const string DEFAULT_PASSWORD = "masterkey";

        /// <summary>
        /// Set by the static constructor, either from the file or from the defaults.
        /// </summary>
        public static readonly FirebirdConfig Main;

        static FirebirdConfig()
        {
            try
            {
                var config = LoadConfig(Path.Combine(Kernel.Directory, "config", CONFIG_NAME));
                if (config != null)
                {
                    Main = config;
                    return;
                }
            }
            catch (Exception exc)
            {
                DebugLog.Errors.WriteError("Cannot load firebird config.", exc);
            }

            Main = new FirebirdConfig(DEFAULT_SERVER_NAME, DEFAULT_SERVER_PORT, DEFAULT_USER_NAME, DEFAULT_PASSWORD);
        }

        public readonly string ServerName;
        public readonly int ServerPort;
        public readonly string UserName;
        public readonly string Password;

        public FirebirdConfig(string serverName, int serverPort, string userName, string password)
        {
            ServerName = serverName;
            ServerPort = serverPort;
            UserName = userName;
            Password = password;
        }

        public static FirebirdConfig LoadConfig(string configPath)
        {
            if (configPath == null)
                throw new ArgumentNullException();

            if (File.Exists(configPath))
            {
                // Descendants finds configuration elements at any depth, and Elements then takes
                // children from all of them. ElementAt(0) picks the first and throws if a setting
                // element is missing; the static constructor catches that.
                var content = XDocument.Load(configPath).Descendants("configuration");

                var serverName = content.Elements("serverName").ElementAt(0).Value;
                if (string.IsNullOrWhiteSpace(serverName))
                    serverName = DEFAULT_SERVER_NAME;

                var serverPortText = content.Elements("serverPort").ElementAt(0).Value;
                int serverPort;
                // Non-numeric text, zero and negative ports all become the default. For example,
                // "abc" or "-1" gives 3050, while "3051" stays.
                if (!int.TryParse(serverPortText, out serverPort) || serverPort <= 0)
                    serverPort = DEFAULT_SERVER_PORT;

                var userName = content.Elements("userName").ElementAt(0).Value;
                if (string.IsNullOrWhiteSpace(userName))
                    userName = DEFAULT_USER_NAME;

                var password = content.Elements("password").ElementAt(0).Value;
                if (string.IsNullOrWhiteSpace(password))
                    password = DEFAULT_PASSWORD;

                return new FirebirdConfig(serverName, serverPort, userName, password);
            }

            // Null means the file does not exist, which callers can tell apart from a read
            // failure, since that throws.
            return null;
        }
    }
}
