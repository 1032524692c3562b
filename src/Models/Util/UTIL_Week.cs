using Logic.Models;
using System;

namespace Logic.Models.Util
{
    /// <summary>
    /// Week record: WeekNumber within YearNumber, with DateInit and DateEnd, IsActual and
    /// IsDisabled flags and audit fields.
    /// </summary>
    public class UTIL_Week : BaseModel
    {
        public int Week_Id { get; set; }
        public DateTime DateInit { get; set; }
        public DateTime DateEnd { get; set; }
        public int WeekNumber { get; set; }
        public int YearNumber { get; set; }
        public bool IsActual { get; set; }
        public bool IsDisabled { get; set; }
    }
}
