/*
 * One discount with a description, attached to a scheduled payment by ScheduledPayment_ID and able
 * to be disabled.
 */
namespace Logic.Models
{
    public class DiscountCharges_Payment : BaseModel
    {
        public int DiscountCharges_Payment_ID { get; set; }
        public double Discount { get; set; }
        public string? Description { get; set; }
        public bool IsDisabled { get; set; }        
        public int ScheduledPayment_ID { get; set; }
    }
}
