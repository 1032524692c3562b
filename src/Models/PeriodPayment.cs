using System;

namespace Logic.Models
{
    /// <summary>
    /// Payment period of a wallet for one week, with DateInit and DateEnd, a description and the
    /// IsActual and IsDisabled flags.
    /// </summary>
    public class PeriodPayment : BaseModel
    {
        public int PeriodPayment_ID { get; set; }
        public bool IsDisabled { get; set; }        
        public int Wallet_ID { get; set; }
        public int Week_Id { get; set; }
        public int WeekNumber { get; set; }
        public DateTime DateInit { get; set; }
        public DateTime DateEnd { get; set; }
        public bool IsActual { get; set; }
        public string? PeriodDescription { get; set; }
    }
}
