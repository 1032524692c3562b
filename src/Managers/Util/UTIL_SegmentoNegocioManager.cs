/*
 * Declares an empty manager class with no members or behavior.
 */
using Logic.Helpers;
using Logic.Models.Util;
using System.Data.SqlClient;
using System.Text.Json;

namespace Logic.Managers.Util
{
    public class UTIL_SegmentoNegocioManager
    {
    }
}
