/*
 * Holds the application's shared constants (ports, minimum component versions, content types,
 * device model IDs, size and time limits) and a set of stateless static helpers that the rest of
 * the program calls directly. None of its fields change at run time. The helpers sit in a few
 * groups: parsing "name value; name value" strings, conversions and (de)serialization, password
 * hashing and DES-based assembly decryption, exception and crash text, file-system sizing and
 * permissions, guarded dispose/close wrappers and argument guards. The typed Extract methods all
 * go through ExtractValueFromString, LoadSnEncryptedAssembly builds a key and hands it to
 * DecryptBytes, and each "Safe" method wraps a throwing call and logs or swallows the error
 * instead of passing it on. Logging goes through DebugLog, and localized text comes from
 * Resources.
 */
using System;
using System.Linq;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
    public static class Kernel
    {
        #region Fields
        
        public const int HttpPort = 80;

        public const int RtspPort = 554;

        public const string MinimumApplicationVersion = "1.9.0.0";

        public const string MinimumDatabaseVersion = "2.5.4.89";

        public const string MinimumAutoUpdateVersion = "2.1.0.0";

        public const string ReleaseStatus = "";

        public const string MinimumLPRVersion = "1.9.0.165";
        
        public const string MinimumFRVersion = "2.0.11.124";

        public const string MinimumNeuralNetworksVersion = "2.0.5.91";

        public const string MinimumWNRVersion = "1.9.7.509";

        public const string RemotingUrl = "MivolorVMS";

        public const int RemotingDefaultPort = 11011;

        public const int HttpServerDefaultPort = 11012;

        public const int HttpsServerDefaultPort = 11013;

        /// <summary>
        /// Same value as RtspPort, kept as a separate constant for the built-in RTSP server's
        /// default.
        /// </summary>
        public const int RtspServerDefaultPort = 554;
        
        /// <summary>
        /// The "Global\" prefix puts the named mutex in the machine-wide kernel namespace, so it is
        /// visible across Windows sessions and not only in the session that created it.
        /// </summary>
        public const string ServerMutexName = @"Global\{6B02E53E-9B53-499E-8777-EA3F74B0A85A}";

        public const int ServerErrorShowPeriodMinutes = 5;

        /// <summary>
        /// Derived from the minutes value: 5 * 60 * 1000 = 300000 ms.
        /// </summary>
        public const int ServerErrorShowPeriodMs = ServerErrorShowPeriodMinutes * 60 * 1000;

        public const int GroupSearchMaxIterations = 10000;

        public const int DefaultTimeout = 30000;

        public const int HashSimilarityPercent = 80;
        
        public const int MaxIOPortsCount = 16;
        
        public const int MaxModuleLicenseCount = 255;

        public const int MaxLiteEditionUserCount = 3;

        public const string JpegContentType = "image/jpeg";

        public const string MivolorMpeg4ContentType = "rsvid/mpeg4";

        public const string MivolorH264ContentType = "rsvid/h264";

        public const string MivolorH265ContentType = "rsvid/h265";

        public const string MivolorSyncContentType = "rsvid/sync";

        public const string XMixedReplaceContentType = "multipart/x-mixed-replace";

        /// <summary>
        /// These fixed GUIDs identify device model types. IsGenericVendorModelID checks against
        /// seven of the eight declared here.
        /// </summary>
        public static readonly Guid UniversalModelID = new Guid("{E8E14FB4-2D7A-4B13-9FE6-63E5447A96D5}");

        public static readonly Guid DirectShowModelID = new Guid("{60867AE5-D994-46B5-9587-C59D1DF29F51}");

        public static readonly Guid OnvifModelID = new Guid("{B4B5EAAC-C6EE-4EF1-B247-1CF39B64C737}");

        public static readonly Guid PsiaModelID = new Guid("{9C364154-80D0-43CA-82D0-8B670EC5D862}");

        public static readonly Guid VideoFileModelID = new Guid("{5AC17071-1D76-49FF-971E-8DF1E0A542E5}");

        public static readonly Guid ScreenCaptureModelID = new Guid("{19DE7B67-96EA-416B-9C9E-E54D4AE1615D}");

        public static readonly Guid MivolorVMSModelID = new Guid("{911DE764-BF34-41CC-B8F9-A6E86BF286A7}");

        public static readonly Guid MicrophoneModelID = new Guid("{DE4F2E9C-6E18-4752-AB20-2E88DBD5108F}");

        public const int MaxAudioFramesWaitingQueue = 120;

        public const string ModulesDirectoryName = "modules";

        /// <summary>
        /// Alias of ModulesDirectoryName, so plugins and modules resolve to the same folder name.
        /// </summary>
        public const string PluginsDirectoryName = ModulesDirectoryName;

        public const string ConfigDirectoryName = "config";

        public const int MinimumManualRecordLengthInSec = 10;

        /// <summary>
        /// 86400 seconds is 24 hours, the upper bound for a manual recording length.
        /// </summary>
        public const int MaximumManualRecordLengthInSec = 86400;

        /// <summary>
        /// 1024 * 1024 * 10 = 10485760 bytes (10 MiB).
        /// </summary>
        public const int MaximumFrameDataLength = 1024 * 1024 *10;

        public const string NewLineRN = "\r\n";
        #endregion

        #region Properties

        /// <summary>
        /// Folder of the executing assembly. If resolving it throws, the property returns the
        /// relative current-directory path so callers that combine paths still get a usable value.
        /// </summary>
        public static string Directory 
        {
            get
            {
                try
                {
                    return System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                }
                catch
                {
                    return @".\";
                }
            }
        }

        /// <summary>
        /// Pointer size is 8 bytes only in a 64-bit process, so this reflects the process bitness
        /// rather than the OS.
        /// </summary>
        public static bool Is64BitEnvironment => System.IntPtr.Size == 8;

        /// <summary>
        /// Environment.TickCount goes negative after about 24.9 days of uptime. Masking off the
        /// sign bit keeps the result in 0..Int32.MaxValue. For example, -5 (0xFFFFFFFB) becomes
        /// 0x7FFFFFFB = 2147483643.
        /// </summary>
        public static int TickCount => Environment.TickCount & Int32.MaxValue;
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the executing assembly's version. If reading it fails, it returns an empty
        /// Version (0.0) instead of throwing.
        /// </summary>
        public static Version GetVersion()
        {
            try
            {
                return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            }
            catch
            {
                return new Version();
            }
        }

        public static string GetVersionString(Version version)
        {
            if (version == null)
            {
                throw new ArgumentNullException();
            }
            return version.ToString(3);
        }

        /// <summary>
        /// Maps a DayOfWeek to WeekDays by name through a case-insensitive Enum.Parse. Enum.Parse
        /// throws ArgumentException for any day name that WeekDays lacks.
        /// </summary>
        public static WeekDays SystemWeekDayToIRS(DayOfWeek day)
        {
            return (WeekDays)Enum.Parse(typeof(WeekDays), day.ToString(), true);
        }

        /// <param name="line">Source string.</param>
        /// <param name="param">Param name.</param>
        public static string ExtractValueFromString(string line, string param)
        {
            // Uses ";" as the default delimiter between name/value pairs.
            return ExtractValueFromString(line, param, ";");
        }

        /// <param name="line">Source string.</param>
        /// <param name="paramName">Param name.</param>
        /// <param name="delimiter">Param delimiter.</param>
        public static string ExtractValueFromString(string line, string paramName, string delimiter)
        {
            // A null or empty source yields an empty string, which every typed Extract method then
            // treats as a parse failure and turns into its default.
            if (string.IsNullOrEmpty(line))
            {
                return string.Empty;
            }
            // With no parameter name there is nothing to search for, so the whole line is returned
            // as the value.
            if (string.IsNullOrEmpty(paramName))
            {
                return line;
            }
            // The name is matched case-insensitively as a plain substring, anywhere in the line,
            // so "fps=" would also match inside "maxfps=". Only the first occurrence counts.
            var paramPos = line.IndexOf(paramName, 0, StringComparison.OrdinalIgnoreCase);
            if (paramPos != -1)
            {
                // Moves the start past the name so the value begins right after it. For example,
                // "fps=25;res=640" with "fps=" gives 0 + 4 = 4.
                paramPos += paramName.Length;
                if (string.IsNullOrEmpty(delimiter))
                {
                    return line.Substring(paramPos);
                }
                // Looks for the next delimiter after the value start. In the example above, ";" is
                // found at 6, so the value is Substring(4, 2) = "25". With no delimiter the value
                // runs to the end of the line.
                var endPos = line.IndexOf(delimiter, paramPos, StringComparison.OrdinalIgnoreCase);
                if (endPos != -1)
                {
                    return line.Substring(paramPos, endPos - paramPos);
                }
                return line.Substring(paramPos);
            }
            return string.Empty;
        }

        /// <summary>
        /// On a missing parameter or non-integer text, int.TryParse fails and defaultValue is
        /// returned. A present value is not range-checked.
        /// </summary>
        public static int ExtractIntValueFromString(string text, string param, string delimiter = ";", int defaultValue = 0)
        {
            if (!int.TryParse(ExtractValueFromString(text, param, delimiter), out var fps))
            {
                fps = defaultValue;
            }
            return fps;
        }

        public static float ExtractFloatValueFromString(string text, string param, string delimiter,
            float defaultValue, float minValue, float maxValue)
        {
            var value = ExtractValueFromString(text, param, delimiter);
            // AllowDecimalPoint alone rejects a sign, surrounding whitespace, an exponent and
            // group separators, so "-1.5" or " 2" fall back to defaultValue. The invariant culture
            // fixes "." as the decimal separator.
            if (!float.TryParse(value, System.Globalization.NumberStyles.AllowDecimalPoint,
                System.Globalization.CultureInfo.InvariantCulture, out var fpsf))
            {
                // The default is returned as given, without clamping to minValue/maxValue.
                return defaultValue;
            }
            // Clamps the parsed value into [minValue, maxValue]. For example, 7.5 with max 5 gives
            // 5. The max check runs last, so if minValue > maxValue the result is maxValue.
            if (fpsf < minValue)
            {
                fpsf = minValue;
            }
            if (fpsf > maxValue)
            {
                fpsf = maxValue;
            }
            return fpsf;
        }

        public static DateTime ExtractDateTimeValueFromString(string text, string param, string delimiter, DateTime defaultValue)
        {
            var provider = System.Globalization.CultureInfo.InvariantCulture;
            // Parses with the invariant culture and no style flags, so the date text must follow
            // invariant formats. Any failure, including a missing parameter, returns defaultValue.
            if (!DateTime.TryParse(ExtractValueFromString(text, param, delimiter),
                provider, System.Globalization.DateTimeStyles.None, out var timeStamp))
            {
                return defaultValue;
            }
            return timeStamp;
        }

        public static System.Collections.Generic.List<string> StringToList(string listString, string delimiter = ";")
        {
            if (listString == null)
            {
                throw new ArgumentNullException();
            }
            // RemoveEmptyEntries drops blanks from doubled or edge delimiters: ";a;;b;" -> ["a",
            // "b"].
            return new System.Collections.Generic.List<string>(
                listString.Split(new[] { delimiter }, StringSplitOptions.RemoveEmptyEntries));
        }

        public static string StringToBase64(string s)
        {
            // ASCII encoding replaces any non-ASCII character with "?" before Base64, so
            // round-tripping through Base64ToASCII keeps only 7-bit text.
            return Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(s));
        }

        public static string Base64ToASCII(string str64)
        {
            // Throws FormatException if the input is not valid Base64. Decoded bytes above 127
            // become "?".
            var buf = Convert.FromBase64String(str64);
            return System.Text.Encoding.ASCII.GetString(buf);
        }

        /// <summary>
        /// Decrypts a whole buffer with DES, using the ASCII bytes of password as the key and a
        /// fixed ASCII IV. DES requires an 8-byte key, so a password of any other ASCII length
        /// makes CreateDecryptor throw.
        /// </summary>
        public static byte[] DecryptBytes(byte[] inBuffer, string password)
        {
            using (var cryptoProvider = new System.Security.Cryptography.DESCryptoServiceProvider())
            {
                using (var decryptor = cryptoProvider.CreateDecryptor(
                    System.Text.Encoding.ASCII.GetBytes(password),
                    System.Text.Encoding.ASCII.GetBytes("BFsUGaDF")))
                {
                    using (var ms = new System.IO.MemoryStream())
                    {
                        using (var cs = new System.Security.Cryptography.CryptoStream(
                            ms, decryptor, System.Security.Cryptography.CryptoStreamMode.Write))
                        {
                            cs.Write(inBuffer, 0, inBuffer.Length);
                            // FlushFinalBlock processes the last block and strips the padding. A
                            // wrong key or corrupted data usually surfaces here as a
                            // CryptographicException.
                            cs.FlushFinalBlock();
                            var outBuffer = new byte[ms.Length];
                            // The write left the memory stream positioned at its end, so it is
                            // rewound before copying the plaintext out. Without this, Read would
                            // return no bytes.
                            ms.Position = 0;
                            ms.Read(outBuffer, 0, outBuffer.Length);
                            return outBuffer;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Derives an 8-character DES key from the serial and decrypts the assembly image with it
        /// before loading it from memory. The serial must have at least 19 characters, and
        /// characters 15..18 must be hexadecimal digits.
        /// </summary>
        public static System.Reflection.Assembly LoadSnEncryptedAssembly(byte[] assemblyBytes, string serial)
        {
            var pwd = string.Empty;
            for (var i = 0; i < 4; i++)
            {
                // MaxIOPortsCount (16) is used here as the radix, so this parses one hex digit
                // into 0..15.
                byte p = Convert.ToByte(serial[15 + i].ToString(), MaxIOPortsCount);
                var r = (byte)((serial[i] ^ serial[5 + i] ^ serial[10 + i]) % MaxIOPortsCount);
                // The byte cast wraps negative differences before the modulo, so n is always 0..9.
                // For example, p = 3 and r = 7 gives (byte)(-4) = 252, and 252 % 10 = 2.
                var n = (byte)((byte)(p - r) % 10);
                // The first pass adds one character and each later pass adds two, giving 1 + 2 + 2
                // + 2 = 7 characters. The line after the loop adds the eighth, matching the 8-byte
                // DES key length.
                if (pwd != string.Empty)
                {
                    pwd += ((char)(55 + n)).ToString();
                }
                pwd += ((char)(n + 66)).ToString();
            }
            pwd += ((char)(pwd[0] - 72 + '0')).ToString();
            assemblyBytes = DecryptBytes(assemblyBytes, pwd);
            return System.Reflection.Assembly.Load(assemblyBytes);
        }

        /// <summary>
        /// MD5 over the UTF-16 little-endian bytes of the password, rendered as 32 lowercase hex
        /// digits. Hashes therefore match only other hashes built from the same encoding.
        /// </summary>
        public static string HashPassword(string password)
        {
            var passwordBytes = System.Text.Encoding.Unicode.GetBytes(password);
            using (var md5 = new System.Security.Cryptography.MD5CryptoServiceProvider())
            {
                var result = md5.ComputeHash(passwordBytes);
                var hash = string.Empty;
                foreach (var b in result)
                {
                    hash += b.ToString("x2");
                }
                return hash;
            }
        }

        /// <summary>
        /// The serializer is created from the runtime type, so o must not be null (o.GetType()
        /// would throw). The output is indented XML whose declaration reports UTF-16 because it is
        /// written into a StringBuilder.
        /// </summary>
        public static string ObjectToXml(object o)
        {
            var serializer = new System.Xml.Serialization.XmlSerializer(o.GetType());
            var output = new System.Text.StringBuilder();
            using (var writer = System.Xml.XmlWriter.Create(output, new System.Xml.XmlWriterSettings { Indent = true }))
            {
                serializer.Serialize(writer, o);
                // Flush pushes buffered output into the StringBuilder before it is read. Without
                // it the returned XML could be cut short.
                writer.Flush();
                return output.ToString();
            }
        }

        /// <summary>
        /// type must match the root element that ObjectToXml wrote. The caller casts the returned
        /// object.
        /// </summary>
        public static object XmlToObject(string xml, Type type)
        {
            var serializer = new System.Xml.Serialization.XmlSerializer(type);
            using (var stringReader = new System.IO.StringReader(xml))
            {
                return serializer.Deserialize(stringReader);
            }
        }

        /// <summary>
        /// Comparison delegate for sorting: null sorts before any item, two nulls are equal, and
        /// otherwise names are compared with string.CompareTo, which is culture-sensitive.
        /// </summary>
        public static int CompareObjectsByName(INamed x, INamed y)
        {
            if (x == null)
            {
                return y == null ? 0 : -1;
            }
            return y == null ? 1 : x.Name.CompareTo(y.Name);
        }

        public static string CutString(string value, int maxLength)
        {
            if (value == null)
            {
                throw new ArgumentNullException();
            }
            if (maxLength < 1)
            {
                // Rejects a zero or negative maximum before truncating.
                throw new ArgumentOutOfRangeException(Resources.Kernel_ValueMustBeGreaterThanX);
            }
            return value.Length <= maxLength ? value : value.Substring(0, maxLength);
        }

        /// <summary>
        /// Joins the messages along the inner-exception chain, one per line, and can append stack
        /// traces. The text is passed through Brand.PrepareErrorText before being returned.
        /// </summary>
        public static string GetFullExceptionText(Exception exception, bool autoAppendStackTrace = false)
        {
            if (exception == null)
            {
                return string.Empty;
            }
            var ex = exception;

            var fullExceptionText = ex.Message;
            var innerException = ex.InnerException;
            var lastMessage = ex.Message;

            for (; innerException != null; innerException = innerException.InnerException)
            {
                // Only a message equal to the one right before it is skipped. For outer "A", inner
                // "A", innermost "B" the result is "A" + newline + "B", while the chain "A", "B",
                // "A" keeps all three.
                if (lastMessage != innerException.Message)
                {
                    fullExceptionText += Environment.NewLine + innerException.Message;
                }
                lastMessage = innerException.Message;
            }

            // Stack traces are added only when the caller asks and the global logging flag is on,
            // and then only for the outer exception and its first inner exception.
            if (autoAppendStackTrace && GlobalAppFlags.EnableServerStackTraceLogging)
            {
                if (ex.StackTrace != null)
                {
                    fullExceptionText += Environment.NewLine + Environment.NewLine + ex.StackTrace;
                }
                if (ex.InnerException != null && ex.InnerException.StackTrace != null)
                {
                    fullExceptionText += Environment.NewLine + Environment.NewLine + ex.InnerException.StackTrace;
                }
            }

            return Brand.PrepareErrorText(fullExceptionText);
        }

        /// <summary>
        /// Returns the length of a common substring, found by shrinking the shorter string. At each
        /// step it tries the whole string, then the string minus its last character, then minus its
        /// first, and then trims one character from both ends. For example, "abcdef" vs "xbcdy":
        /// "xbcdy", "xbcd" and "bcdy" miss, the string becomes "bcd", it is found, and the result
        /// is 3. Both arguments must be non-null.
        /// </summary>
        public static int CompareStrings(string str1, string str2)
        {
            var longer = str1.Length > str2.Length ? str1 : str2;
            // When lengths are equal, str2 is treated as the longer string and str1 as the one
            // being shrunk.
            var subStr = str1.Length > str2.Length ? str2 : str1;

            // The loop needs at least two characters, so a one-character shorter string always
            // gives 0 even if that character occurs in the longer one.
            while (subStr.Length > 1)
            {
                var subLength = subStr.Length;
                foreach (var variant in new[] { subStr, subStr.Substring(0, subLength - 1), subStr.Substring(1, subLength - 1) })
                {
                    if (longer.IndexOf(variant) != -1)
                    {
                        return variant.Length;
                    }
                }
                subStr = subStr.Substring(1, subLength - 2);
            }
            return 0;
        }

        /// <summary>
        /// Sums file lengths recursively. Cancellation is checked once on entry to each directory,
        /// so after a cancel the remaining subdirectories add 0 and a partial total is returned.
        /// Access errors from GetFiles or GetDirectories propagate to the caller.
        /// </summary>
        public static double GetDirectorySize(System.IO.DirectoryInfo directoryInfo, SimpleCancelToken cancelToken = null)
        {
            if (directoryInfo == null)
            {
                throw new ArgumentNullException();
            }
            var isCanceled = cancelToken != null && cancelToken.IsCanceled;
            double sizeInBytes = 0;
            if (!isCanceled)
            {
                foreach (var fileInfo in directoryInfo.GetFiles())
                {
                    sizeInBytes += fileInfo.Length;
                }
                foreach (var directory in directoryInfo.GetDirectories())
                {
                    sizeInBytes += GetDirectorySize(directory, cancelToken);
                }
            }
            return sizeInBytes;
        }

        public static double GetFileOrDirectorySize(System.IO.FileInfo fileInfo, SimpleCancelToken cancelToken = null)
        {
            if (fileInfo == null)
            {
                throw new ArgumentNullException();
            }
            // A FileInfo can point at a directory, so the attribute decides between a recursive
            // directory sum and the plain file length.
            return ((fileInfo.Attributes).HasFlag(System.IO.FileAttributes.Directory)) ?
                GetDirectorySize(new System.IO.DirectoryInfo(fileInfo.FullName), cancelToken) : fileInfo.Length;
        }

        /// <summary>
        /// Treats each step in DiskSizeUnit's numeric value as a factor of 1024. For example, 3
        /// from a unit with value 2 to one with value 1 gives 3 * 1024 = 3072. Only one of the two
        /// loops runs, depending on the direction.
        /// </summary>
        public static double ConvertSize(double size, DiskSizeUnit unitFrom, DiskSizeUnit unitTo)
        {
            var from = (int)unitFrom;
            var to = (int)unitTo;
            for (var i = to; i < from; i++)
            {
                size *= 1024; //1 unit to smaller unit.
            }
            for (var i = from; i < to; i++)
            {
                size /= 1024; //1 unit to larger unit.
            }
            return size;
        }

        /// <summary>
        /// Rounds value to a multiple of step by comparing the remainder with step / 2 (integer
        /// division). For example, step 10 gives 13 -&gt; 10 and 15 -&gt; 20, because a remainder
        /// equal to half the step rounds up. A step of zero throws before the modulo can divide by
        /// zero.
        /// </summary>
        public static int NormalizeValue(int value, int step)
        {
            if (step == 0)
            {
                throw new ArgumentOutOfRangeException("step");
            }
            var remainder = value % step;
            if (remainder == 0)
            {
                return value;
            }
            var newValue = value / step;
            return remainder < step / 2 ? newValue * step : (newValue + 1) * step;
        }

        /// <summary>
        /// Counts both subdirectories and files. A missing directory makes the Directory calls
        /// throw instead of returning true.
        /// </summary>
        public static bool IsDirectoryEmpty(string directoryPath)
        {
            if (directoryPath == null)
            {
                throw new ArgumentNullException();
            }
            var directories = System.IO.Directory.GetDirectories(directoryPath);
            var files = System.IO.Directory.GetFiles(directoryPath);
            return directories.Length == 0 && files.Length == 0;
        }

        /// <summary>
        /// Appends a timestamped line to the crash file in the assembly directory and then logs
        /// through DebugLog. A non-Exception payload is wrapped in an ApplicationException for the
        /// logger. Both steps share one try, so a failed file write also skips the log call, and
        /// nothing ever escapes this handler.
        /// </summary>
        public static void WriteCrashSafe(UnhandledExceptionEventArgs e)
        {
            try
            {
                System.IO.File.AppendAllText(System.IO.Path.Combine(Directory, "Mivolor.crash"),
                    $"{DateTime.Now}: {e.ExceptionObject}{Environment.NewLine}");
                var ex = e.ExceptionObject as Exception ?? new ApplicationException(e.ExceptionObject.ToString());
                DebugLog.Errors.WriteError("Application crash.", ex);
            }
            catch
            {
                //just ignore.
            }
        }

        /// <summary>
        /// Writes only to the crash file, not to DebugLog. Stack traces are included only when the
        /// global logging flag allows them.
        /// </summary>
        public static void WriteCrashSafe(Exception ex)
        {
            try
            {
                System.IO.File.AppendAllText(System.IO.Path.Combine(Directory, "Mivolor.crash"),
                    $"{DateTime.Now}: {GetFullExceptionText(ex, true)}{Environment.NewLine}");
            }
            catch
            {
                //just ignore.
            }
        }

        /// <summary>
        /// Searches the whole array. A null array gives -1 before array.Length would be read.
        /// </summary>
        public static int SearchPattern(byte[] array, byte[] pattern, int startIndex = 0)
        {
            return array == null ? -1 : SearchPattern(array, pattern, startIndex, array.Length);
        }

        /// <summary>
        /// Returns the index of the first occurrence of pattern at or after startIndex, or -1. For
        /// example, {1,2,3,1,2,4} with {1,2,4}: the candidate at 0 fails at 3, the search resumes
        /// at 1, the next candidate is at 3, and it matches, giving 3. A startIndex past the array
        /// end makes Array.IndexOf throw.
        /// </summary>
        public static int SearchPattern(byte[] array, byte[] pattern, int startIndex, int arrayLength)
        {
            if (array == null || pattern == null || array.Length == 0 || pattern.Length == 0)
            {
                return -1;
            }
            if (arrayLength > array.Length)
            {
                arrayLength = array.Length; //use safe length.
            }
            while (true)
            {
                var position = Array.IndexOf(array, pattern[0], startIndex);
                if (position == -1)
                {
                    break;
                }
                var success = true;
                for (var i = 1; i < pattern.Length; i++)
                {
                    var checkPosition = position + i;
                    // Once a candidate's tail would pass arrayLength, every later candidate would
                    // too, so the search ends here instead of continuing.
                    if (checkPosition >= arrayLength)
                    {
                        return -1;
                    }
                    if (array[checkPosition] != pattern[i])
                    {
                        success = false;
                        break;
                    }
                }
                if (success)
                {
                    return position;
                }
                // Restarts just after the failed candidate so overlapping matches are still found.
                startIndex = position + 1; //skip current position.
            }
            return -1;
        }

        /// <summary>
        /// Two zero times mean a whole-day range and give the localized text. Otherwise the range
        /// is shown as "HH:mm - HH:mm", for example 8:05 to 17:30 gives "08:05 - 17:30". Hours
        /// drops whole days, so 1.00:00 prints as "00:00".
        /// </summary>
        public static string GetTimePeriodString(TimeSpan startTime, TimeSpan endTime)
        {
            if (startTime == TimeSpan.Zero && endTime == TimeSpan.Zero)
            {
                return Resources.Kernel_EntireDay;
            }
            return $"{startTime.Hours:D2}:{startTime.Minutes:D2} - {endTime.Hours:D2}:{endTime.Minutes:D2}";
        }

        /// <summary>
        /// The abbreviation getters return localized unit labels from Resources, so they follow the
        /// current UI culture.
        /// </summary>
        public static string GetDayAbbreviation()
        {
            return Resources.Abberviation_Day;
        }

        public static string GetHourAbbreviation()
        {
            return Resources.Abberviation_Hour;
        }

        public static string GetMinuteAbbreviation()
        {
            return Resources.Abberviation_Minute;
        }

        public static string GetSecondAbbreviation()
        {
            return Resources.Abberviation_Second;
        }

        public static string GetMillisecondAbbreviation()
        {
            return Resources.Abberviation_Millisecond;
        }

        /// <summary>
        /// Returns null for a null value, and also logs and returns null if serialization fails, so
        /// callers must treat null as "not serialized".
        /// </summary>
        public static byte[] SerializeObjectSafe(object value)
        {
            if (value != null)
            {
                try
                {
                    return SerializeObject(value);
                }
                catch (Exception ex)
                {
                    DebugLog.Errors.WriteError("Cannot serialize object.", ex);
                }
            }
            return null;
        }

        /// <summary>
        /// BinaryFormatter needs the object graph to be marked serializable, otherwise it throws
        /// SerializationException. ToArray copies only the bytes actually written, not the stream's
        /// spare capacity.
        /// </summary>
        public static byte[] SerializeObject(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException();
            }
            using (var serializationStream = new System.IO.MemoryStream())
            {
                var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                formatter.Serialize(serializationStream, value);
                return serializationStream.ToArray();
            }
        }

        /// <summary>
        /// A successful deserialization of a different type also gives null through the "as" cast,
        /// without logging.
        /// </summary>
        public static T DeserializeObjectSafe<T>(byte[] valueBytes)
            where T : class 
        {
            try
            {
                if (valueBytes != null)
                {
                    return DeserializeObject(valueBytes) as T;
                }
            }
            catch (Exception ex)
            {
                DebugLog.Errors.WriteErrorFormated(ex, "Cannot deserialize object: '{0}'.", typeof(T).Name);
            }
            return null;
        }

        public static object DeserializeObject(byte[] valueBytes)
        {
            if (valueBytes == null)
            {
                return null;
            }
            using (var serializationStream = new System.IO.MemoryStream())
            {
                serializationStream.Write(valueBytes, 0, valueBytes.Length);
                // The stream is positioned at its end after the write. Rewinding it lets the
                // formatter read from the first byte.
                serializationStream.Seek(0, System.IO.SeekOrigin.Begin);
                var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                return formatter.Deserialize(serializationStream);
            }
        }

        /// <summary>
        /// new Bitmap(bitmap) creates an independent copy that the caller owns and must dispose.
        /// Any failure gives null.
        /// </summary>
        public static System.Drawing.Bitmap GetBitmapCopySafe(System.Drawing.Bitmap bitmap)
        {
            if (bitmap != null)
            {
                try
                {
                    return new System.Drawing.Bitmap(bitmap);
                }
                catch
                {
                    //just ignore.
                }
            }
            return null;
        }

        /// <summary>
        /// DateTime.MinValue means the event never happened and counts as elapsed. The comparison
        /// is inclusive: event 10:00:00, now 10:00:05 and 5000 ms gives true. An event time later
        /// than now gives a negative span and false.
        /// </summary>
        public static bool ElapcedOrNotSetMs(this DateTime eventTime, int milliseconds)
        {
            return eventTime == DateTime.MinValue || (DateTime.Now - eventTime).TotalMilliseconds >= milliseconds;
        }

        /// <summary>
        /// Taking currentTime lets a caller evaluate several checks against one consistent "now"
        /// instead of reading the clock each time.
        /// </summary>
        public static bool ElapcedOrNotSetMs(DateTime currentTime, DateTime eventTime, int milliseconds)
        {
            return eventTime == DateTime.MinValue || (currentTime - eventTime).TotalMilliseconds >= milliseconds;
        }

        public static bool ElapcedOrNotSetSeconds(DateTime eventTime, int seconds)
        {
            return eventTime == DateTime.MinValue || (DateTime.Now - eventTime).TotalSeconds >= seconds;
        }

        public static bool ElapcedOrNotSetSeconds(DateTime currentTime, DateTime eventTime, int seconds)
        {
            return eventTime == DateTime.MinValue || (currentTime - eventTime).TotalSeconds >= seconds;
        }

        public static bool ElapcedOrNotSetMinutes(DateTime eventTime, int minutes)
        {
            return eventTime == DateTime.MinValue || (DateTime.Now - eventTime).TotalMinutes >= minutes;
        }

        public static bool ElapcedOrNotSetHours(DateTime eventTime, int hours)
        {
            return eventTime == DateTime.MinValue || (DateTime.Now - eventTime).TotalHours >= hours;
        }

        public static bool ElapcedOrNotSetDays(DateTime eventTime, int days)
        {
            return eventTime == DateTime.MinValue || (DateTime.Now - eventTime).TotalDays >= days;
        }

        public static bool IsNet45OrNewer()
        {
            // throwOnError is false, so an unresolvable type name returns null and the check
            // reports false instead of throwing. ReflectionContext first appears in .NET Framework
            // 4.5.
            return Type.GetType("System.Reflection.ReflectionContext", false) != null;
        }

        /// <summary>
        /// Disposes, logs any exception from Dispose, and sets the caller's variable to null even
        /// after a failure, so a repeated call does nothing.
        /// </summary>
        public static void DisposeObjectSafe<T>(ref T disposable)
            where T : class, IDisposable
        {
            if (disposable != null)
            {
                try
                {
                    disposable.Dispose();
                }
                catch (Exception ex)
                {
                    DebugLog.Errors.WriteError("Object dispose error", ex);
                }
                disposable = null;
            }
        }

        /// <summary>
        /// Does nothing for objects that are not IDisposable. Unlike DisposeObjectSafe, it cannot
        /// clear the caller's reference.
        /// </summary>
        public static void TryDisposeObjectSafe(object someObject)
        {
            var disposable = someObject as IDisposable;
            if (disposable != null)
            {
                try
                {
                    disposable.Dispose();
                }
                catch (Exception ex)
                {
                    DebugLog.Errors.WriteError("Object dispose error", ex);
                }
            }
        }

        /// <summary>
        /// Disposes each non-null item and continues past failures. The list itself is not cleared,
        /// so it still holds the disposed items.
        /// </summary>
        public static void DisposeCollectionSafe<T>(System.Collections.Generic.IList<T> collection)
            where T : class, IDisposable
        {
            if (collection != null)
            {
                foreach (var disposable in collection)
                {
                    if (disposable != null)
                    {
                        try
                        {
                            disposable.Dispose();
                        }
                        catch (Exception ex)
                        {
                            DebugLog.Errors.WriteError("Collection dispose error", ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls Close once and logs instead of throwing. Null is ignored.
        /// </summary>
        public static void CloseObjectSafe<T>(T closeable)
            where T : class, ICloseable
        {
            if (closeable != null)
            {
                try
                {
                    closeable.Close();
                }
                catch (Exception ex)
                {
                    DebugLog.Errors.WriteError("Object close error", ex);
                }
            }
        }

        /// <summary>
        /// Untyped counterpart of CloseObjectSafe for objects that may not implement ICloseable.
        /// </summary>
        public static void TryCloseObjectSafe(object someObject)
        {
            var closeable = someObject as ICloseable;
            if (closeable != null)
            {
                try
                {
                    closeable.Close();
                }
                catch (Exception ex)
                {
                    DebugLog.Errors.WriteError("Object close error", ex);
                }
            }
        }

        /// <summary>
        /// A single non-array argument is wrapped into a one-element array, so ThrowIfNull(x)
        /// checks x. A literal null or an object[] passed directly is taken as the array itself.
        /// The exception carries no parameter name.
        /// </summary>
        public static void ThrowIfNull(params object[] values)
        {
            if (values == null)
            {
                throw new ArgumentNullException();
            }
            foreach (var t in values)
            {
                if (t == null)
                {
                    throw new ArgumentNullException();
                }
            }
        }

        public static void ThrowIfNullOrContainsNull<T>(System.Collections.Generic.IList<T> values)
            where T : class 
        {
            if (values == null)
            {
                throw new ArgumentNullException();
            }
            // A null list and a list with a null element throw different exception types, so
            // callers can tell the two cases apart.
            if (values.Contains(null))
            {
                throw new ArgumentOutOfRangeException();
            }
        }

        public static void ThrowIfDisposed(IIsDisposed obj)
        {
            // The null check comes first so that reading IsDisposed cannot throw
            // NullReferenceException.
            ThrowIfNull(obj);
            if (obj.IsDisposed)
            {
                throw new ObjectDisposedException(obj?.GetType().FullName ?? string.Empty);
            }
        }

        /// <summary>
        /// obj is used only for the exception message. A null obj gives an empty object name.
        /// </summary>
        public static void ThrowIfDisposed(object obj, bool isDisposed)
        {
            if (isDisposed)
            {
                throw new ObjectDisposedException(obj?.GetType().FullName ?? string.Empty);
            }
        }

        /// <summary>
        /// Reads up to four leading bytes and matches them against byte-order marks. Marks are
        /// checked only when four bytes were read, so a shorter file always gets Encoding.Default.
        /// </summary>
        public static System.Text.Encoding DetectTextFileEncoding(string filePath)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException();
            }
            var buffer = new byte[4];
            int readCount;
            using (var fileStream = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                readCount = fileStream.Read(buffer, 0, 4);
            }
            if (readCount == 4)
            {
                if (buffer[0] == 0x2b && buffer[1] == 0x2f && buffer[2] == 0x76)
                {
                    return System.Text.Encoding.UTF7;
                }
                if (buffer[0] == 0xef && buffer[1] == 0xbb && buffer[2] == 0xbf)
                {
                    return System.Text.Encoding.UTF8;
                }
                // The four-byte UTF-32 little-endian mark starts with the same two bytes as the
                // UTF-16 little-endian one, so it must be tested before the next check or it would
                // be reported as Unicode.
                if (buffer[0] == 0xff && buffer[1] == 0xfe && buffer[2] == 0 && buffer[3] == 0)
                {
                    return System.Text.Encoding.UTF32;
                }
                if (buffer[0] == 0xff && buffer[1] == 0xfe)
                {
                    return System.Text.Encoding.Unicode;
                }
                if (buffer[0] == 0xfe && buffer[1] == 0xff)
                {
                    return System.Text.Encoding.BigEndianUnicode;
                }
                if (buffer[0] == 0 && buffer[1] == 0 && buffer[2] == 0xfe && buffer[3] == 0xff)
                {
                    return new System.Text.UTF32Encoding(true, true);
                }
            }
            return System.Text.Encoding.Default;
        }

        /// <summary>
        /// C# masks an int shift count to its low five bits, so positions 32 and 0 act the same.
        /// For example, 5 (101b) with position 1 set gives 7, and 5 with position 0 cleared gives
        /// 4.
        /// </summary>
        public static void SetBit(ref int intValue, int bitPosition, bool bitValue)
        {
            if (bitValue)
            {
                intValue |= (1 << bitPosition); //set = 1.
            }
            else
            {
                intValue &= ~(1 << bitPosition); //set = 0.
            }
        }

        public static bool GetBit(int intValue, int position)
        {
            return (intValue & (1 << position)) != 0;
        }

        public static bool IsGenericVendorModelID(Guid modelId)
        {
            // The comparison against the listed IDs is done by the In extension.
            return modelId.In(MicrophoneModelID, ScreenCaptureModelID, UniversalModelID,
                OnvifModelID, PsiaModelID, DirectShowModelID, VideoFileModelID);
        }

        public static void PlayWavFile(string filePath)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException();
            }
            // Play starts playback without waiting for it to end. The player is created per call
            // and disposed when the method returns.
            using (var soundPlayer = new System.Media.SoundPlayer(filePath))
            {
                soundPlayer.Play();
            }
        }

        public static string GetShortGuid(Guid id)
        {
            // Hashes the GUID's default hyphenated text into a 32-bit value printed as 8 hex
            // digits. A negative hash is written as two's complement, so -1 gives "ffffffff".
            // Because it is only 32 bits, different GUIDs can give the same value.
            return id.ToString().GetHashCode().ToString("x8");
        }

        public static string GetCommonDataFolderSafe()
        {
            try
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            }
            catch
            {
                // If the special-folder lookup throws, a fixed Windows default path is returned
                // instead.
                return @"C:\ProgramData";
            }
        }

        /// <summary>
        /// Gives the world SID full control on the path, inheritable by subfolders and files.
        /// NoPropagateInherit limits that inheritance to the immediate children. A null path throws
        /// before the try, and every later error is only logged.
        /// </summary>
        public static void SetFileOrDirectoryRightsSafe(string path)
        {
            ThrowIfNull(path);
            try
            {
                var directoryInfo = new System.IO.DirectoryInfo(path);
                var directorySecurity = directoryInfo.GetAccessControl(System.Security.AccessControl.AccessControlSections.Access);
                var account = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null);

                var expectedRule = new System.Security.AccessControl.FileSystemAccessRule(
                    account,
                    System.Security.AccessControl.FileSystemRights.FullControl,
                    System.Security.AccessControl.InheritanceFlags.ContainerInherit |
                    System.Security.AccessControl.InheritanceFlags.ObjectInherit,
                    System.Security.AccessControl.PropagationFlags.NoPropagateInherit,
                    System.Security.AccessControl.AccessControlType.Allow);

                // Both explicit and inherited rules are checked, and all five properties must
                // match. Only an exact equivalent skips the write, so repeated calls leave an
                // already-granted ACL untouched.
                var hasExpectedRule = directorySecurity
                    .GetAccessRules(true, true, typeof(System.Security.Principal.SecurityIdentifier))
                    .OfType<System.Security.AccessControl.FileSystemAccessRule>()
                    .Any(rule =>
                        rule.IdentityReference == expectedRule.IdentityReference &&
                        rule.FileSystemRights == expectedRule.FileSystemRights &&
                        rule.AccessControlType == expectedRule.AccessControlType &&
                        rule.InheritanceFlags == expectedRule.InheritanceFlags &&
                        rule.PropagationFlags == expectedRule.PropagationFlags);

                if (!hasExpectedRule)
                {
                    // If the rule is missing, that's the only time we write to the drive.
                    // We must add the new rule to the existing permissions.
                    directorySecurity.AddAccessRule(expectedRule);
                    directoryInfo.SetAccessControl(directorySecurity);
                }
            }
            catch (Exception ex)
            {
                DebugLog.Errors.WriteErrorFormated(ex, "Error setting permissions for '{0}'.", path);
            }
        }

        public static void RebootComputer()
        {
            // On Linux the plain reboot command is started. On Windows, cmd runs shutdown with
            // restart, forced application close and a 7-second delay. Either way the process only
            // launches the command and does not wait for it.
            if (PlatformHelper.IsRunningOnLinux)
            {
                System.Diagnostics.Process.Start(@"reboot");
            }
            else //Windows.
            {
                System.Diagnostics.Process.Start(
                    System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "cmd.exe") ,
                    @"/c shutdown /r /f /t 7");
            }
        }

        #endregion
    }
}
