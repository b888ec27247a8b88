/*
 * Tests for choosing a camera model and stream: finding a CameraModel from a detected device name,
 * picking a protocol from a detection result, capability flags that allow URL parameters per
 * protocol and stream, the fire and smoke module's default object groups, and Camera's choice of
 * video source and audio mode. Each test builds its own models through the Model helper, so no
 * state is shared between tests.
 */
using System;
using System.Collections.Generic;
using Mivolor.VMS;
using Xunit;

namespace Mivolor.Tests
{
	public class CameraModelTests
	{
		/// <summary>
		/// Each model gets a new Guid and its own Protocols list, so removing a protocol from one
		/// model leaves every other model untouched.
		/// </summary>
		private static CameraModel Model( string vendor, string model, params CameraProtocol[] protocols ) =>
			new CameraModel { ID = Guid.NewGuid(), Vendor = vendor, Model = model, Protocols = new List<CameraProtocol>( protocols ) };

		[Fact]
		public void DetectedCameraFindsItsModelAndStreamProtocol()
		{
			var m3045 = Model( "Axis", "M3045", CameraProtocol.HttpMjpeg, CameraProtocol.RtspMpeg4, CameraProtocol.RtspH264 );
			var models = new List<CameraModel> { Model( "Axis", "P1346" ), m3045, Model( "Hikvision", "DS-2CD2042" ) };
			// The test expects this name to find M3045 despite the upper-case vendor, the "-V"
			// suffix and the trailing words.
			var detected = new CameraDetectResult { Address = "10.0.0.5", DeviceName = "AXIS M3045-V Network Camera" };

			CameraModel found = CameraModel.SearchRoughByName( models, detected.DeviceName );

			Assert.Same( m3045, found );
			// With no Protocol set on the detection result, the test expects the RTSP H.264 stream
			// to be picked from this model's three protocols.
			Assert.Equal( CameraProtocol.RtspH264, detected.GetSupportedProtocol( found ) );
		}

		[Fact]
		public void RoughSearchTriesVendorAndModelSplitsThenModelAlone()
		{
			var p1346 = Model( "Axis", "P1346" );
			var ds = Model( "Hikvision", "DS-2CD2042" );
			var models = new List<CameraModel> { p1346, ds };

			// A vendor and model pair finds the model, and so does the model name followed by
			// other words. An unknown model gives null, and so does a model name standing alone. A
			// null name throws.
			Assert.Same( p1346, CameraModel.SearchRoughByName( models, "Axis P1346" ) );
			Assert.Same( p1346, CameraModel.SearchRoughByName( models, "P1346 outdoor" ) );
			Assert.Null( CameraModel.SearchRoughByName( models, "Axis Q6000" ) );
			Assert.Null( CameraModel.SearchRoughByName( models, "P1346" ) );
			Assert.Throws<ArgumentNullException>( () => CameraModel.SearchRoughByName( models, (string)null ) );
		}

		[Fact]
		public void DetectedProtocolKindPicksFromTheModelsProtocols()
		{
			var model = Model( "V", "M", CameraProtocol.HttpMjpeg, CameraProtocol.RtspMpeg4, CameraProtocol.RtspH265, CameraProtocol.HttpJpeg, CameraProtocol.Automatic );
			CameraProtocol Pick( CameraDetectProtocol kind, CameraModel m ) => new CameraDetectResult { Protocol = kind }.GetSupportedProtocol( m );

			// RtspH265 wins over RtspMpeg4 even though RtspMpeg4 comes first in the list, so the
			// list order is not the preference.
			Assert.Equal( CameraProtocol.RtspH265, Pick( CameraDetectProtocol.Unknown, model ) );
			Assert.Equal( CameraProtocol.HttpMjpeg, Pick( CameraDetectProtocol.HttpVideo, model ) );
			Assert.Equal( CameraProtocol.HttpJpeg, Pick( CameraDetectProtocol.HttpJpeg, model ) );
			Assert.Equal( CameraProtocol.Automatic, Pick( CameraDetectProtocol.Automatic, model ) );
			Assert.Equal( CameraProtocol.RtspJpeg, Pick( CameraDetectProtocol.RtspVideo, Model( "V", "M", CameraProtocol.RtspJpeg, CameraProtocol.Rtsp ) ) );
			// With no RTSP protocol in the model, RtspVideo falls back to HttpMjpeg, the same
			// answer as for a null model.
			Assert.Equal( CameraProtocol.HttpMjpeg, Pick( CameraDetectProtocol.RtspVideo, Model( "V", "M", CameraProtocol.HttpJpeg ) ) );
			Assert.Equal( CameraProtocol.HttpMjpeg, Pick( CameraDetectProtocol.Unknown, null ) );

			// The clone gets its own Protocols list: removing H.265 from it moves its pick to
			// RtspMpeg4, while the original still picks RtspH265.
			var edited = (CameraModel)model.Clone();
			edited.Protocols.Remove( CameraProtocol.RtspH265 );
			Assert.Equal( CameraProtocol.RtspMpeg4, Pick( CameraDetectProtocol.Unknown, edited ) );
			Assert.Equal( CameraProtocol.RtspH265, Pick( CameraDetectProtocol.Unknown, model ) );
		}

