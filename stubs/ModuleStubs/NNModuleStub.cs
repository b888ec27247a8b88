// Stands in for the neural network module (NNModule process, port NNConstants.TcpPort) that the
// library's NeuralNetworks/TCPMessaging/TcpDetectorWrapper talks to. Objects are the dark regions
// of an image, of the first object type the detector was given a threshold for (Person without
// one), with their darkness as probability.
using System;
using System.Net.Sockets;
using Mivolor.VMS;
using Mivolor.VMS.NeuralNetworks.TCPMessaging;

namespace Mivolor.Stubs.Modules
{
	public class NNModuleStub : ModuleStub
	{
		#region Protected methods

		protected override void Serve(Socket socket)
		{
			NNDetectorParams detector = null;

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

						case TcpMessageType.CreateDetector:
							// The wrapper waits for no answer here.
							detector = (NNDetectorParams)Kernel.DeserializeObject(message.Body);
							break;

						case TcpMessageType.ProcessImage:
							if (detector == null)
								throw new InvalidOperationException("No detector was created on this connection.");
							var threshold = detector.Thresholds.Count != 0 ? detector.Thresholds[0] : new NNDetectionThreshold();
							var result = new NNDetectorResult();
							foreach (var region in ImageRegions.FindDark(ImageRegions.ReadProcessImageBody(message.Body)))
							{
								if (region.Darkness >= threshold.Threshold)
									result.Blobs.Add(new NNAnalyticsBlob { ID = Guid.NewGuid(), Rect = region.Percent, Type = threshold.ObjectType, Probability = region.Darkness });
							}
							TcpHelper.SendMessage(socket, TcpMessageType.ResultReady, Kernel.SerializeObject(result));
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
	}
}
