using System;
using System.Globalization;

namespace BusLayer
{
    internal static class SqlValue
    {
        /// <summary>
        /// Escapes a value that is written between single quotes in a query
        /// </summary>
        public static string Text(string value)
        {
            if (value == null)
                return null;
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the value as a number for a query, or NULL if it is not a number
        /// </summary>
        public static string Number(string value)
        {
            long number;
            if (long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                return number.ToString(CultureInfo.InvariantCulture);
            return "NULL";
        }

        /// <summary>
        /// Returns the date as text for a query, written the same in every culture
        /// </summary>
        public static string Date(DateTime value)
        {
            return value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
