/*
 * Reads, adds and removes rappel exceptions, each linking inRapel to inArtigo in tbRapel_Excecao.
 * Unlike the other deletes, ApagaRegisto calls BaseDados.Executa and builds its own result from
 * the count it returns.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbRapel_Excecao_Dal
    {
        private readonly string con;

        public tbRapel_Excecao_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0 and rappel 0 filter nothing.
        /// </summary>
        public List<tbRapel_Excecao_Model> DevolveRegisto(int inCodigo, int inRapel, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbRapel_Excecao_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("inRapel", inRapel)));
        }

        public bool AdicionaRegisto(tbRapel_Excecao_Model modelo, out string saiMensagem, out int saiId)
        {
            return BaseDados.EscreveNovo(con, "INSERT INTO tbRapel_Excecao (inRapel, inArtigo) VALUES (@inRapel, @inArtigo)", BaseDados.Parametros(modelo),
                out saiId, out saiMensagem);
        }

        public bool ApagaRegisto(tbRapel_Excecao_Model modelo, out string saiMensagem)
        {
            // A count of 0 means no row had that code, which gives false with the not-found text.
            // Any other count gives true with an empty message.
            if (BaseDados.Executa(con, "DELETE FROM tbRapel_Excecao WHERE inCodigo = @inCodigo", BaseDados.Parametros(modelo)) == 0)
            {
                saiMensagem = "Exceção de rapel inexistente: " + modelo.inCodigo;
                return false;
            }
            saiMensagem = "";
            return true;
        }
    }
}
