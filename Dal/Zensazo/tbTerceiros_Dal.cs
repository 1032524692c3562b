/*
 * Reads third parties by id, name and taxpayer number with paging, adds one, and updates one by
 * inCodigo. Null texts are bound as empty strings, and the writes take every column from the model
 * property of the same name.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbTerceiros_Dal
    {
        private readonly string con;

        public tbTerceiros_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// id 0 and empty texts filter nothing; the name matches in part, the taxpayer number whole.
        /// </summary>
        public List<tbTerceiros_Model> DevolveRegistos(int id, string teNome, string teContribuinte, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbTerceiros_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("id", id), ("teNome", teNome ?? ""), ("teContribuinte", teContribuinte ?? "")).Paginacao(pagina, numeroRegistos));
        }

        /// <summary>
        /// The new code, or 0 with the reason in saiMensagem.
        /// </summary>
        public int AdicionaRegisto(tbTerceiros_Model modelo, out string saiMensagem)
        {
            // inCodigo is not inserted; EscreveNovo fills codigo with the new key, and that is the
            // value returned.
            BaseDados.EscreveNovo(con, "INSERT INTO tbTerceiros (teNome, teContribuinte, teMorada, teTelefone) VALUES (@teNome, @teContribuinte, @teMorada, @teTelefone)",
                BaseDados.Parametros(modelo), out int codigo, out saiMensagem);
            return codigo;
        }

        public bool AtualizaRegisto(tbTerceiros_Model modelo, out string saiMensagem)
        {
            // Every text column is overwritten from the model, so fields left unset in it do not
            // keep their stored values.
            return BaseDados.Escreve(con, "UPDATE tbTerceiros SET teNome = @teNome, teContribuinte = @teContribuinte, teMorada = @teMorada, teTelefone = @teTelefone WHERE inCodigo = @inCodigo",
                BaseDados.Parametros(modelo), out saiMensagem, "O terceiro " + modelo.inCodigo + " não existe.");
        }
    }
}
