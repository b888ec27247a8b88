/*
 * Exposes factory-level face-recognition calls over TCP: initialization, version, channel count,
 * face and person search, presence checks and on-demand start. Each method builds an optional
 * serializable parameter object and passes it with a message type to
 * TcpHelper.PerformRequestDisconnected on the FRCameraModule.TcpPort port. It then casts the
 * returned object to the expected type. The class holds no socket or other state, so every call is
 * a separate request.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS.FR.TCPMessaging
{
	public class TcpFactoryWrapper
	{
		/// <summary>
		/// Read on every call, so a change to FRCameraModule.TcpPort applies to the next request.
		/// </summary>
		public Int32 Port { get { return FRCameraModule.TcpPort; } }

		public Boolean GetIsInitialized()
		{
			// This unboxing cast throws if the reply is null or is not a Boolean. The Int32 cast
			// in GetChannelCount behaves the same way.
			var result = (Boolean)TcpHelper.PerformRequestDisconnected(Port, TcpMessageType.GetIsInitialized, null);
		
			//------

			return result;
		}

		public void Initialize(FirebirdConfig firebirdConfig, Version vmsVersion, String dbFileName, Int32 licenseCount, Boolean isDemoMode)
		{
			// The constructor throws ArgumentNullException before any request is sent if the
			// config, version or file name is null.
			var param = new TcpInitializeParams(firebirdConfig, vmsVersion, dbFileName, licenseCount, isDemoMode);

			//------

			TcpHelper.PerformRequestDisconnected(Port, TcpMessageType.Initialize, param);
		}

		public void Free()
		{
			TcpHelper.PerformRequestDisconnected(Port, TcpMessageType.Free, null);
		}

		public Version GetVersion()
		{
			// This is a reference cast, so a null reply comes back as null instead of throwing.
			// The same holds for the list results below.
			var result = (Version)TcpHelper.PerformRequestDisconnected(Port, TcpMessageType.GetVersion, null);

			//------

			return result;
		}

		public Int32 GetChannelCount()
		{
			var result = (Int32)TcpHelper.PerformRequestDisconnected(Port, TcpMessageType.GetChannelCount, null);

			//------

			return result;
		}

		public List<FRFoundFace> FindFaces(Byte[] imageBytes, FRMatcherAlgorithm matcherAlgorithm)
		{
			// TcpFindFacesParams rejects null image bytes, so no request is sent for them.
			var param = new TcpFindFacesParams(imageBytes, matcherAlgorithm);
			var result = (List<FRFoundFace>)TcpHelper.PerformRequestDisconnected(Port, TcpMessageType.FindFaces, param);

			//------

			return result;
		}

		public List<FRFoundPerson> FindPersonsInDB(Byte[] faceDescriptor, Int32 matchPrecision, FRMatcherAlgorithm matcherAlgorithm)
		{
			var param = new TcpFindPersonsInDBParams(faceDescriptor, matchPrecision, matcherAlgorithm);
			var result = (List<FRFoundPerson>)TcpHelper.PerformRequestDisconnected(Port, TcpMessageType.FindPersonsInDB, param);

			//------

			return result;
		}

		public FRVerificationResult CheckPresence(Guid cameraId, Guid personId)
		{
			var param = new TcpCheckPresenceParams(cameraId, personId);
			// Both CheckPresence overloads send the same message type. They differ only in which
			// field of the payload is filled: the person id here, the image bytes below.
			var result = (FRVerificationResult)TcpHelper.PerformRequestDisconnected(Port, TcpMessageType.CheckPresence, param);
			
			//------
			
			return result;
		}
		
		public FRVerificationResult CheckPresence(Guid cameraId, Byte[] imageData)
		{
			var param = new TcpCheckPresenceParams(cameraId, imageData);
			var result = (FRVerificationResult)TcpHelper.PerformRequestDisconnected(Port, TcpMessageType.CheckPresence, param);
			
			//------
			
			return result;
		}
		
		public void StartOnDemand(Guid cameraId, String requestId, Int32 timeoutMs)
		{
			var param = new TcpStartOnDemandParams(cameraId, requestId, timeoutMs);
			TcpHelper.PerformRequestDisconnected(Port, TcpMessageType.StartOnDemand, param);
		}
	}
}
