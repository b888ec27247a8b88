using System;
using System.Xml.Serialization;
using System.Collections;
using System.Runtime.InteropServices;

namespace Mivolor.VMS
{
    #region Class BaseObject

    /// <summary>
    /// Базовый класс, от которого наследуются остальные классы системы 
    /// </summary>
    [Serializable]
	[ComVisible(true)]
	public class BaseObject : IObject, ICloneable
	{
    #region Properties

    /// <summary>
    /// Уникальный идентификатор объекта
    /// </summary>
    public Guid ID { get; set; }

        /// <summary>
        /// Вспомогательный метод: признак пустого ID
        /// </summary>
        [XmlIgnore]
        public bool IsIdEmpty
        {
            get
            {
                return (ID == Guid.Empty);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Создает объект типа <c>BaseObject</c>
        /// </summary>
        public BaseObject()
        {
        }

        /// <summary>
        /// Создает объект типа <c>BaseObject</c> на основе заранее созданного
        /// </summary>
        /// <param name="id">Уникальный идентификатор объекта</param>
        public BaseObject(Guid id)
        {
            ID = id;
        }

        /// <summary>
        /// Создает объект типа <c>BaseObject</c> на основе заранее созданного
        /// </summary>
        /// <param name="obj">Объект типа <c>BaseObject</c>, на основе которого создается новый</param>
        protected BaseObject(BaseObject obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException();
            }

            ID = obj.ID;
        }
        #endregion

        #region Overrides

		public virtual object Clone()
        {
            return new BaseObject(this);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Exact type check: a base object and a derived object with the same ID are not equal.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            BaseObject b = (BaseObject)obj;

            return (ID == b.ID);
        }

        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Items that are not IObject are skipped; returns the first ID match or null.
        /// </summary>
        public static IObject Search(IEnumerable objects, Guid id)
        {
            if (objects == null)
            {
                throw new ArgumentNullException();
            }

            foreach (object obj in objects)
            {
                IObject bo = obj as IObject;

                if (bo != null && bo.ID == id)
                {
                    return bo;
                }
            }

            return null;
        }

        /// <summary>
        /// Null gives Guid.Empty instead of throwing.
        /// </summary>
        public static Guid GetObjectID(BaseObject bo)
        {
            if (bo == null)
            {
                return Guid.Empty;
            }

            return bo.ID;
        }

        public static Guid GetObjectID(IObject bo)
        {
            if (bo == null)
            {
                return Guid.Empty;
            }

            return bo.ID;
        }
        #endregion
    }

    #endregion
}
