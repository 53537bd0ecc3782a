using System;

namespace DalbeRa
{
    public class UnixDateTime
    {
        /// <summary>
        /// Kind is Utc, so FromUnixTime always returns UTC values.
        /// </summary>
        private static DateTime DATE_UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Converts a unix timestamp to a DateTime representation
        /// </summary>
        /// <param name="unixTime">timestamp in milliseconds (10 for seconds digits).</param>
        /// <returns>C/Sharps&#174; DateTime representation of the timestamp</returns>
        static public DateTime FromUnixTime(long unixTime)
        {
            
            // The input counts milliseconds, so a value in seconds must be multiplied by 1000
            // first.
            return DATE_UNIX_EPOCH.AddMilliseconds(unixTime);
        }

        /// <summary>
        /// Converts a DateTime to a unix timestamp 
        /// </summary>
        /// <param name="dateTime">DateTime to be converted</param>
        /// <returns>Timestamp in milliseconds (add one 0 for seconds)</returns>
        static public long ToUnixTime(DateTime dateTime)
        {
            // The subtraction ignores Kind, so a local DateTime is measured as if it were UTC.
            // Convert it with ToUniversalTime first. Fractional milliseconds are rounded.
            return Convert.ToInt64((dateTime - DATE_UNIX_EPOCH).TotalMilliseconds);
        }
    }
}
