/*
 * Reads tbConRubricas rows from a caller-supplied SQL file and inserts new ones.
 */
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbConRubricas_Dal
    {
        private readonly string con;

        public tbConRubricas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0 filters nothing.
        /// </summary>
        public List<tbConRubricas_Model> DevolveRegistos(int inCodigo, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbConRubricas_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("inCodigo", inCodigo)));
        }

        public bool AdicionaRegisto(tbConRubricas_Model model, out string saiMensagem)
        {
            // The caller supplies inCodigo, which the insert does not generate. A code already in
            // use makes the write fail, with the reason in saiMensagem.
            return BaseDados.Escreve(con, "INSERT INTO tbConRubricas (inCodigo, teDescricao, byGrupo, teGruDescricao) VALUES (@inCodigo, @teDescricao, @byGrupo, @teGruDescricao)",
                BaseDados.Parametros(model), out saiMensagem);
        }
    }
}
