/*
 * Holds a full article row: identifiers, classification ids, price tiers, stock, many flags,
 * alternate and catalogue references, location, and nm price and stock values, all as plain
 * settable properties. tbArtigosSimplificado_Model repeats its first twenty-one properties, and
 * tbArtigoStock_Model repeats four of them, with matching names and types.
 */
using System.Collections.Generic;

namespace Model.Zensazo
{
    public class tbArtigos_Model
    {
        public int inNumero { get; set; }

        public string teReferencia { get; set; }

        public string teDesignacao { get; set; }

        public string teCodigo { get; set; }

        public int inFamilia { get; set; }

        public int inSubFamilia { get; set; }

        public int inMarca { get; set; }

        public int inArtigo_Grupo { get; set; }

        public string teMarca_Descricao { get; set; }

        public decimal moPreco_Custo { get; set; }

        public decimal moPreco_Venda { get; set; }

        public decimal moPreco_Revenda { get; set; }

        public decimal moPreco_Primeiro { get; set; }

        public decimal moPreco_Segundo { get; set; }

        public decimal moPreco_Terceiro { get; set; }

        /// <summary>
        /// A double while every price here is decimal, so any arithmetic that mixes them needs an
        /// explicit cast.
        /// </summary>
        public double nuStock_Real { get; set; }

        public decimal nmPreco { get; set; }

        public decimal nmPrecoDescontado { get; set; }

        public decimal nmDesconto { get; set; }

        public int nmNumeroArmazens { get; set; }

        /// <summary>
        /// Null until set, because there is no initialiser.
        /// </summary>
        public List<tbStocks_Model> nmListaStocks { get; set; }

        public decimal nmPrecoIliquido { get; set; }

        public double nuRequisicoes { get; set; }

        /// <summary>
        /// Each lo flag is an independent bool; nothing here keeps loInactivo, loSuspenso or the
        /// others consistent with one another.
        /// </summary>
        public bool loStock { get; set; }

        public bool loInactivo { get; set; }

        public bool loServico_Interno { get; set; }

        public bool loServico_Externo { get; set; }

        public bool loGenerico { get; set; }

        public bool loSuspenso { get; set; }

        public bool loDestaque { get; set; }

        public bool loCozinha { get; set; }

        public bool loAlterado { get; set; }

        public int byArtigo_Stock_Tipo { get; set; }

        public int byIva { get; set; }

        public string teUnidade { get; set; }

        public string teReferencia_Primeira { get; set; }

        public string teReferencia_Segunda { get; set; }

        public string teReferencia_Quarta { get; set; }

        public string teCatalogo_Referencia1 { get; set; }

        public string teCatalogo_Referencia2 { get; set; }

        public string teCatalogo_Referencia3 { get; set; }

        public string teCatalogo_Referencia4 { get; set; }

        public string teCatalogo_Referencia5 { get; set; }

        public string teCodigo_Barras { get; set; }

        public string teMarca_Auto { get; set; }

        public string teModelo_Auto { get; set; }

        public string teVidro_Tipo { get; set; }

        public string teReferencia_Tecdoc { get; set; }

        public int inLocalizacao { get; set; }

        public string teLocalizacao { get; set; }

        public string teAlteracao_Dados { get; set; }

        public bool loEcoValor { get; set; }

        public bool loNumero_Serie { get; set; }

        public decimal moPreco_Custo_Medio { get; set; }

        /// <summary>
        /// A float, so it keeps only about seven significant digits.
        /// </summary>
        public float nuPeso { get; set; }

        public string meObservacoes { get; set; }

        public decimal nmTaxaIva { get; set; }
    }
}
