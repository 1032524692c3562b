using System;
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbLocalidades_Dal
    {
        private readonly string con;

        public tbLocalidades_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// inCodigo 0 and an empty description filter nothing; the description matches whole, as the
        /// callers look a locality up by its name before creating it.
        /// </summary>
        public List<tbLocalidades_Model> DevolveRegistos(int inCodigo, string teDescricao, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbLocalidades_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("teDescricao", teDescricao ?? "")).Paginacao(pagina, numeroRegistos));
        }

        /// <summary>
        /// The new locality's code, or 0 with the error in saiMensagem.
        /// </summary>
        public int NovaLocalidade(tbLocalidades_Model modelo, out string saiMensagem)
        {
            try
            {
                var inCodigo = BaseDados.Insere(con, "INSERT INTO tbLocalidades (teDescricao) VALUES (@teDescricao)", BaseDados.Parametros(modelo));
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
