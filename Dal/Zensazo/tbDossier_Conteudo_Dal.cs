/*
 * Reads, adds and deletes dossier content rows in tbDossier_Conteudo. Each call goes through
 * BaseDados with the connection string kept from construction.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbDossier_Conteudo_Dal
    {
        private readonly string con;

        public tbDossier_Conteudo_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0, dossier 0, part 0 and an empty origin filter nothing.
        /// </summary>
        public List<tbDossier_Conteudo_Model> DevolveRegistos(int inCodigo, int inDossier, int inParte, string teOrigem, string ficheiroSql)
        {
            // A null origin becomes the empty string, which is the no-filter value the SQL file
            // receives.
            return BaseDados.DevolveLista<tbDossier_Conteudo_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("inDossier", inDossier), ("inParte", inParte), ("teOrigem", teOrigem ?? "")));
        }

        /// <summary>
        /// The new content's code, or 0 with the database's message.
        /// </summary>
        public int NovoDossier_Conteudo(tbDossier_Conteudo_Model modelo, out string saiMensagem)
        {
            // inCodigo is not in the column list, so the database assigns the code that
            // EscreveNovo returns in saiId. The boolean result is not read; the caller tells the
            // outcome from the code alone.
            BaseDados.EscreveNovo(con, "INSERT INTO tbDossier_Conteudo (inDossier, inParte, teChave, teDesignacao, teTipo, teGrupo, teOrigem, inProgenitor) " +
                "VALUES (@inDossier, @inParte, @teChave, @teDesignacao, @teTipo, @teGrupo, @teOrigem, @inProgenitor)", BaseDados.Parametros(modelo), out int saiId, out saiMensagem);
            return saiId;
        }

        public bool Apaga_Dossier_Conteudo(int inCodigo, ref string saiMensagem)
        {
            // Deletes by code, and the text passed is the message for a code that matches no row.
            // saiMensagem is ref but is passed as an out argument, so its incoming value is always
            // overwritten.
            return BaseDados.Escreve(con, "DELETE FROM tbDossier_Conteudo WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", inCodigo)), out saiMensagem,
                "Não existem registos com este código.");
        }
    }
}