		[Fact]
		public void UrlParamsNeedTheirCapabilityAndRespectStreamLimits()
		{
			// CompressionParam together with UrlParamsBaseSourceOnly allows the parameter for HTTP
			// on the base source only (true). RTSP gets it only after RtspUrlParams is set.
			var model = new CameraModel { Capabilities = CameraModelCapabilities.CompressionParam | CameraModelCapabilities.UrlParamsBaseSourceOnly };

			Assert.True( model.SupportsCompressionParam( CameraProtocol.HttpMjpeg, true ) );
			Assert.False( model.SupportsCompressionParam( CameraProtocol.HttpMjpeg, false ) );
			Assert.False( model.SupportsCompressionParam( CameraProtocol.RtspH264, true ) );
			Assert.False( model.SupportsFpsParam( CameraProtocol.HttpMjpeg, true ) );
			model.SetCapability( CameraModelCapabilities.RtspUrlParams, true );
			Assert.True( model.SupportsCompressionParam( CameraProtocol.RtspH264, true ) );

			// Clearing FpsParam, which was never set, changes nothing; clearing
			// UrlParamsBaseSourceOnly removes just that flag.
			model.SetCapability( CameraModelCapabilities.FpsParam, false );
			model.SetCapability( CameraModelCapabilities.UrlParamsBaseSourceOnly, false );
			Assert.Equal( CameraModelCapabilities.CompressionParam | CameraModelCapabilities.RtspUrlParams, model.Capabilities );
			// SupportsCapability with several flags is false here because FpsParam is missing, so
			// every flag given must be present.
			Assert.False( model.SupportsCapability( CameraModelCapabilities.CompressionParam | CameraModelCapabilities.FpsParam ) );

			model.SupportsSeveralConnections = true;
			Assert.True( model.AllSourceProtocol( CameraProtocol.HttpJpeg ) );
			// JpegBaseSourceOnly stops HttpJpeg on all sources but leaves RtspH264 allowed.
			model.SetCapability( CameraModelCapabilities.JpegBaseSourceOnly, true );
			Assert.False( model.AllSourceProtocol( CameraProtocol.HttpJpeg ) );
			Assert.True( model.AllSourceProtocol( CameraProtocol.RtspH264 ) );
		}

		[Fact]
		public void ANewFireSmokeModuleLooksForFireAndSmoke()
		{
			Assert.Equal( new[] { NNObjectGroupType.Fire, NNObjectGroupType.Smoke }, new NNFireSmokeCameraModule().ObjectGroupTypes.ToArray() );
		}

		[Fact]
		public void CameraChoosesItsBetterStreamAndAudioMode()
		{
			var camera = new Camera { BaseSource = new CameraSource { Resolution = "1080p", Compression = ImageCompression.Low } };
			Assert.True( camera.GetBestSourceFlag( false ) );
			Assert.NotNull( camera.GetSource( false ) );

			camera.SecondSource = new CameraSource { Resolution = "VGA", Compression = ImageCompression.Medium };
			Assert.True( camera.GetBestSourceFlag( false ) );
			// Once the base stream's resolution reads 320x240, the flag for true turns false. An
			// empty second source turns it back to true.
			camera.BaseSource.Resolution = "cam 320x240@25";
			Assert.False( camera.GetBestSourceFlag( true ) );
			camera.SecondSource = new CameraSource();
			Assert.True( camera.GetBestSourceFlag( true ) );
			// A false flag picks the second source from the list, and the base source when the
			// list holds only that one.
			Assert.Same( camera.SecondSource, CameraSource.GetSourceByFlag( new List<CameraSource> { camera.BaseSource, camera.SecondSource }, false ) );
			Assert.Same( camera.BaseSource, CameraSource.GetSourceByFlag( new List<CameraSource> { camera.BaseSource }, false ) );

			var model = new CameraModel { Capabilities = CameraModelCapabilities.RtspAudioWithVideoInOneStream };
			camera.ReceiveAudio = true;
			camera.AudioReceiveType = AudioReceiveType.WithVideo;
			Assert.True( camera.IsAudioWithVideoInOneStream( model ) );
			// A non-empty external audio URL turns one-stream audio off. An empty string does not,
			// as the following SeparateStream check shows.
			camera.ExternalAudioUrl = "rtsp://127.0.0.1/audio";
			Assert.False( camera.IsAudioWithVideoInOneStream( model ) );
			camera.ExternalAudioUrl = "";
			camera.AudioReceiveType = AudioReceiveType.SeparateStream;
			Assert.False( camera.IsAudioWithVideoInOneStream( model ) );
			camera.AudioReceiveType = AudioReceiveType.Default;
			// With the Default receive type, the model's ByDefault capability decides.
			Assert.True( camera.IsAudioWithVideoInOneStream( new CameraModel { Capabilities = CameraModelCapabilities.RtspAudioWithVideoInOneStreamByDefault } ) );
		}
	}
}
