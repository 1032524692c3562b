/*
 * Text note (MessageBookMark) stored for one IdUsuario on one Provider_ID, with audit fields.
 */
using Logic.Models;

namespace Logic.Models.Util
{
    public class UTIL_BookMark : BaseModel
    {
        public int BookMark_Id { get; set; }
        public int IdUsuario { get; set; }
        public string? MessageBookMark { get; set; }
        public int Provider_ID { get; set; }
    }
}
