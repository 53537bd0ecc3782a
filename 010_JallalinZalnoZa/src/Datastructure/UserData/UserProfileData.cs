/*
 * Holds per-user profile state serialized with Json.NET: a notification timestamp written in a
 * fixed ISO format, ids of read documents, and a column overflow message flag that starts true.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Jallalin.ZalnoZa.Datastructure.UserData
{
    public class UserProfileData
    {
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ssZ")]
        public DateTime NotificationTimeStamp { get; set; }

        public IList<int> ReadDocumentIds { get; set; }

        public bool DisplayTableColumnOverflowMessage { get; set; } = true;

        public UserProfileData()
        {
            this.ReadDocumentIds = new List<int>();
        }

        /// <summary>
        /// False for a null list as well as an empty one, so callers need no separate null check.
        /// </summary>
        public bool HasReadDocumentIds()
        {
            return this.ReadDocumentIds != null && this.ReadDocumentIds.Count > 0;
        }

        /// <summary>
        /// Passes the format from the attribute above into IsoDateTimeConverter's DateTimeFormat.
        /// </summary>
        public class DateFormatConverter : IsoDateTimeConverter
        {
            public DateFormatConverter(string format)
            {
                this.DateTimeFormat = format;
            }
        }
    }
}
