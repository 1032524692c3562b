/*
 * Keeps the vehicle-part checklist of a document header: it lists parts through a .sql file, and
 * inserts, updates or deletes one part. A part row is identified by document type, document number
 * and part together, and the update and delete share that key.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbCabecalhos_checklist_Dal
    {
        private readonly string con;

        /// <summary>
        /// Shared WHERE for the update and the delete. The model must carry all three key values,
        /// and a write touches only the part that matches all of them.
        /// </summary>
        private const string Chave = " WHERE teDocumento_tipo = @teDocumento_tipo AND inDocumento_Numero = @inDocumento_Numero AND inParteViatura = @inParteViatura";

        public tbCabecalhos_checklist_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The parts of one document; part 0 filters nothing.
        /// </summary>
        public List<tbCabecalhos_checklist_Model> DevolveRegistos(string teDocumento_tipo, int inDocumento_Numero, int inParteViatura, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbCabecalhos_checklist_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("teDocumento_tipo", teDocumento_tipo ?? ""), ("inDocumento_Numero", inDocumento_Numero), ("inParteViatura", inParteViatura)));
        }

        public bool AdicionaRegisto(tbCabecalhos_checklist_Model modelo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "INSERT INTO tbCabecalhos_checklist (teDocumento_tipo, inDocumento_Numero, inParteViatura, teObservacoes) " +
                "VALUES (@teDocumento_tipo, @inDocumento_Numero, @inParteViatura, @teObservacoes)", BaseDados.Parametros(modelo), out saiMensagem);
        }

        public bool AtualizaParteViaturaInfo(tbCabecalhos_checklist_Model modelo, out string saiMensagem)
        {
            // Only the observations change. Moving a part to another document or number takes a
            // delete and a new insert.
            return BaseDados.Escreve(con, "UPDATE tbCabecalhos_checklist SET teObservacoes = @teObservacoes" + Chave, BaseDados.Parametros(modelo), out saiMensagem,
                "Parte inexistente: " + modelo.inParteViatura);
        }

        public bool ApagaParteViatura(tbCabecalhos_checklist_Model modelo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbCabecalhos_checklist" + Chave, BaseDados.Parametros(modelo), out saiMensagem,
                "Parte inexistente: " + modelo.inParteViatura);
        }
    }
}
