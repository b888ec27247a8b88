using System;
using System.Linq.Expressions;

namespace Mivolor.VMS
{
    /// <summary>
    /// Позволяет в строгой типизированной манере получить имя свойства объекта.
    /// </summary>
    public static class PropertyNameRetreiver
    {
        /// <summary>
        /// Возвращает имя свойства со строгой типизацией.
        /// Предположим, есть свойство некоторого класса:
        /// public int MyProperty { get; set; }
        /// Для того, чтобы его получить, необходимо вызвать метод следующим образом:
        /// PropertyNameRetreiver.GetPropertyName(() => MyProperty); Или, если метод вызывается вне класса:
        /// PropertyNameRetreiver.GetPropertyName(() => SomeObject.MyProperty);
        /// </summary>
        public static string GetPropertyName<T>(Expression<Func<T>> propertyLambda)
        {
            // Only a member access body is accepted. A method call or a conversion, such as a
            // value type boxed to object, produces a different node and throws.
            MemberExpression me = propertyLambda.Body as MemberExpression;

            if (me == null)
            {
                throw new ArgumentException(
                    "You must pass a lambda of the form: '() => Class.Property' or '() => object.Property'");
            }

            // For a field this returns the field's name too, because MemberExpression covers
            // fields as well as properties.
            return me.Member.Name;
        }
    }
}
