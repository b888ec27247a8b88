// Stand-in for the video server's CSPE endpoint (http://address:port/cspe), part of the server host
// program that is not here. It answers RequestExecutor as that server does: the POSTed body is a
// BinaryFormatter-serialized ServerRequest; the answer is a header (ending in a blank line, with
// "Content-Length:") and the serialized ServerResponse; a long operation answers with a
// LongOperationResponse and then streams packets (header, marker byte, payload) that
// BinaryReadHelper.ReadPacket reads, up to its result as a SerializedData packet.
// Served: GetServerStatusRequest (the status of this process), BuildServerHealthReportRequest (a
// long operation over the health snapshots this host took, one per request). A request whose user
// name and password hash are not this server's user is refused with AccessException.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using Mivolor.VMS;
using Mivolor.VMS.CSPE;

namespace ServerStubs
{
	public class VideoServerStub : StubHttpServer
	{
		private readonly string _userName;
		private readonly string _passwordHash;
		private readonly DateTime _startTime = DateTime.Now;
		private readonly List<ServerHealth> _healthSnapshots = new List<ServerHealth>();

		public Guid HostID { get; } = Guid.NewGuid();

		public VideoServerStub(int port, string userName, string passwordHash)
			: base(port)
		{
			_userName = userName;
			_passwordHash = passwordHash;
		}

		protected override void Process(HttpListenerContext context)
		{
			var httpResponse = context.Response;
			if (context.Request.Url.AbsolutePath != "/cspe" || context.Request.HttpMethod != Constants.HttpMethod)
			{
				httpResponse.StatusCode = (int)HttpStatusCode.NotFound;
				return;
			}

			var request = (ServerRequest)Kernel.DeserializeObject(
				BinaryReadHelper.ReadExactBytes(context.Request.InputStream, context.Request.ContentLength64));
			TakeHealthSnapshot();
			httpResponse.ContentType = Kernel.XMixedReplaceContentType + "; boundary=" + Constants.Boundary;

			if (request.UserName != _userName || request.PasswordHash != _passwordHash)
				WriteResponse(httpResponse, new ServerErrorResponse(new AccessException()));
			else if (request is GetServerStatusRequest)
				WriteResponse(httpResponse, new GetServerStatusResponse(GetStatus()));
			else if (request is BuildServerHealthReportRequest)
				BuildHealthReport(httpResponse, ((BuildServerHealthReportRequest)request).ReportParams);
			else
				WriteResponse(httpResponse, new ServerErrorResponse(new NotSupportedException(request.GetType().Name)));
		}

		#region Answers

		private static void WriteResponse(HttpListenerResponse httpResponse, ServerResponse response)
		{
			var part = CreatePart(Kernel.SerializeObject(response));
			httpResponse.ContentLength64 = part.Length;
			NetworkHelper.WriteWithMTUs(httpResponse.OutputStream, part);
		}

		/// <summary>
		/// The long operation: its session first, a keep-alive packet while the report is made, then
		/// the report.
		/// </summary>
		private void BuildHealthReport(HttpListenerResponse httpResponse, ServerHealthReportParams reportParams)
		{
			httpResponse.SendChunked = true;
			var stream = httpResponse.OutputStream;
			NetworkHelper.WriteWithMTUs(stream, CreatePart(Kernel.SerializeObject(new LongOperationResponse(Guid.NewGuid()))));
			NetworkHelper.WriteWithMTUs(stream, CreatePart(new byte[0]));
			stream.Flush();

			List<ServerHealth> report;
			lock (_healthSnapshots)
				report = _healthSnapshots
					.Where(h => h.StatusTime >= reportParams.TimeFrom && h.StatusTime <= reportParams.TimeTo)
					.Where(h => reportParams.AllHosts || reportParams.HostIDs.Contains(h.HostID))
					.Where(h => reportParams.IsAvailable == null || reportParams.IsAvailable == h.IsAvailable)
					.Where(h => reportParams.IsArchiveOk == null || reportParams.IsArchiveOk == h.IsArchiveOk)
					.Where(h => reportParams.HasCameraErrors == null || reportParams.HasCameraErrors == (h.ErrorCameraCount > 0))
					.Select(h => new ServerHealth(h))
					.ToList();

			var data = Kernel.SerializeObject(new BuildServerHealthReportResponse(report));
			NetworkHelper.WriteWithMTUs(stream, CreatePart(new[] { (byte)Constants.Marker.SerializedData }.Concat(data).ToArray()));
		}

		/// <summary>
		/// One part: the header, read up to its blank line, then the data (Content-Length bytes).
		/// </summary>
		private static byte[] CreatePart(byte[] data)
		{
			var header = Encoding.ASCII.GetBytes(String.Format(CultureInfo.InvariantCulture,
				"--{0}{1}Content-Type: application/octet-stream{1}Content-Length: {2}{1}{1}",
				Constants.Boundary, Kernel.NewLineRN, data.Length));
			return header.Concat(data).ToArray();
		}

		#endregion

		#region Host state

		private static ServerStatus GetStatus()
		{
			using (var process = System.Diagnostics.Process.GetCurrentProcess())
			{
				var upTimeMs = Math.Max(1, (DateTime.Now - process.StartTime).TotalMilliseconds);
				return new ServerStatus
				{
					UsedMemory = process.WorkingSet64,
					PercentProcessorTime = (int)(100 * process.TotalProcessorTime.TotalMilliseconds / upTimeMs / Environment.ProcessorCount),
				};
			}
		}

		private void TakeHealthSnapshot()
		{
			var health = new ServerHealth
			{
				HostID = HostID,
				StartTime = _startTime,
				StatusTime = DateTime.Now,
				Version = Kernel.GetVersion(),
				IsAvailable = true,
			};
			lock (_healthSnapshots)
				_healthSnapshots.Add(health);
		}

		#endregion
	}
}
