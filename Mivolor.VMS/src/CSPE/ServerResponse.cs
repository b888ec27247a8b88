/*
 * Defines the server info response, which controls its own serialization, and the error response
 * that carries a server-side exception back to the client, where RequestExecutor rethrows it.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Mivolor.VMS.CSPE
{
	[Serializable]
	public class ServerInfoResponse : ServerResponse, ISerializable
	{
		public readonly ServerInfo Info;

		public ServerInfoResponse(ServerInfo info)
		{
			if (info == null)
				throw new ArgumentNullException();

			Info = info;
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		private ServerInfoResponse(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
				throw new ArgumentNullException();

			SerializationInfoEnumerator enu = info.GetEnumerator();
			while (enu.MoveNext())
			{
				SerializationEntry mce = enu.Current;
				// Backward compatibility.
				if (mce.Name.In( "Info", "_info" ))
				{
					Info = (ServerInfo)mce.Value;
				}
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
				throw new ArgumentNullException();

			// Writing uses only the name Info, which the constructor above reads back.
			info.AddValue("Info", Info);
		}
	}

	[Serializable]
	public class ServerErrorResponse : ServerResponse
	{
		/// <summary>
		/// The exception is carried as a serialized object and may be null when the parameterless
		/// constructor is used.
		/// </summary>
		private Exception _exception;
		public Exception Exception
		{
			get { return _exception; }
			set { _exception = value; }
		}

		public ServerErrorResponse()
		{
		}

		public ServerErrorResponse(Exception exception)
		{
			Exception = exception;
		}
	}
}
