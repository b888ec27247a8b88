using System;

namespace Mivolor.VMS
{
    /// <summary>
    /// Пара имя-пароль.
    /// </summary>
    [Serializable]
    public class NamePasswordPair : ICloneable, INamed
    {
        #region ГЕТТЕРЫ И СЕТТЕРЫ

        /// <summary>
        /// Возвращает и задает имя.
        /// </summary>
        public string Name
        {
            get { return _name; }
            // Null becomes an empty string so Name is never null.
            set { _name = value ?? string.Empty; }
        }

        /// <summary>
        /// Возвращает и задает пароль.
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { _password = value ?? string.Empty; }
        }

        #endregion

        #region КОНСТРУКТОРЫ

        /// <summary>
        /// Создает экземпляр класса.
        /// </summary>
        public NamePasswordPair()
        {
        }

        /// <summary>
        /// Создает экземпляр класса со значениями аргументов.
        /// </summary>
        public NamePasswordPair(string name, string password)
        {
            Name = name;
            Password = password;
        }

        #endregion

        #region ICloneable

        /// <summary>
        /// Создает поверхностную копию объекта.
        /// </summary>
        /// <returns>
        /// Созданный объект.
        /// </returns>
        public virtual object Clone()
        {
            // Strings are immutable, so passing the same references gives a fully independent
            // copy.
            return new NamePasswordPair(Name, Password);
        }

        #endregion

        #region ЗАКРЫТЫЕ ПОЛЯ

        private string _name = string.Empty;
        private string _password = string.Empty;

        #endregion
    }
}
