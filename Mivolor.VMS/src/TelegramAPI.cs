/*
 * Talks to a Telegram bot through a relay server whose address comes from the application flags.
 * It registers and removes sessions with GET requests that carry query parameters, and sends
 * messages as a JSON body by POST. Each public method first requires a known bot name and builds
 * its request with an authentication key derived from the host identifier. It then wraps any
 * request failure in an ApplicationException that keeps the original as its inner exception.
 * ExecuteRequest performs the HTTP exchange; all three callers discard the response text it
 * returns.
 */
#region Using Directives

using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Cache;
using System.Text;
using System.Web;

#endregion

namespace Mivolor.VMS
{
	// Класс для работы с API телеграм-бота через сервер-посредник
	public static class TelegramAPI
	{
		#region Constants

		// Адрес API telegram-бота (+TelegramRelayAddress= в файле флагов)
		private static string ADDRESS => GlobalAppFlags.TelegramRelayAddress;

		// Таймаут в миллисекундах
		private const int TIMEOUT_MS = 30000;

		#endregion

		#region Methods

		// Регистрация сессии
		public static void RegisterSession(Guid sessionId, string groupId,
			Guid hostId)
		{
			// Проверка
			if (String.IsNullOrEmpty(Brand.TelegramBotName))
				throw new InvalidOperationException("Telegram bot is not known.");
			// An empty or whitespace group identifier is allowed. Otherwise only digits may remain
			// once leading minus signs are trimmed, so "-100123" passes and "12a" throws.
			if (!String.IsNullOrWhiteSpace(groupId) && 
				!groupId.TrimStart('-').All(Char.IsDigit))
				throw new InvalidOperationException("Invalid group identifer.");

			// Получение результата запроса
			string requestResult = String.Format(CultureInfo.InvariantCulture,
				"{0}/rmapi/register_session?id={1}&authKey={2}&serverid={3}" +
				"&botname={4}&groupid={5}", ADDRESS, sessionId.ToString("N"),
				CreateAuthKey(hostId), hostId.ToString("N"), Brand.TelegramBotName,
				HttpUtility.UrlEncode(groupId ?? String.Empty));
			// Only the request itself sits inside the try. Errors raised while building the URL or
			// the key propagate unwrapped.
			try
			{
				ExecuteRequest(requestResult, HttpMethod.Get);
			}
			catch (Exception ex)
			{
				throw new ApplicationException(Properties.Resources.TelegramAPI_RequestError, ex);
			}
		}

		// Удаление сессии
		public static void UnRegisterSession(Guid sessionId, Guid hostId)
		{
			// Проверка
			if (String.IsNullOrEmpty(Brand.TelegramBotName))
				throw new InvalidOperationException("Telegram bot is not known.");

			// Получение результата запроса
			string requestResult = String.Format(CultureInfo.InvariantCulture,
				"{0}/rmapi/remove_session?id={1}&authKey={2}&serverid={3}&botname={4}", ADDRESS,
				sessionId.ToString("N"), CreateAuthKey(hostId), hostId.ToString("N"), Brand.TelegramBotName);
			try
			{
				ExecuteRequest(requestResult, HttpMethod.Get);
			}
			catch (Exception ex)
			{
				throw new ApplicationException(Properties.Resources.TelegramAPI_RequestError, ex);
			}
		}

		// Отсылка сообщения
		public static void SendMessage(Guid sessionId, Guid hostId,
			string text, byte[] jpegData = null)
		{
			// Проверка
			if (String.IsNullOrEmpty(Brand.TelegramBotName))
				throw new InvalidOperationException("Telegram bot is not known.");

			// Получение результата запроса
			string requestAddress = String.Format(CultureInfo.InvariantCulture,
				"{0}/rmapi/send_message", ADDRESS);
			// Doubled braces are literal braces in String.Format, so the template yields a JSON
			// object. Text and image are escaped or encoded first because they go verbatim between
			// quotes; Base64 contains no quotes or backslashes.
			string requestBodyString = String.Format(CultureInfo.InvariantCulture, @"{{
                    ""sessionid"" : ""{0}"",
                    ""serverid"" : ""{1}"",
                    ""authkey"" : ""{2}"",
                    ""botname"" : ""{3}"",
                    ""text"" : ""{4}"",
                    ""image"" : ""{5}""
                }}", sessionId.ToString("N"), hostId.ToString("N"), CreateAuthKey(hostId),
                Brand.TelegramBotName, PrepareText(text), PrepareImage(jpegData));
			try
			{
				ExecuteRequest(requestAddress, HttpMethod.Post, requestBodyString);
			}
			catch (Exception ex)
			{
				throw new ApplicationException(Properties.Resources.TelegramAPI_RequestError, ex);
			}
		}

		// Подготовка изображения для веба
		private static string PrepareImage(byte[] jpegData)
		{
			// A null image, or a conversion that fails, gives an empty string, so the "image"
			// field is always present.
			if (jpegData != null)
			{
				try
				{
					return Convert.ToBase64String(jpegData);
				}
				catch { }
			}
			return string.Empty;
		}

		// Выполнение запроса к API
		private static string ExecuteRequest(string uri, HttpMethod method,
			string requestBodyString = null)
		{
			NetworkHelper.SetMaxConnectionLimit();
			NetworkHelper.EnableTls12Safe();
			// Создание запроса
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
			request.UserAgent = "MivolorVMS";
			// A null proxy sends the request directly, bypassing any system proxy setting.
			request.Proxy = null;
			request.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
			// Thirty seconds for getting the response and for each stream read or write.
			request.ReadWriteTimeout = request.Timeout = TIMEOUT_MS;
			// The enum name, upper-cased, becomes the HTTP verb: Post becomes "POST".
			request.Method = method.ToString().ToUpperInvariant();
			NetworkHelper.SetReceiveBufferSizeSafe(request.ServicePoint);
			// Задание тела запроса
			if (requestBodyString != null)
			{
				// The body is written as UTF-8 and the stream is closed before GetResponse sends
				// the request.
				byte[] bufferBytes = Encoding.UTF8.GetBytes(requestBodyString);
				Stream requestStream = request.GetRequestStream();
				requestStream.Write(bufferBytes, 0, bufferBytes.Length);
				requestStream.Close();
			}
			// Получение ответа
			using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
			{
				// GetResponse throws WebException on error status codes or timeouts, and the
				// public methods wrap that exception.
				using (StreamReader reader = new StreamReader(response.GetResponseStream()))
				{
					return reader.ReadToEnd();
				}
			}
		}

		// Создание ключа авторизации
		private static string CreateAuthKey(Guid hostId)
		{
			const string key = "AUTH_KEY_SALT_PLACEHOLDER";
			// The source is the host identifier as 32 hex digits, a colon and the constant. Every
			// request from the same host therefore passes the same input to Kernel.HashPassword.
			string source = String.Format(CultureInfo.InvariantCulture,
				"{0}:{1}", hostId.ToString("N"), key);
			return Kernel.HashPassword(source);
		}

		// Подготовка текста сообщения для JSON
		private static string PrepareText(string text)
		{
			// Backslashes are escaped before quotes; the reverse order would double the backslash
			// added for each quote. Control characters such as newlines are written as \u escapes
			// afterwards. Null text throws here.
			string escaped = text.Replace("\\", "\\\\").Replace("\"", "\\\"");
			StringBuilder builder = new StringBuilder(escaped.Length);
			foreach (char c in escaped)
			{
				if (c < ' ')
					builder.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
				else
					builder.Append(c);
			}
			return builder.ToString();
		}

		#endregion
	}
}
