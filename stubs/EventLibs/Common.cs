// Stands in for DLib.Common of the DLib library: ByteConverter (field values to text) and Config
// (the library's settings that the host sets).
using System;
using System.Globalization;
using System.Text;

namespace DLib.Common
{
    public static class ByteConverter
    {
        /// <summary>Bytes are read as UTF-8; null stays null.</summary>
        public static string ToString(object value)
        {
            if (value == null)
                return null;
            if (value is byte[] bytes)
                return Encoding.UTF8.GetString(bytes);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }

    public static class Config
    {
        /// <summary>Whether stored rows carry an "internal hash".</summary>
        public static bool UseInternalHash { get; set; }
    }
}
