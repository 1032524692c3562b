using Model.Tempos;
using Model.Zensazo;

namespace Model.RececaoAtiva
{
    /// <summary>
    /// A line of the document; Nivel is the line table: 0 sales, 1 delivery note, 2 order lines.
    /// </summary>
    public class DocumentoLinha_Model : LinhaGenerica_Model
    {
        public int Nivel { get; set; }

        public DocumentoLinha_Model()
        {
        }

        public DocumentoLinha_Model(tbVendas_Linhas_Model linha) : base(linha)
        {
            Nivel = 0;
        }

        public DocumentoLinha_Model(tbVendas_Guias_Linhas_Model linha) : base(linha)
        {
            Nivel = 1;
        }

        public DocumentoLinha_Model(tbVendas_Encomendas_Linhas_Model linha) : base(linha)
        {
            Nivel = 2;
        }
    }
}
