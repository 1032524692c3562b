/*
 * Error log entry: id, LogDate, message text and the user id it is recorded for.
 */
using System;

namespace Logic.Models.Util
{
    public class UTIL_ErrorLog
    {
        public int Log_ID { get; set; }
        public DateTime LogDate { get; set; }
        public String? ErrorMessage { get; set; }
        public int IdUser { get; set; }
    }
}
