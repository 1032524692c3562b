using System.Collections.Generic;
using Model.Viaturas;
using Model.Zensazo;

namespace Dal.Viaturas
{
    /// <summary>
    /// Vehicles for sale (tbViaturas rows with their stock article), the articles, taxes (ISV, IUC) and extras that go
    /// into a vehicle's proposal, the proposal's state and the order/delivery-note lines that the sale takes.
    /// </summary>
    public class Viaturas_Dal
    {
        private readonly string con;

        public Viaturas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Zeros, empty texts and null prices filter nothing; stock keeps the vehicles whose article has stock.
        /// </summary>
        public List<Viaturas_Model> DevolveRegistos(string matricula, int inEstado, bool stock, int inArtigo, int inMarca, int inModelo, string teChassi,
            string teCilindrada, string teTipo, string teCombustivel, decimal? moPrecoInicial, decimal? moPrecoFinal, int pagina, int registosPPagina,
            int byFilial, string ficheiroSql)
        {
            return BaseDados.DevolveLista<Viaturas_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("matricula", matricula ?? ""), ("inEstado", inEstado), ("stock", stock), ("inArtigo", inArtigo), ("inMarca", inMarca),
                    ("inModelo", inModelo), ("teChassi", teChassi ?? ""), ("teCilindrada", teCilindrada ?? ""), ("teTipo", teTipo ?? ""),
                    ("teCombustivel", teCombustivel ?? ""), ("moPrecoInicial", moPrecoInicial), ("moPrecoFinal", moPrecoFinal), ("byFilial", byFilial))
                    .Paginacao(pagina, registosPPagina));
        }

        /// <summary>
        /// The reference matches from its start; brand and model (null or 0 for any) are those of the article's vehicle;
        /// the miscellaneous article inArtigoDiversos is left out.
        /// </summary>
        public List<ViaturasArtigos_Model> DevolveRegistos_Artigos(string teReferencia, int inArtigo, bool stock, int inArtigoDiversos, int? pagina,
            int? numeroRegistos, int? inMarca, int? inModelo, string ficheiroSql)
        {
            return BaseDados.DevolveLista<ViaturasArtigos_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("teReferencia", teReferencia ?? ""), ("inArtigo", inArtigo), ("stock", stock), ("inArtigoDiversos", inArtigoDiversos),
                    ("inMarca", inMarca.GetValueOrDefault()), ("inModelo", inModelo.GetValueOrDefault())).Paginacao(pagina, numeroRegistos));
        }

        /// <summary>
        /// The ISV brackets of the article (0 for any) that hold the cylinder capacity (null for any).
        /// </summary>
        public List<ArtigosISV_Model> DevolveRegistos_Artigosisv(int inArtigoISV, int? cilindrada, string ficheiroSql)
        {
            return BaseDados.DevolveLista<ArtigosISV_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inArtigo", inArtigoISV), ("cilindrada", cilindrada)));
        }

        /// <summary>
        /// The IUC brackets of the article (0 for any) that hold the cylinder capacity (null for any).
        /// </summary>
        public List<ArtigosIUC_Model> DevolveRegistos_ArtigosIUC(int inArtigoIUC, int? cilindrada, string ficheiroSql)
        {
            return BaseDados.DevolveLista<ArtigosIUC_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inArtigo", inArtigoIUC), ("cilindrada", cilindrada)));
        }

        /// <summary>
        /// The extras' reference matches from its start, anywhere when referenciaContida.
        /// </summary>
        public List<ArtigosExtras_Model> DevolveRegistos_Extras(string referencia, bool? referenciaContida, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            return BaseDados.DevolveLista<ArtigosExtras_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("referencia", referencia ?? ""), ("referenciaContida", referenciaContida.GetValueOrDefault()))
                    .Paginacao(pagina, numeroRegistos));
        }

        public bool Proposta_AlteraEstado(tbViatura_Propostas_Model modelo, out string saiMensagem)
        {
            return BaseDados.Escreve(con,
                "UPDATE tbViatura_Propostas SET inEstado = @inEstado WHERE teDocumento_Tipo = @teDocumento_Tipo AND inDocumento_Numero = @inDocumento_Numero",
                BaseDados.Parametros(modelo), out saiMensagem, "Proposta inexistente: " + modelo.teDocumento_Tipo + " " + modelo.inDocumento_Numero);
        }

        /// <summary>
        /// The order line's delivery-note link and its integration, exit and stock flags.
        /// </summary>
        public bool Vendas_Encomendas_AlteraLinha(tbVendas_Encomendas_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            return LinhasDocumento.AlteraOuApaga(con, "tbVendas_Encomendas_Linhas",
                new[] { "inGuia_Numero", "inGuia_Codigo", "teGuia_Tipo", "loIntegrado", "loGuia_Saida", "loStock" }, modelo, apagaSeQuantidadeZero, out saiMensagem);
        }

        /// <summary>
        /// The delivery-note line's document link and its integration, exit and stock flags.
        /// </summary>
        public bool Vendas_Guias_AlteraLinha(tbVendas_Guias_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            return LinhasDocumento.AlteraOuApaga(con, "tbVendas_Guias_Linhas",
                new[] { "inDocumento_Codigo", "inDocumento_Numero", "teDocumento_Tipo", "loIntegrado", "loDocumento_Saida", "loStock" }, modelo, apagaSeQuantidadeZero, out saiMensagem);
        }
    }
}
