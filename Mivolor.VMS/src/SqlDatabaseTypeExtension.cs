/*
 * Converts SQL database types to and from display text, which is just the enum member name.
 */
using System;

namespace Mivolor.VMS
{
    public static class SqlDatabaseTypeExtension
    {
        public static String ToUserString(this SqlDatabaseType type)
        {
            return type.ToString();
        }


        public static SqlDatabaseType FromUserString(String userString)
        {
            foreach (SqlDatabaseType db in Enum.GetValues(typeof(SqlDatabaseType)))
            {
                // Matching ignores case under the current culture, so "firebird" finds Firebird.
                if (String.Compare(db.ToUserString(), userString, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return (db);
            }
            // Text that matches no member, null included, falls back to Firebird.
            return (SqlDatabaseType.Firebird);
        }
    }

}
