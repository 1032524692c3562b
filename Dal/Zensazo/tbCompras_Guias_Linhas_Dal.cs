using System;
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbCompras_Guias_Linhas_Dal
    {
        private readonly string con;

        private static readonly string[] Colunas = typeof(tbCompras_Guias_Linhas_Model).GetProperties().Select(p => p.Name).Where(n => n != "inCodigo").ToArray();

        private static readonly string ColunasZensazo = "teArtigo_Codigo, teReferencia, teDescricao, teUnidade, nuQuantidade, nuDesconto_Linha_Percentagem, nuIva_Taxa, " +
            "moPreco_Unitario_Bruto, moPreco_Unitario_Descontado, moPreco_Unitario_Liquido, moPreco_Total_Bruto, moPreco_Total_Descontado, moPreco_Total_Liquido";

        public tbCompras_Guias_Linhas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Older numbering: each line's code is the highest one plus one. The codes in line order, or an empty list
        /// with the reason in saiMensagem (the lines written before the failure stay). executaProcedure (the host
        /// database's NULL-filling procedure) has nothing to run here: the columns carry their defaults.
        /// </summary>
        public List<int> AdicionaLinha(List<tbCompras_Guias_Linhas_Model> modelo, bool executaProcedure, ref string saiMensagem)
        {
            var codigos = new List<int>();
            foreach (var linha in modelo)
            {
                int codigo = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COALESCE(MAX(inCodigo), 0) + 1 FROM tbCompras_Guias_Linhas"));
                if (!BaseDados.Escreve(con, "INSERT INTO tbCompras_Guias_Linhas (inCodigo, " + string.Join(", ", Colunas) + ") VALUES (@inCodigoNovo, @" + string.Join(", @", Colunas) + ")",
                    BaseDados.Parametros(linha, ("inCodigoNovo", codigo)), out string mensagem))
                {
                    saiMensagem = mensagem;
                    return new List<int>();
                }
                codigos.Add(codigo);
            }
            return codigos;
        }

        /// <summary>
        /// Updated numbering: the database gives each line's code.
        /// </summary>
        public List<int> AdicionaLinhaNumeradoresAtualizados(List<tbCompras_Guias_Linhas_Model> modelo, bool executaProcedure, ref string saiMensagem)
        {
            var codigos = new List<int>();
            foreach (var linha in modelo)
            {
                if (!BaseDados.EscreveNovo(con, "INSERT INTO tbCompras_Guias_Linhas (" + string.Join(", ", Colunas) + ") VALUES (@" + string.Join(", @", Colunas) + ")",
                    BaseDados.Parametros(linha), out int codigo, out string mensagem))
                {
                    saiMensagem = mensagem;
                    return new List<int>();
                }
                codigos.Add(codigo);
            }
            return codigos;
        }

        /// <summary>
        /// Runs tbCompras_Guias_Linhas.sql: the lines of one delivery note (number and type), one line by code, by
        /// reference or description (contained) or by supplier; 0 and '' filter nothing.
        /// </summary>
        public List<tbCompras_Guias_Linhas_Model> DevolveRegistos(int inCodigo, int inGuia_Numero, string teGuia_Tipo, string teReferencia, string teDescricao, int inEntidade, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbCompras_Guias_Linhas_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("inGuia_Numero", inGuia_Numero), ("teGuia_Tipo", teGuia_Tipo ?? ""),
                    ("teReferencia", teReferencia ?? ""), ("teDescricao", teDescricao ?? ""), ("inEntidade", inEntidade)));
        }

        /// <summary>
        /// Writes every column of the line; with apagaSeQuantidadeZero a line left with no quantity is deleted instead.
        /// </summary>
        public bool AlteraLinha(tbCompras_Guias_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            return Altera(modelo, Colunas, apagaSeQuantidadeZero, out saiMensagem);
        }

        /// <summary>
        /// Writes only the article, quantity and price columns, as the Zensazo screens edit them.
        /// </summary>
        public bool AlteraLinhaZensazo(tbCompras_Guias_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            return Altera(modelo, ColunasZensazo.Split(',').Select(c => c.Trim()), apagaSeQuantidadeZero, out saiMensagem);
        }

        private bool Altera(tbCompras_Guias_Linhas_Model modelo, IEnumerable<string> colunas, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            if (apagaSeQuantidadeZero && modelo.nuQuantidade == 0)
                return BaseDados.Escreve(con, "DELETE FROM tbCompras_Guias_Linhas WHERE inCodigo = @inCodigo", BaseDados.Parametros(modelo), out saiMensagem, Inexistente(modelo.inCodigo));
            return BaseDados.Escreve(con, "UPDATE tbCompras_Guias_Linhas SET " + string.Join(", ", colunas.Select(c => c + " = @" + c)) + " WHERE inCodigo = @inCodigo",
                BaseDados.Parametros(modelo), out saiMensagem, Inexistente(modelo.inCodigo));
        }

        /// <summary>
        /// The stock flags of the line (whether it already moved stock in or out).
        /// </summary>
        public bool AlteraCamposStock(tbCompras_Guias_Linhas_Model modelo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "UPDATE tbCompras_Guias_Linhas SET loGuia_Entrada = @loGuia_Entrada, loGuia_Saida = @loGuia_Saida WHERE inCodigo = @inCodigo",
                BaseDados.Parametros(modelo), out saiMensagem, Inexistente(modelo.inCodigo));
        }

        public List<tbCompras_Guias_Simplificado_Model> DevolveRegistos_Simplificado(int inGuiaNumero, string teGuiaTipo)
        {
            return BaseDados.DevolveLista<tbCompras_Guias_Simplificado_Model>(con,
                "SELECT inGuia_Numero, teGuia_Tipo, loGuia_Entrada, loGuia_Saida FROM tbCompras_Guias_Linhas " +
                "WHERE inGuia_Numero = @numero AND teGuia_Tipo = @tipo ORDER BY inCodigo",
                BaseDados.Parametros(("numero", inGuiaNumero), ("tipo", teGuiaTipo ?? "")));
        }

        public bool AlteraCamposLinha(int inDocumento_Numero, string teDocumento_Tipo, int inDocumento_Codigo, int inCodigo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "UPDATE tbCompras_Guias_Linhas SET inDocumento_Numero = @numero, teDocumento_Tipo = @tipo, inDocumento_Codigo = @codigo WHERE inCodigo = @inCodigo",
                BaseDados.Parametros(("numero", inDocumento_Numero), ("tipo", teDocumento_Tipo), ("codigo", inDocumento_Codigo), ("inCodigo", inCodigo)), out saiMensagem, Inexistente(inCodigo));
        }

        /// <summary>
        /// Every line of the delivery note takes the sales document.
        /// </summary>
        public bool AlteraCamposVenda(string teGuia_Tipo, int inGuia_Numero, string teVenda_Tipo, int inVenda_Numero, int byVenda_Tipo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "UPDATE tbCompras_Guias_Linhas SET teVenda_Tipo = @vendaTipo, inVenda_Numero = @vendaNumero, byVenda_Tipo = @byVenda_Tipo " +
                "WHERE teGuia_Tipo = @tipo AND inGuia_Numero = @numero",
                BaseDados.Parametros(("vendaTipo", teVenda_Tipo), ("vendaNumero", inVenda_Numero), ("byVenda_Tipo", byVenda_Tipo), ("tipo", teGuia_Tipo), ("numero", inGuia_Numero)),
                out saiMensagem, "A guia " + teGuia_Tipo + " " + inGuia_Numero + " não tem linhas.");
        }

        private static string Inexistente(int inCodigo)
        {
            return "A linha " + inCodigo + " não existe.";
        }
    }
}
