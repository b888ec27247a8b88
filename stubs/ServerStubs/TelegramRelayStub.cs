// Stand-in for the relay server that TelegramAPI reaches the Telegram bot through (the address of
// GlobalAppFlags.TelegramRelayAddress), which is outside and cannot be reached here. It serves the
// three calls as TelegramAPI makes them: GET /rmapi/register_session and GET /rmapi/remove_session
// with the fields in the query (id, authKey, serverid, botname, groupid), and POST
// /rmapi/send_message with a UTF-8 JSON body (sessionid, serverid, authkey, botname, text, image
// in Base64). It keeps the registered session ids and takes a message only for one of them; any
// other call is answered with an error status.

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;

namespace ServerStubs
{
	public class TelegramRelayStub : StubHttpServer
	{
		public class Message
		{
			public string SessionID;
			public string Text;
			public byte[] Image;
		}

		private readonly HashSet<string> _sessionIds = new HashSet<string>();
		private readonly List<Message> _messages = new List<Message>();

		public TelegramRelayStub(int port)
			: base(port)
		{
		}

		/// <summary>
		/// The messages taken so far, oldest first.
		/// </summary>
		public Message[] Messages
		{
			get
			{
				lock (_messages)
					return _messages.ToArray();
			}
		}

		protected override void Process(HttpListenerContext context)
		{
			var request = context.Request;
			var query = request.QueryString;
			HttpStatusCode status;

			if (request.HttpMethod == "GET" && request.Url.AbsolutePath == "/rmapi/register_session")
				status = RegisterSession(query["id"], query["authKey"], query["serverid"], query["botname"]);
			else if (request.HttpMethod == "GET" && request.Url.AbsolutePath == "/rmapi/remove_session")
				status = RemoveSession(query["id"]);
			else if (request.HttpMethod == "POST" && request.Url.AbsolutePath == "/rmapi/send_message")
			{
				string body;
				using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
					body = reader.ReadToEnd();
				status = SendMessage(new JavaScriptSerializer().Deserialize<Dictionary<string, string>>(body));
			}
			else
				status = HttpStatusCode.NotFound;

			context.Response.StatusCode = (int)status;
		}

		private HttpStatusCode RegisterSession(string sessionId, string authKey, string serverId, string botName)
		{
			if (String.IsNullOrEmpty(sessionId) || String.IsNullOrEmpty(authKey) ||
				String.IsNullOrEmpty(serverId) || String.IsNullOrEmpty(botName))
				return HttpStatusCode.BadRequest;

			lock (_sessionIds)
				_sessionIds.Add(sessionId);
			return HttpStatusCode.OK;
		}

		private HttpStatusCode RemoveSession(string sessionId)
		{
			lock (_sessionIds)
				return sessionId != null && _sessionIds.Remove(sessionId) ? HttpStatusCode.OK : HttpStatusCode.NotFound;
		}

		private HttpStatusCode SendMessage(Dictionary<string, string> fields)
		{
			string sessionId;
			fields.TryGetValue("sessionid", out sessionId);
			lock (_sessionIds)
				if (sessionId == null || !_sessionIds.Contains(sessionId))
					return HttpStatusCode.NotFound;

			var message = new Message
			{
				SessionID = sessionId,
				Text = fields["text"],
				Image = Convert.FromBase64String(fields["image"]),
			};
			lock (_messages)
				_messages.Add(message);
			return HttpStatusCode.OK;
		}
	}
}
