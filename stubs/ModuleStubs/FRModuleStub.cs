// Stands in for the face recognition module (FRModule process, port FRCameraModule.TcpPort) that
// the library's FR/TCPMessaging wrappers talk to. Faces are the dark regions of an image; a face
// descriptor is its brightness grid. It has no face database: requests that need one get Error.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using Mivolor.VMS;
using Mivolor.VMS.FR.TCPMessaging;

namespace Mivolor.Stubs.Modules
{
	public class FRModuleStub : ModuleStub
	{
		#region Private members

		private TcpInitializeParams _initializeParams;
		private readonly Object _syncRoot = new Object();

		#endregion

		#region Protected methods

		protected override void Serve(Socket socket)
		{
			TcpCreateDetectorParams detector = null;
			TcpCreateMatcherParams matcher = null;

			while (true)
			{
				var message = TcpHelper.ReadMessage(socket);
				try
				{
					switch (message.Type)
					{
						case TcpMessageType.Bye:
							return;

						case TcpMessageType.KeepAlive:
							break;

						case TcpMessageType.Initialize:
							lock (_syncRoot)
								_initializeParams = (TcpInitializeParams)Kernel.DeserializeObject(message.Body);
							TcpHelper.SendMessage(socket, TcpMessageType.OK);
							break;

						case TcpMessageType.Free:
							lock (_syncRoot)
								_initializeParams = null;
							TcpHelper.SendMessage(socket, TcpMessageType.OK);
							break;

						case TcpMessageType.GetIsInitialized:
							SendOK(socket, GetInitializeParams() != null);
							break;

						case TcpMessageType.GetVersion:
							SendOK(socket, Version);
							break;

						case TcpMessageType.GetChannelCount:
							var initializeParams = GetInitializeParams();
							SendOK(socket, initializeParams != null ? initializeParams.LicenseCount32 : 0);
							break;

						case TcpMessageType.FindFaces:
							CheckInitialized();
							var findParams = (TcpFindFacesParams)Kernel.DeserializeObject(message.Body);
							var faces = new List<FRFoundFace>();
							foreach (var region in ImageRegions.FindDark(ImageRegions.Decode(findParams.ImageBytes)))
								faces.Add(new FRFoundFace(region.Percent, region.Descriptor));
							SendOK(socket, faces);
							break;

						case TcpMessageType.CreateDetector:
							CheckInitialized();
							detector = (TcpCreateDetectorParams)Kernel.DeserializeObject(message.Body);
							TcpHelper.SendMessage(socket, TcpMessageType.OK);
							break;

						case TcpMessageType.ProcessImage:
							if (detector == null)
								throw new InvalidOperationException("No detector was created on this connection.");
							var image = ImageRegions.ReadProcessImageBody(message.Body);
							var result = new FRDetectorResult();
							foreach (var region in ImageRegions.FindDark(image))
								result.DetectResult.Add(region.Percent);
							TcpHelper.SendMessage(socket, TcpMessageType.ResultReady, Kernel.SerializeObject(result));
							break;

						case TcpMessageType.CreateMatcher:
							matcher = (TcpCreateMatcherParams)Kernel.DeserializeObject(message.Body);
							TcpHelper.SendMessage(socket, TcpMessageType.OK);
							break;

						case TcpMessageType.Match:
							if (matcher == null)
								throw new InvalidOperationException("No matcher was created on this connection.");
							var matchParams = (TcpMatchParams)Kernel.DeserializeObject(message.Body);
							SendOK(socket, ImageRegions.Compare(matchParams.DescriptorA, matchParams.DescriptorB));
							break;

						case TcpMessageType.FindPersonsInDB:
						case TcpMessageType.CheckPresence:
						case TcpMessageType.StartOnDemand:
							throw new NotSupportedException(message.Type + " needs the face database, which the stand-in does not have.");

						default:
							throw new NotSupportedException("Unsupported message: " + message.Type);
					}
				}
				catch (Exception ex)
				{
					TcpHelper.SendErrorMessage(socket, ex.Message);
				}
			}
		}

		#endregion

		#region Private methods

		private static void SendOK(Socket socket, Object value)
		{
			TcpHelper.SendMessage(socket, TcpMessageType.OK, Kernel.SerializeObject(value));
		}

		private TcpInitializeParams GetInitializeParams()
		{
			lock (_syncRoot)
				return _initializeParams;
		}

		private void CheckInitialized()
		{
			if (GetInitializeParams() == null)
				throw new InvalidOperationException("The module is not initialized.");
		}

		#endregion
	}
}
