using System;
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbCodigos_Postais_Dal
    {
        private readonly string con;

        public tbCodigos_Postais_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// inCodigo 0 and an empty description filter nothing; the description matches whole, as the
        /// callers look a postal code up by its designation before creating it.
        /// </summary>
        public List<tbCodigos_Postais_Model> DevolveRegistos(int inCodigo, string teDescricao, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbCodigos_Postais_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("teDescricao", teDescricao ?? "")).Paginacao(pagina, numeroRegistos));
        }

        /// <summary>
        /// The new postal code's code, or 0 with the error in saiMensagem.
        /// </summary>
        public int NovoCodigo_Postal(tbCodigos_Postais_Model modelo, out string saiMensagem)
        {
            try
            {
                var inCodigo = BaseDados.Insere(con, "INSERT INTO tbCodigos_Postais (teDescricao) VALUES (@teDescricao)", BaseDados.Parametros(modelo));
                saiMensagem = "";
                return inCodigo;
            }
            catch (Exception e)
            {
                saiMensagem = e.Message;
                return 0;
            }
        }
    }
}
