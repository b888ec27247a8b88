/*
 * Installs a process-wide server certificate validation callback once, accepting certificates with
 * no policy errors or whose subject contains a fixed marker; rejections are logged as warnings,
 * throttled through _lastError.
 */
using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;


namespace Mivolor.VMS
{
	public static class CertificateCheckHelper
	{
		private const int	ERROR_REPEAT_TIME_MS	= 5000;

		private static DateTime	_lastError;
		private static object	_syncRoot				= new object();
		private static bool		_isEnabled				= false;

		public static void EnableNotTrustedCeriticates()
		{
			if (!_isEnabled)
			{
				lock (_syncRoot)
				{
					// Checked again inside the lock so two racing callers cannot both append the
					// handler, which would run validation twice per connection.
					if (!_isEnabled)
					{
						System.Net.ServicePointManager.ServerCertificateValidationCallback += ValidateServerCertificate;
						_isEnabled	= true;
					}
				}
			}
		}

		private static bool ValidateServerCertificate(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			// Besides valid certificates, only the server's own self-signed one is let through.
			bool isTrusted = (sslPolicyErrors == SslPolicyErrors.None) || ((cert != null) && cert.Subject.Contains("MivolorHTTPS", StringComparison.OrdinalIgnoreCase));
			try
			{
				if (DebugLog.Errors.IsEnabled && !isTrusted &&
					Kernel.ElapcedOrNotSetMs(_lastError, ERROR_REPEAT_TIME_MS))
				{
					// Stamped before writing; the empty catch keeps any logging failure from
					// changing the returned decision.
					_lastError	= DateTime.Now;
					DebugLog.Errors.WriteWarningFormated("SSL certificate error: {0} -> {1}.", cert.Subject, sslPolicyErrors);
				}
			}
			catch
			{}
			return isTrusted;
		}
	}
}
