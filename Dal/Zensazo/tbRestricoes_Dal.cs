/*
 * Reads, adds and updates entity restrictions in tbRestricoes, with one Colunas string feeding
 * both the insert and the update. AtualizaRestricoes writes a list of restrictions one UPDATE at a
 * time. It reports each outcome in two lists that line up with the input.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbRestricoes_Dal
    {
        private readonly string con;

        public tbRestricoes_Dal(string con)
        {
            this.con = con;
        }

        private const string Colunas = "byTipo, teEntidade_Tipo, inEntidade, loSuspenso, loCredito, byCondicao_Pagamento, moLimite_Dinheiro, inLimite_Dias";

        /// <summary>
        /// Code 0, entity 0, type 0 and an empty entity type filter nothing.
        /// </summary>
        public List<tbRestricoes_Model> DevolveRegistos(int inCodigo, int inEntidade, int byTipo, string teEntidade_Tipo, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbRestricoes_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("inEntidade", inEntidade), ("byTipo", byTipo), ("teEntidade_Tipo", teEntidade_Tipo ?? "")));
        }

        /// <summary>
        /// The new restriction's code, or 0 with the reason in saiMensagem.
        /// </summary>
        public int NovaRestricao(tbRestricoes_Model modelo, out string saiMensagem)
        {
            BaseDados.EscreveNovo(con, "INSERT INTO tbRestricoes (" + Colunas + ") VALUES (@" + Colunas.Replace(", ", ", @") + ")", BaseDados.Parametros(modelo),
                out int id, out saiMensagem);
            return id;
        }

        /// <summary>
        /// Per restriction, its code when written or 0, and the message (empty when written).
        /// </summary>
        public List<int> AtualizaRestricoes(List<tbRestricoes_Model> modelo, out List<string> saiMensagem)
        {
            // Splitting on the comma leaves a leading space, which Trim removes, giving byTipo =
            // @byTipo, teEntidade_Tipo = @teEntidade_Tipo and so on.
            var atribuicoes = string.Join(", ", Colunas.Split(',').Select(c => c.Trim() + " = @" + c.Trim()));
            var codigos = new List<int>();
            saiMensagem = new List<string>();
            foreach (var restricao in modelo)
            {
                bool ok = BaseDados.Escreve(con, "UPDATE tbRestricoes SET " + atribuicoes + " WHERE inCodigo = @inCodigo", BaseDados.Parametros(restricao),
                    out string mensagem, "Restrição inexistente: " + restricao.inCodigo);
                // A failed update keeps its place in the lists with a 0 and its message, and the
                // loop goes on to the next restriction. An empty input gives two empty lists.
                codigos.Add(ok ? restricao.inCodigo : 0);
                saiMensagem.Add(mensagem);
            }
            return codigos;
        }
    }
}
