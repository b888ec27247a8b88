/*
 * Sends a serialized ServerRequest as an HTTP or HTTPS POST to a server's /cspe endpoint and turns
 * the reply back into a ServerResponse. Execute builds and sends the request. The reader methods
 * parse a header that gives the body length, deserialize that many bytes and wrap failures in
 * CameraClientException. The checking variants rethrow an exception carried by a
 * ServerErrorResponse and enforce the expected response type. The long-operation variant keeps
 * reading packets from the same stream until a final response arrives or the cancel token fires,
 * and on cancellation asks the server to stop that session.
 */
using System;
using System.IO;
using System.Net;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS.CSPE
{
	public static class RequestExecutor
	{
		/// <summary>
		/// The static constructor runs once, before first use, so the helper's certificate setup is
		/// in place before any request is sent.
		/// </summary>
		static RequestExecutor()
		{
			CertificateCheckHelper.EnableNotTrustedCeriticates();
		}

		/// <summary>
		/// Returns the open response; the caller owns it and must dispose it, as the reader methods
		/// do with using.
		/// </summary>
		public static HttpWebResponse Execute(string address, int port, TransportProtocol protocol, ServerRequest serverRequest)
		{
			if (address == null || serverRequest == null) throw new ArgumentNullException();

			int timeout = GetTimeoutByRequestType(serverRequest);

			string uri = protocol == TransportProtocol.Https
				? String.Format("https://{0}:{1}/cspe", address, port)
				: String.Format("http://{0}:{1}/cspe", address, port);

			NetworkHelper.SetMaxConnectionLimit();
			NetworkHelper.EnableTls12Safe();
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
			request.UserAgent = "MivolorVMS";
			// With no proxy the request goes straight to the given address.
			request.Proxy = null;
			request.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
			// The same per-type value bounds both the connection and each stream read or write.
			request.ReadWriteTimeout = request.Timeout = timeout;
			request.Method = "POST";
			NetworkHelper.SetReceiveBufferSizeSafe(request.ServicePoint);

			byte[] requestData = Kernel.SerializeObject(serverRequest);

			// The body is the raw serialized request; the stream is closed before GetResponse so
			// the upload is complete.
			Stream reqStream = request.GetRequestStream();
			reqStream.Write(requestData, 0, requestData.Length);
			reqStream.Close();

			return (HttpWebResponse)request.GetResponse();
		}

		public static ServerResponse ExecuteAndReadResponse(string address, int port, TransportProtocol protocol, ServerRequest serverRequest)
		{
			if (address == null || serverRequest == null) throw new ArgumentNullException();

			try
			{
				using (HttpWebResponse response = Execute(address, port, protocol, serverRequest))
				{
					// An empty body yields a bare ServerResponse instead of an attempt to parse a
					// header.
					if (response.ContentLength == 0)
						return new ServerResponse();

					using (BinaryReader binReader = new BinaryReader(response.GetResponseStream()))
					{
						// Replies are framed: the header gives the body length, and exactly that
						// many bytes are deserialized.
						var header = BinaryReadHelper.ReadHeader(binReader);
						var contentLength = BinaryReadHelper.ExtractContentLength(header);
						var data = binReader.ReadBytes(contentLength);
						return (ServerResponse)Kernel.DeserializeObject(data);
					}
				}
			}
			catch (Exception e)
			{
				// Any failure in sending, reading, deserializing or casting is wrapped, with the
				// original kept as the inner exception.
				throw new CameraClientException(Resources.RequestExecutor_CannotConnect, e);
			}
		}

		/// <summary>
		/// The server's exception is thrown after ExecuteAndReadResponse has returned, so it
		/// reaches the caller unwrapped rather than as CameraClientException.
		/// </summary>
		public static ServerResponse ExecuteAndCheckResult(ConnectionInfo connectionInfo, ServerRequest serverRequest)
		{
			ServerResponse response = ExecuteAndReadResponse(connectionInfo.Address, connectionInfo.Port, connectionInfo.Protocol, serverRequest);

			// Throw exception from server
			if (response is ServerErrorResponse)
				throw ((ServerErrorResponse)response).Exception;

			return response;
		}

		public static T ExecuteAndCheckResult<T>(ConnectionInfo connectionInfo, ServerRequest serverRequest)
			where T : ServerResponse
		{
			ServerResponse response = ExecuteAndReadResponse(connectionInfo.Address, connectionInfo.Port, connectionInfo.Protocol, serverRequest);

			// Throw exception from server
			if (response is ServerErrorResponse)
				throw ((ServerErrorResponse)response).Exception;

			// A reply of any other type, including the bare ServerResponse from an empty body when
			// T is a subtype, is reported as an invalid response.
			if (!(response is T))
				throw new InvalidOperationException(Resources.RequestExecutor_InvalidServerResponse);

			return (T)response;
		}

		/// <summary>
		/// Discards the typed result, so only failure or cancellation reaches the caller.
		/// </summary>
		public static void ExecuteLongOperationAndCheckResult(ConnectionInfo connectionInfo, ServerRequest serverRequest,
		                                                      SimpleCancelToken cancelToken = null)
		{
			ExecuteLongOperationAndCheckResult<ServerResponse>(connectionInfo, serverRequest, cancelToken);
		}

		/// <summary>
		/// Unlike ExecuteAndCheckResult, the stream stays open after the first object: a
		/// LongOperationResponse names a session, and later packets on the same stream are read
		/// until one carries a ServerResponse.
		/// </summary>
		public static T ExecuteLongOperationAndCheckResult<T>(ConnectionInfo connectionInfo, ServerRequest serverRequest,
		                                                      SimpleCancelToken cancelToken = null)
			where T : ServerResponse
		{
			if (connectionInfo == null || serverRequest == null)
				throw new ArgumentNullException();

			try
			{
				using (HttpWebResponse response = Execute(connectionInfo.Address, connectionInfo.Port, connectionInfo.Protocol, serverRequest))
				{
					// An empty body is accepted only when no specific subtype is expected;
					// otherwise parsing goes on as usual.
					if (response.ContentLength == 0 && typeof(T) == typeof(ServerResponse))
						return (T)(ServerResponse)(new ServerResponse());

					using (BinaryReader binReader = new BinaryReader(response.GetResponseStream()))
					{
						var header = BinaryReadHelper.ReadHeader(binReader);
						var contentLength = BinaryReadHelper.ExtractContentLength(header);
						var data = binReader.ReadBytes(contentLength);

						var serverResponse = (ServerResponse)Kernel.DeserializeObject(data);
						if (serverResponse is LongOperationResponse)
						{
							var sessionID = ((LongOperationResponse) serverResponse).SessionID;

							DataPacket dataPacket;
							do
							{
								// Packets without serialized data, or whose payload is not a
								// ServerResponse, are skipped. The token is checked only after
								// ReadPacket returns, so cancellation is noticed between packets.
								dataPacket = BinaryReadHelper.ReadPacket(binReader, connectionInfo.ServerVersion, false);
								if (dataPacket.Marker == Constants.Marker.SerializedData && dataPacket.Data is ServerResponse)
								{
									serverResponse = (ServerResponse) dataPacket.Data;
									break;
								}
							} while (cancelToken == null || !cancelToken.IsCanceled);

							// Reached with the token set, the session is stopped by a separate
							// request before OperationCanceledException is thrown.
							if (cancelToken != null && cancelToken.IsCanceled)
							{
								var request = new StopOperationRequest(sessionID);
								// Copies the connection's credentials and the client identity into
								// the stop request; redirects stay enabled.
								request.Configure(connectionInfo, false);
								ExecuteAndCheckResult(connectionInfo, request);
								throw new OperationCanceledException();
							}
						}

						// Throw exception from server.
						var serverErrorResponse = serverResponse as ServerErrorResponse;
						if (serverErrorResponse != null)
							throw (serverErrorResponse).Exception;

						// In case of type mismatch, wrong response type.
						if (!(serverResponse is T))
							throw new InvalidOperationException(Resources.RequestExecutor_InvalidServerResponse);

						return (T)serverResponse;
					}
				}
			}
			catch (Exception e)
			{
				// Cancellation passes through unwrapped. Server exceptions and type mismatches
				// raised inside the try, and failures of the stop request, are wrapped in
				// CameraClientException here.
				if (e is OperationCanceledException)
					throw;

				throw new CameraClientException(Resources.RequestExecutor_CannotConnect, e);
			}
		}

		/// <summary>
		/// Edit and Active Directory search requests get twice the configured client timeout, and
		/// domain host add or remove gets 1.5 times. For example, 30000 ms becomes 60000 or 45000,
		/// and any other request uses 30000.
		/// </summary>
		private static int GetTimeoutByRequestType(ServerRequest request)
		{
			if (request is EditObjectRequest || request is ActiveDirectorySearchRequest)
				return (int)(2 * GlobalAppFlags.CSPEClientTimeoutMs);

			else if (request is AddHostToDomainRequest || request is RemoveHostFromDomainRequest)
				return (int) (1.5f*GlobalAppFlags.CSPEClientTimeoutMs);

			return (int)GlobalAppFlags.CSPEClientTimeoutMs;
		}
	}
}
