/*
 * Holds one order line, built empty, from a vehicle health check line, or from a generic line
 * passed to Copia. The health check constructor copies the identity and price inputs, then derives
 * the unit price with VAT and three totals from them, and stamps all three dates from one read of
 * the clock. The generic constructor lets Copia fill the object first and then overwrites the
 * order type and number and clears the document number. Properties a constructor does not assign
 * keep their defaults: zero, false or null.
 */
using System;

namespace Model.Zensazo
{
    public class tbVendas_Encomendas_Linhas_Model
    {
        /// <summary>
        /// Leaves every property at its default; callers set what they need.
        /// </summary>
        public tbVendas_Encomendas_Linhas_Model()
        {
        }

        /// <summary>
        /// A line sent by the vehicle health check.
        /// </summary>
        public tbVendas_Encomendas_Linhas_Model(Vhc.Linhas_Model linha)
        {
            // The health check's document type and number go into the order fields, so the generic
            // document type and number stay at their defaults on this path.
            teEncomenda_Tipo = linha.TipoDocumento;
            inEncomenda_Numero = linha.NumeroDocumento;
            inArtigo = linha.IdGestoc;
            teReferencia = linha.PecaReferencia;
            teDescricao = linha.Descricao;
            // Quantity is a double here while prices are decimal, so it needs a cast; the totals
            // below multiply by the source quantity, not by this converted copy.
            nuQuantidade = (double)linha.Quantidade;
            moPreco_Unitario_Bruto = linha.PrecoOriginal;
            nuDesconto_Linha_Percentagem = linha.TaxaDesconto;
            moPreco_Unitario_Descontado = linha.PrecoUnitarioDescontado;
            nuIva_Taxa = linha.TaxaIva;
            // Treats the rate as a percentage added on top of the discounted price: a discounted
            // unit price of 10 at rate 23 gives 10 × 1.23 = 12.30.
            moPreco_Unitario_Liquido = linha.PrecoUnitarioDescontado * (1 + linha.TaxaIva / 100);
            // The gross total uses the undiscounted price: price 12 with quantity 2 gives 24. The
            // discounted total on the next line uses the discounted price instead.
            moPreco_Total_Bruto = linha.PrecoOriginal * linha.Quantidade;
            moPreco_Total_Descontado = linha.PrecoUnitarioDescontado * linha.Quantidade;
            // This must come after moPreco_Unitario_Liquido is set, because it reads that
            // property: 12.30 × 2 gives 24.60.
            moPreco_Total_Liquido = moPreco_Unitario_Liquido * linha.Quantidade;
            // The discounted total with VAT is copied from the liquid total, so on this path the
            // two are always equal.
            moPreco_Total_Descontado_Com_Iva = moPreco_Total_Liquido;
            // The chained assignment reads DateTime.Now once, so all three dates hold the same
            // instant.
            dhData = dhData_Hora = dhData_Execucao = System.DateTime.Now;
        }

        /// <summary>
        /// The line that Tempos_Logic builds, for this table.
        /// </summary>
        public tbVendas_Encomendas_Linhas_Model(Tempos.LinhaGenerica_Model linha)
        {
            // Copia runs first, so each assignment after it overrides whatever Copia wrote into
            // this object.
            Tempos.LinhaGenerica_Model.Copia(linha, this);
            // The generic line's document type and number become this line's order type and
            // number.
            teEncomenda_Tipo = linha.teDocumento_tipo;
            inEncomenda_Numero = linha.inDocumento_Numero;
            // The document number is forced to zero after Copia, so on this path the number lives
            // only in inEncomenda_Numero.
            inDocumento_Numero = 0;
        }

        public int inArtigo { get; set; }

        public int byArmazem { get; set; }

        public int inCodigo { get; set; }

        public int inNumero_Linha { get; set; }

        public bool loEncomenda_Entrada { get; set; }

        public bool loEncomenda_Saida { get; set; }

        /// <summary>
        /// A double, unlike the decimal money fields, so any arithmetic that mixes it with prices
        /// needs a conversion.
        /// </summary>
        public double nuQuantidade { get; set; }

        /// <summary>
        /// Both non-empty constructors set this together with inEncomenda_Numero.
        /// </summary>
        public string teEncomenda_Tipo { get; set; }

        public int byCompras_Tipo { get; set; }

        public int byFilial { get; set; }

        public int byIntegracao_Tipo { get; set; }

        public int byOperador { get; set; }

        public int byPosto_Integrador { get; set; }

        public int byVendedor { get; set; }

        public DateTime dhData { get; set; }

        public DateTime dhData_Execucao { get; set; }

        public DateTime dhData_Hora { get; set; }

        public int inCentro { get; set; }

        public int inCompra_Fornecedor { get; set; }

        public int inCompra_Numero { get; set; }

        public int inCompras_Codigo { get; set; }

        public int inDocumento_Codigo { get; set; }

        /// <summary>
        /// Zero after either non-empty constructor: the health check path never assigns it, and the
        /// generic path clears it.
        /// </summary>
        public int inDocumento_Numero { get; set; }

        public int inEncomenda_Codigo { get; set; }

        public int inEncomenda_Numero { get; set; }

        public int inEntidade { get; set; }

        public int inEquivalencia_Externa { get; set; }

