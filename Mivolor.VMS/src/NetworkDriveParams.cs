using System;

namespace Mivolor.VMS
{
    /// <summary>
    /// Параметры сетевого диска.
    /// </summary>
    [Serializable]
    public class NetworkDriveParams : ICloneable
    {
        /// <summary>
        /// Возвращает и задает UNC-путь к папке с видеозаписями.
        /// </summary>
        public string Path
        {
            get { return _path; }
            // Values longer than 1024 characters are cut by Kernel.CutString.
            set { _path = Kernel.CutString(value, MAX_PATH); }
        }

        /// <summary>
        /// Возвращает и задает имя для доступа к каталогу.
        /// </summary>
        public string UserName
        {
            get { return _userName; }
            // Values longer than 128 characters are cut.
            set { _userName = Kernel.CutString(value, MAX_USER_NAME); }
        }

        /// <summary>
        /// Возвращает и задает пароль для доступа к каталогу.
        /// </summary>
        public string Password
        {
            get { return _password; }
            // Values longer than 128 characters are cut.
            set { _password = Kernel.CutString(value, MAX_PASSWORD); }
        }

        #region КОНСТРУКТОРЫ

        /// <summary>
        /// Создает объект параметров сетевого диска.
        /// </summary>
        public NetworkDriveParams()
        {
        }

        /// <summary>
        /// Создает объект параметров сетевого диска с заданными параметрами.
        /// Внимание: аргумент не должен быть равен null.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// Входной параметр равен null.
        /// </exception>
        protected NetworkDriveParams(NetworkDriveParams driveParams)
        {
            if (driveParams == null)
                throw new ArgumentNullException();
            
            // Copying through the setters repeats the length cuts on values already cut.
            Path = driveParams.Path;
            UserName = driveParams.UserName;
            Password = driveParams.Password;
        }
        
        #endregion

        #region ОБЪЕКТ - EQUALS и GETHASHCODE

        public override bool Equals(object obj)
        {
            if (this == obj)
                return true;

            if (obj == null || GetType() != obj.GetType())
                return false;

            NetworkDriveParams params_ = (NetworkDriveParams)obj;

            // All three fields, the password included, take part in equality.
            return Path == params_.Path &&
                   UserName == params_.UserName &&
                   Password == params_.Password;
        }

        public override int GetHashCode()
        {
            // Only Path feeds the hash; objects equal under Equals share a Path, so they get the
            // same hash.
            return Path.GetHashCode();
        }
        
        #endregion

        #region CLONEABLE

        /// <summary>
        /// Создает поверхностную копию объекта.
        /// </summary>
        /// <returns>
        /// Созданный объект.
        /// </returns>
        public virtual object Clone()
        {
            return new NetworkDriveParams(this);
        }

        #endregion
        
        #region ЗАКРЫТЫЕ СТАТИЧЕСКИЕ ПОЛЯ

        private const int MAX_PATH = 1024;
        private const int MAX_USER_NAME = 128;
        private const int MAX_PASSWORD = 128;

        #endregion

        #region ЗАКРЫТЫЕ ПОЛЯ

        private string _path = string.Empty;
        private string _userName = string.Empty;
        private string _password = string.Empty;

        #endregion
    }
}
