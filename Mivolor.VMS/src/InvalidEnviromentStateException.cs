using System;
using System.Runtime.Serialization;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
    //*********************************************************************
    /// <summary>
    /// Исключение, представляющее ошибку в среде приложения. 
    /// Генерируется, когда в коде заложившегося на одну конфигурацию приложения, 
    /// возникает клиент или сервер с параметрами, нарушающими эту конфигурацию.
    /// Также генерируется как для нарушения настроек шаблонов конфигурации типа камера, 
    /// так и нарушений структурных настроек.
    /// </summary>
    [Serializable]
    public class InvalidEnviromentStateException : Exception
    {
        //*********************************************************************
        public InvalidEnviromentStateException()
            : base(Resources.InvalidEnviromentStateException_Default)
        {
        }

        //*********************************************************************
        public InvalidEnviromentStateException(String message)
            : base(message)
        {
        }

        //*********************************************************************
        public InvalidEnviromentStateException(String message, Exception innerException)
            : base(message, innerException)
        {
        }

        //*********************************************************************
        /// <remarks>Данный конструктор должен быть в обязательном порядке, т.к. 
        /// является частью сериализации.</remarks>
        protected InvalidEnviromentStateException
            (SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