        public int inEstado { get; set; }

        public int inFuncionario { get; set; }

        public int inGuia_Codigo { get; set; }

        public int inGuia_Numero { get; set; }

        public int inMotivo_Isencao { get; set; }

        public int inProduzido { get; set; }

        public int inViatura { get; set; }

        public bool loAcumulacao { get; set; }

        public bool loComprado { get; set; }

        public bool loDocumento_Entrada { get; set; }

        public bool loDocumento_Saida { get; set; }

        public bool loEnviado { get; set; }

        public bool loGenerico { get; set; }

        public bool loGuia_Entrada { get; set; }

        public bool loGuia_Saida { get; set; }

        public bool loIntegrado { get; set; }

        public bool loMovimentou_Stock { get; set; }

        public bool loNumero_Serie { get; set; }

        public bool loProducao { get; set; }

        public bool loRequisitar { get; set; }

        public bool loSeparados { get; set; }

        public bool loServico_Externo { get; set; }

        public bool loServico_Interno { get; set; }

        public bool loStock { get; set; }

        public decimal moCompra_Preco { get; set; }

        public decimal moDesconto_Comercial_Total_Valor { get; set; }

        public decimal moDesconto_Comercial_Unitario_Valor { get; set; }

        public decimal moDesconto_Linha_Total_Valor { get; set; }

        public decimal moDesconto_Linha_Unitario_Valor { get; set; }

        public decimal moDesconto_Total_Valor { get; set; }

        public decimal moDesconto_Unitario_Valor { get; set; }

        public decimal moIva_Total_Valor { get; set; }

        public decimal moIva_Unitario_Valor { get; set; }

        public decimal moPreco_Medio { get; set; }

        /// <summary>
        /// Derived on the health check path as the original unit price times the quantity.
        /// </summary>
        public decimal moPreco_Total_Bruto { get; set; }

        public decimal moPreco_Total_Descontado { get; set; }

        public decimal moPreco_Total_Descontado_Com_Iva { get; set; }

        /// <summary>
        /// Derived on the health check path as the unit price with VAT times the quantity;
        /// moPreco_Total_Descontado_Com_Iva gets the same value.
        /// </summary>
        public decimal moPreco_Total_Liquido { get; set; }

        /// <summary>
        /// The undiscounted unit price before VAT, taken from the health check's original price.
        /// </summary>
        public decimal moPreco_Unitario_Bruto { get; set; }

        public decimal moPreco_Unitario_Bruto_Com_Iva { get; set; }

        public decimal moPreco_Unitario_Bruto_Real { get; set; }

        public decimal moPreco_Unitario_Bruto_Unico { get; set; }

        public decimal moPreco_Unitario_Descontado { get; set; }

        /// <summary>
        /// Derived rather than copied on the health check path: the discounted unit price
        /// multiplied by one plus the rate over 100.
        /// </summary>
        public decimal moPreco_Unitario_Liquido { get; set; }

        public decimal moRetencao { get; set; }

        public double nuAltura { get; set; }

        public double nuCompra_Desconto { get; set; }

        public double nuDesconto_Comercial_Percentagem { get; set; }

        /// <summary>
        /// A decimal, while most of the other discount percentages in this class are double.
        /// </summary>
        public decimal nuDesconto_Linha_Percentagem { get; set; }

        public decimal nuDesconto_Linha_Primeiro_Percentagem { get; set; }

        public double nuDesconto_Linha_Proposta_Percentagem { get; set; }

        public double nuDesconto_Linha_Quarto_Percentagem { get; set; }

        public double nuDesconto_Linha_Quinto_Percentagem { get; set; }

        public double nuDesconto_Linha_Segundo_Percentagem { get; set; }

        public double nuDesconto_Linha_Terceiro_Percentagem { get; set; }

        public decimal nuDesconto_Percentagem { get; set; }

        /// <summary>
        /// The VAT rate in percent, for example 23; it is divided by 100 when the unit price with
        /// VAT is derived.
        /// </summary>
        public decimal nuIva_Taxa { get; set; }

        public double nuLargura { get; set; }

        public double nuRetencao_Taxa { get; set; }

        public double nuSeparados_Quantidade { get; set; }

        public double nuTempo { get; set; }

        public string teArtigo_Codigo { get; set; }

        public string teComplementar_Marca { get; set; }

        public string teComplementar_Referencia { get; set; }

        public string teComplementar_Serie { get; set; }

        public string teCompra_Tipo { get; set; }

        public string teDescricao { get; set; }

        public string teDocumento_Tipo { get; set; }

        public string teGuia_Tipo { get; set; }

        public string tePosicao { get; set; }

        public string teProcesso { get; set; }

        public string teReferencia { get; set; }

        public string teReferencia_Fornecedor { get; set; }

        public string teRequisicao { get; set; }

        public string teTempos { get; set; }

        public string teUnidade { get; set; }


        /// <summary>
        /// Neither constructor assigns this; the health check totals go to moPreco_Total_Liquido
        /// instead.
        /// </summary>
        public decimal moTotal_Liquido { get; set; }

        public string nmDescricaoMarca { get; set; }

        public string nmLocalizacaoArtigo { get; set; }

        public string nmReferenciaSegunda { get; set; }
    }
}
