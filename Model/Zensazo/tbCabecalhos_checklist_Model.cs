namespace Model.Zensazo
{
    public class tbCabecalhos_checklist_Model
    {
        public string teDocumento_tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        public int inParteViatura { get; set; }

        public string teObservacoes { get; set; }
    }
}
