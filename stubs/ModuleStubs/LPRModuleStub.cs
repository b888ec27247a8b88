// Stands in for the licence plate recognition module (LPRModule process, port
// LPRCameraModule.TcpPort) that the library's LPR/TCPMessaging wrappers talk to. Plates are the
// dark regions of an image; a plate's text is its size in pixels ("40x12").
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using Mivolor.VMS;
using Mivolor.VMS.LPR.TCPMessaging;

namespace Mivolor.Stubs.Modules
{
	public class LPRModuleStub : ModuleStub
	{
		#region Private members

		private TcpInitializeParams _initializeParams;
		private readonly Object _syncRoot = new Object();

		#endregion

		#region Protected methods

		protected override void Serve(Socket socket)
		{
			LPRCameraModule module = null;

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
							SendOK(socket, initializeParams != null ? (Int32)initializeParams.LicenseCount : 0);
							break;

						case TcpMessageType.CreateDetector:
							if (GetInitializeParams() == null)
								throw new InvalidOperationException("The module is not initialized.");
							module = (LPRCameraModule)Kernel.DeserializeObject(message.Body);
							TcpHelper.SendMessage(socket, TcpMessageType.OK);
							break;

						case TcpMessageType.ProcessImage:
							if (module == null)
								throw new InvalidOperationException("No detector was created on this connection.");
							// The last motion time follows the image; the stand-in reads every frame it is sent.
							var image = ImageRegions.ReadProcessImageBody(message.Body);
							var plates = new List<LPREventInfo>();
							foreach (var region in ImageRegions.FindDark(image))
							{
								plates.Add(new LPREventInfo
								{
									Time = image.Time,
									Plate = region.Bounds.Width + "x" + region.Bounds.Height,
									Zone = region.Percent,
									Weight = region.Darkness,
								});
							}
							TcpHelper.SendMessage(socket, TcpMessageType.ResultReady, Kernel.SerializeObject(plates));
							break;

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

		#endregion
	}
}
