using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Mivolor.VMS
{
    #region Class NamedObject

    /// <summary>
    /// Класс, описывающий именованный объект системы
    /// </summary>
    [Serializable]
	[ComVisible(true)]
	public class NamedObject : BaseObject, INamedObject
    {
        #region Fields

        private string _name = String.Empty;

        #endregion

        #region Properties

        /// <summary>
        /// Имя
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // Null is stored as an empty string so Name is never null.
                _name = value ?? String.Empty;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Создает объект типа <c>NamedObject</c>
        /// </summary>
        public NamedObject()
        {
        }

        /// <summary>
        /// Создает объект типа <c>NamedObject</c> на основе заранее созданного
        /// </summary>
        /// <param name="id">Уникальный идентификатор объекта</param>
        /// <param name="name">Имя объекта</param>
        public NamedObject(Guid id, string name)
        {
            ID      = id;
            Name    = name;
        }

        /// <summary>
        /// Создает объект типа <c>NamedObject</c> на основе заранее созданного
        /// </summary>
        /// <param name="obj">Объект типа <c>NamedObject</c>, на основе которого создается новый</param>
        protected NamedObject(NamedObject obj)
            : base(obj) 
        {
            Name = obj.Name;
        }

        #endregion

        #region Overrides

		public override object Clone()
        {
            return new NamedObject(this);
        }

        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
            {
                return false;
            }

            NamedObject b = (NamedObject)obj;

            return (Name == b.Name);
        }

        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        #endregion

        #region Methods

        public static INamed Search(IEnumerable objects, string name)
        {
            if (objects == null || name == null)
            {
                throw new ArgumentNullException();
            }

            // мы будем сравнивать объекты без чувствительности к регистру, 
            // поэтому симпатичнее привести элементы коллекции и сравниваемое значение к нижней кодировке
            name = name.ToLower().Trim();

            foreach (object obj in objects)
            {
                INamed named = obj as INamed;

                if (named != null && named.Name.ToLower().Trim() == name)
                {
                    return named;
                }
            }

            return null;
        }

        public static string GetObjectName(INamed obj)
        {
            if (obj != null)
            {
                return obj.Name;
            }

            return String.Empty;
        }

        #endregion
    }

    #endregion
}
