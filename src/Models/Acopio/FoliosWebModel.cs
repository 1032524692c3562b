namespace Logic.Models.Acopio
{
    /// <summary>
    /// Pairs a procedure folio id with its folio number.
    /// </summary>
    public class FoliosWebModel
    {
        public int Id_FolioTramite { get; set; }
        public int Folio { get; set; }
    }
}
