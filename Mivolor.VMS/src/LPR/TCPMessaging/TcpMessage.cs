/*
 * Holds one decoded frame, its type and its body; the setter swaps null for an empty array, so the
 * body is never null.
 */
using System;
namespace Mivolor.VMS.LPR.TCPMessaging
{
    public class TcpMessage
    {
        #region Properties

        public TcpMessageType Type { get; set; }

        public byte[] Body
        {
            get { return _body; }
            set { _body = value ?? new byte[0]; }
        }
        private byte[] _body;

        #endregion

        #region Constructors

        public TcpMessage()
        {
            Body = new byte[0];
        }

        #endregion
    }
}
