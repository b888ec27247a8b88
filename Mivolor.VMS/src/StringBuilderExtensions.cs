using System.Linq;
using System.Text;

namespace Mivolor.VMS
{
    /// <summary>
    /// Appends CRLF line ends whatever the platform. A null builder is ignored.
    /// </summary>
    public static class StringBuilderExtensions
    {
        public static void AppendLineRN(this StringBuilder builder)
        {
            if (builder != null)
                builder.Append("\r\n");
        }

        public static void AppendLineRN(this StringBuilder builder, string value)
        {
            if (builder != null)
            {
                builder.Append(value);
                builder.Append("\r\n");
            }
        }

        public static void AppendIfTrue(this StringBuilder builder, string value, bool flag)
        {
            if (builder != null && flag)
            {
                builder.Append(value);
            }
        }
    }
}
