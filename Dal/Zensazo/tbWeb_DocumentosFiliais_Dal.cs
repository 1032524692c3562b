/*
 * Keeps which document types each branch and warehouse uses, in tbWeb_DocumentosFiliais. Rows have
 * no code of their own: branch, warehouse and document type together pick a row. So there is no
 * update, and a delete needs all three values.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbWeb_DocumentosFiliais_Dal
    {
        private readonly string con;

        public tbWeb_DocumentosFiliais_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Branch 0, warehouse 0 and an empty document type filter nothing.
        /// </summary>
        public List<tbWeb_DocumentosFiliais_Model> DevolveRegistos(int inFilial, int inArmazem, string teDocumento_Tipo, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbWeb_DocumentosFiliais_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inFilial", inFilial), ("inArmazem", inArmazem), ("teDocumento_Tipo", teDocumento_Tipo ?? "")));
        }

        public bool AdicionaRegisto(tbWeb_DocumentosFiliais_Model modelo, out string saiMensagem)
        {
            // Uses Escreve, not EscreveNovo, because the three values given already identify the
            // new row and no generated id is read back.
            return BaseDados.Escreve(con, "INSERT INTO tbWeb_DocumentosFiliais (inFilial, inArmazem, teDocumento_Tipo) VALUES (@inFilial, @inArmazem, @teDocumento_Tipo)",
                BaseDados.Parametros(modelo), out saiMensagem);
        }

        public bool ApagaRegisto(int inFilial, int inArmazem, string teDocumento_Tipo, out string saiMensagem)
        {
            // All three values must match for a row to be removed. The missing-row text joins them
            // as branch/warehouse/type.
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_DocumentosFiliais WHERE inFilial = @inFilial AND inArmazem = @inArmazem AND teDocumento_Tipo = @teDocumento_Tipo",
                BaseDados.Parametros(("inFilial", inFilial), ("inArmazem", inArmazem), ("teDocumento_Tipo", teDocumento_Tipo)), out saiMensagem,
                "Documento da filial inexistente: " + inFilial + "/" + inArmazem + "/" + teDocumento_Tipo);
        }
    }
}
