/*
 * Line row of auto-properties with no logic, and the widest member list of the three compras line
 * models. Besides its own teDocumento_Tipo and inDocumento_Numero, it carries guia and encomenda
 * references by tipo, numero and codigo, plus entrada and saida flags for all three. From
 * byOperador through dhData_Hora it matches tbCompras_Guias_Linhas_Model and
 * tbCompras_Encomendas_Linhas_Model member for member.
 */
using System;

namespace Model.Zensazo
{
    public class tbCompras_Linhas_Model
    {
        public int inCodigo { get; set; }
        public string teDocumento_Tipo { get; set; }
        public int inDocumento_Numero { get; set; }
        public int byOperador { get; set; }
        public int byFilial { get; set; }
        public int byArmazem { get; set; }
        public int inArtigo { get; set; }
        public string teArtigo_Codigo { get; set; }
        public string teReferencia { get; set; }
        public string teDescricao { get; set; }
        public string teUnidade { get; set; }
        /// <summary>
        /// The quantity is a float beside decimal amounts, so conversions between them must be
        /// explicit and the float side rounds most decimal fractions.
        /// </summary>
        public float nuQuantidade { get; set; }
        public decimal nuDesconto_Linha_Percentagem { get; set; }
        public decimal nuDesconto_Percentagem { get; set; }
        public decimal nuDesconto_Linha_Primeiro_Percentagem { get; set; }
        public decimal nuIva_Taxa { get; set; }
        public decimal moPreco_Unitario_Bruto { get; set; }
        public decimal moPreco_Unitario_Descontado { get; set; }
        public decimal moPreco_Unitario_Liquido { get; set; }
        /// <summary>
        /// Totals are stored, not derived. For a line with nuQuantidade 4 and
        /// moPreco_Unitario_Bruto 2.5, moPreco_Total_Bruto stays 0 until a caller stores 10.
        /// </summary>
        public decimal moPreco_Total_Bruto { get; set; }
        public decimal moPreco_Total_Descontado { get; set; }
        public decimal moPreco_Total_Liquido { get; set; }
        public decimal moDesconto_Linha_Unitario_Valor { get; set; }
        public decimal moDesconto_Linha_Total_Valor { get; set; }
        public decimal moDesconto_Total_Valor { get; set; }
        public decimal moIva_Unitario_Valor { get; set; }
        public decimal moIva_Total_Valor { get; set; }
        public decimal moPreco_Medio { get; set; }
        public DateTime dhData { get; set; }
        public DateTime dhData_Execucao { get; set; }
        public DateTime dhData_Hora { get; set; }
        public string teComplementar_Referencia { get; set; }
        public string tePosicao { get; set; }
        public int inEntidade { get; set; }
        public string teVenda_Tipo { get; set; }
        public int inVenda_Numero { get; set; }
        public int byVenda_Tipo { get; set; }
        public string teGuia_Tipo { get; set; }
        public int inGuia_Numero { get; set; }
        public int inGuia_Codigo { get; set; }
        public string teEncomenda_Tipo { get; set; }
        public int inEncomenda_Numero { get; set; }
        public int inEncomenda_Codigo { get; set; }
        /// <summary>
        /// Six independent flags form three entrada and saida pairs, and nothing stops both members
        /// of a pair from being true.
        /// </summary>
        public bool loDocumento_Entrada { get; set; }
        public bool loDocumento_Saida { get; set; }
        public bool loGuia_Entrada { get; set; }
        public bool loGuia_Saida { get; set; }
        public bool loEncomenda_Entrada { get; set; }
        public bool loEncomenda_Saida { get; set; }
    }
}
