/*
 * Holds one parsed message, its type and its body. The body starts as an empty array and a null
 * assignment is replaced by one, so Body is not null.
 */
using System;

namespace Mivolor.VMS.NeuralNetworks.TCPMessaging
{
	public class TcpMessage
	{
		public TcpMessageType Type { get; set; }

		private Byte[] _body = new Byte[0];
		public Byte[] Body
		{
			get { return _body; }
			set { _body = value ?? new Byte[0]; }
		}
	}
}
