using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    /// <summary>
    /// Describes a camera script action that executes SQL requests.
    /// </summary>
    [Serializable]
    public class CameraScriptSqlAction : CameraScriptAction
    {
        private const int FIREBIRD_DEFAULT_PORT = 3050;
        private const int POSTGRES_DEFAULT_PORT = 5432;

        #region Прочти меня

        // Если нужно добавить к `CameraScriptSqlAction` новое поле, скопируйте соответствующий код
        // методов `Equals`, конструктора копирования и метода `Clone`, изменив его в соответствии с добавляемым полем.

        #endregion

        private string _serverName = string.Empty;
        /// <summary>
        /// The starting port matches the Firebird default, whatever the value of DatabaseType.
        /// </summary>
        private int _serverPort = FIREBIRD_DEFAULT_PORT;
        private SqlDatabaseType _databaseType;
        private string _userName = string.Empty;
        private string _password = string.Empty;
        private string _databaseName = string.Empty;
        private string _requestText = string.Empty;

        /// <summary>
        /// Gets the action's type (same as <see cref="CameraScriptAction.Type"/> but covariant return type).
        /// See <see cref="CameraScriptAction.Type"/> for more information.
        /// </summary>
        public override CameraScriptActionType Type
        {
            get { return CameraScriptActionType.RunSql; }
        }

        /// <summary>
        /// Gets or sets database type.
        /// </summary>
        public SqlDatabaseType DatabaseType
        {
            get { return this._databaseType; }
            set { this._databaseType = value; }
        }

        /// <summary>
        /// Gets or sets server name or its IP.
        /// </summary>
        public string ServerName
        {
            get { return _serverName; }
            set { _serverName = value ?? string.Empty; }
        }
        /// <summary>
        /// Gets or sets server port.
        /// </summary>
        public int ServerPort
        {
            get { return _serverPort; }
            // The port is not range-checked.
            set { _serverPort = value; }
        }
        /// <summary>
        /// Gets or sets database user.
        /// </summary>
        public string UserName
        {
            get { return _userName; }
            set { _userName = value ?? string.Empty; }
        }
        /// <summary>
        /// Gets or sets database user password.
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { _password = value ?? string.Empty; }
        }
        /// <summary>
        /// Gets or sets target database name.
        /// </summary>
        public string DatabaseName
        {
            get { return _databaseName; }
            set { _databaseName = value ?? string.Empty; }
        }
        /// <summary>
        /// Gets or sets request text.
        /// </summary>
        public string RequestText
        {
            get { return _requestText; }
            set { _requestText = value ?? string.Empty; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CameraScriptSqlAction"/> class.
        /// </summary>
        public CameraScriptSqlAction()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CameraScriptSqlAction"/> class
        /// by cloning the specified <paramref name="action"/>.
        /// </summary>
        /// <param name="action">
        /// An action to clone.
        /// </param>
        protected CameraScriptSqlAction(CameraScriptSqlAction action) : base(action)
        {
            this.DatabaseType = action.DatabaseType;
            ServerName = action.ServerName;
            ServerPort = action.ServerPort;
            UserName = action.UserName;
            Password = action.Password;
            DatabaseName = action.DatabaseName;
            RequestText = action.RequestText;
        }

        /// <summary>
        /// All child classes must overload this method by covariant one (or simply `new`)
        /// to create a copy of this instance.
        /// </summary>
        public override object Clone()
        {
            return new CameraScriptSqlAction(this);
        }

        /// <summary>
        /// `true` if the specified object is equal to this instance; otherwise, `false`.
        /// <para>
        /// Two instances of this class are considered to be equal when all public proprties are equal.
        /// </para>
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return false;

            // The base check is assumed to ensure obj is of this type before the cast.
            var otherAction = (CameraScriptSqlAction) obj;

            return
                this.DatabaseType == otherAction.DatabaseType &&
                ServerName == otherAction.ServerName &&
                ServerPort == otherAction.ServerPort &&
                UserName == otherAction.UserName &&
                Password == otherAction.Password &&
                DatabaseName == otherAction.DatabaseName &&
                RequestText == otherAction.RequestText;
        }

        /// <summary>
        /// Serves as a hash function for this type.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Uses only the base hash, which stays consistent with Equals as long as the base hash
            // uses only fields that the base Equals compares.
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns a copy of this action.
        /// </summary>
        /// <param name="variables"></param>
        public override CameraScriptAction Prepare(List<CameraScriptVariableValue> variables)
        {
            // Variables are not substituted here, so the %...% placeholders stay in the request
            // text.
            return (CameraScriptSqlAction)this.Clone();
        }

        /// <summary>
        /// Returns the request text.
        /// </summary>
        public override string GetUserParamsDescription()
        {
            return string.Format("{0}", this.RequestText);
        }

        public static int GetDefaultServerPort(SqlDatabaseType databaseType)
        {
            // Every database type other than Firebird gets the PostgreSQL port.
            if (databaseType == SqlDatabaseType.Firebird)
                return FIREBIRD_DEFAULT_PORT;

            return POSTGRES_DEFAULT_PORT;
        }

        public static string GetDefaultRequestText()
        {
            // A template whose %Name% placeholders are left for later substitution; lines end with
            // CRLF.
            return "INSERT INTO events\r\n" +
                   "(\r\n" +
                   "    event_time, script_name, event_type, description, camera_id, camera_name\r\n" +
                   ")\r\n" +
                   "VALUES\r\n" +
                   "(\r\n" +
                   "    %Time%, %ScriptName%, %EventType%, %EventShortDesc%, %CameraID%, %CameraName%\r\n" +
                   ")";
        }
    }
}
