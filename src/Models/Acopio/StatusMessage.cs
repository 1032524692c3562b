namespace Logic.Models.Acopio
{
    /// <summary>
    /// Delivery state of a queued SMS notice (Notify_SmsPagoProductores.Status); new notices are
    /// written with 0, pending.
    /// </summary>
    public enum StatusMessage
    {
        Pending = 0
    }
}
