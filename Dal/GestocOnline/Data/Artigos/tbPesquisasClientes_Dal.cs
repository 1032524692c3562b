using System;
using System.Collections.Generic;
using Dal.GestocOnline.Model.Artigos;

namespace Dal.GestocOnline.Data.Artigos.Classes
{
    /// <summary>
    /// The article searches made for clients in the portal: who searched, for whom, what, and whether it was found or bought.
    /// </summary>
    public class tbPesquisasClientes_Dal
    {
        private readonly string con;

        public tbPesquisasClientes_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Empty texts and DateTime.MinValue leave their filter open; the names and the term match in part.
        /// </summary>
        public List<tbPesquisasClientes_Model> DevolveRegistos(int pagina, int numeroRegistos, string utilizador, string nomeCliente, string termoPesquisa,
            DateTime dataInicio, DateTime dataFim, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbPesquisasClientes_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(
                ("utilizador", utilizador ?? ""), ("nomeCliente", nomeCliente ?? ""), ("termoPesquisa", termoPesquisa ?? ""),
                ("dataInicio", dataInicio == DateTime.MinValue ? null : (object)dataInicio.Date),
                ("dataFim", dataFim == DateTime.MinValue ? null : (object)dataFim.Date)).Paginacao(pagina, numeroRegistos));
        }

        public bool AdicionaRegisto(tbPesquisasClientes_Model modelo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "INSERT INTO tbPesquisasClientes (IdCliente, UtilizadorPesquisa, NomeCliente, TermoPesquisa, Data, Comprado, Existe, NumeroRegistos) " +
                "VALUES (@IdCliente, @UtilizadorPesquisa, @NomeCliente, @TermoPesquisa, IF(@Data < '1900-01-01', NOW(), @Data), @Comprado, @Existe, @NumeroRegistos)",
                BaseDados.Parametros(modelo), out saiMensagem);
        }
    }
}
