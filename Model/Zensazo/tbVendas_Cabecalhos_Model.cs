/*
 * Holds one header row as mutable auto-properties, set by the caller or by one of three mapping
 * constructors. These copy fields from an AgendaDocumento_Model, from a
 * RececaoAtiva.Documento_Model, or from a Vhc.VendasCabecalhos_Model plus a level. Each
 * constructor writes only the members it maps, so every other member keeps its default: strings
 * null, numbers zero, bools false and dates DateTime.MinValue. The second and third constructors
 * replace an unset source date with DateTime.Now, while the first always stamps dhData_Emissao
 * with DateTime.Now. No member is validated or derived from another.
 */
using System;
using Model.Agenda;

namespace Model.Zensazo
{
    public class tbVendas_Cabecalhos_Model
    {
        /// <summary>
        /// Declaring the mapping constructors removes the implicit parameterless constructor. This
        /// empty one keeps new tbVendas_Cabecalhos_Model() and object-initializer syntax available,
        /// and it sets nothing.
        /// </summary>
        public tbVendas_Cabecalhos_Model()
        {
        }

        /// <summary>
        /// Copies fourteen values from documento as they are, so a null documento throws
        /// NullReferenceException. byTipo, byOperador, the name and the address fields are not set
        /// and keep their defaults.
        /// </summary>
        public tbVendas_Cabecalhos_Model(AgendaDocumento_Model documento)
        {
            teDocumento_Tipo = documento.DocTipo;
            inDocumento_Numero = documento.DocNum;
            // Filial is narrowed to short with an explicit cast, so its value must lie within the
            // short range.
            byFilial = (short)documento.Filial;
            // The emission date is always the moment of construction, and documento is not
            // consulted for it.
            dhData_Emissao = DateTime.Now;
            teMatricula = documento.Matricula;
            teResumo = documento.Resumo;
            meTrabalhos_Efectuar = documento.TrabalhosEfectuar;
            teQuilometros = documento.Quilometros;
            // Unlike in the other two constructors, these three dates get no DateTime.MinValue
            // replacement and arrive exactly as documento holds them.
            dhData_Inicio = documento.DataEntrada;
            dhData_Fim = documento.DataSaida;
            dhData_Prevista_Entrega = documento.DataPrevistaEntrega;
            inEstado = documento.Estado;
            // inEntidade and inCliente come from separate source members, IdEntidade and
            // IdCliente, so the two can differ.
            inEntidade = documento.IdEntidade;
            inCliente = documento.IdCliente;
        }

        /// <summary>
        /// The reception document (Documento_Logic.AdicionaDocumento); unset dates are today.
        /// </summary>
        public tbVendas_Cabecalhos_Model(RececaoAtiva.Documento_Model documento)
        {
            // documento and documento.Cliente must both be non-null, because Cliente is read with
            // plain member access below. Filial, CodigoPostal, Localidade, Viatura and
            // Funcionario, by contrast, tolerate null through ?.
            teDocumento_Tipo = documento.TipoDoc;
            inDocumento_Numero = documento.NumDoc;
            // Nivel and IdOperador are narrowed to short by explicit casts, so both must fit the
            // short range.
            byTipo = (short)documento.Nivel;
            inEstado = documento.inEstado;
            byOperador = (short)documento.IdOperador;
            // A null Filial yields byFilial 0 through ?. and ??; otherwise Filial.Id is cast to
            // short.
            byFilial = (short)(documento.Filial?.Id ?? 0);
            inCentro = documento.IdCentro;
            // Only an exact DateTime.MinValue counts as unset: a DtEmissao left at its default
            // becomes DateTime.Now, while any other date passes through. Each of the five checks
            // reads DateTime.Now separately, so the defaulted dates can differ by a few ticks.
            dhData_Emissao = documento.DtEmissao == DateTime.MinValue ? DateTime.Now : documento.DtEmissao;
            dhData_Execucao = documento.DtExecucao == DateTime.MinValue ? DateTime.Now : documento.DtExecucao;
            dhData_Inicio = documento.DtEntrada == DateTime.MinValue ? DateTime.Now : documento.DtEntrada;
            dhData_Fim = documento.DtSaida == DateTime.MinValue ? DateTime.Now : documento.DtSaida;
            dhData_Prevista_Entrega = documento.DtPrevista == DateTime.MinValue ? DateTime.Now : documento.DtPrevista;
            teResumo = documento.ResumoServicosEfectuar;
            teQuilometros = documento.Quilometros;
            moTotal_Liquido = documento.TotalLiquido;
            teEncomenda = documento.Encomenda;
            teRequisicao = documento.Requisicao;
            // inCliente and inEntidade both take Cliente.Id, so they always match for headers
            // built here.
            inCliente = documento.Cliente.Id;
            inEntidade = documento.Cliente.Id;
            // The name, telephone and mobile fields prefer the client's value and fall back to
            // documento's when that value is null or empty. For example, Cliente.Nome "" with
            // documento.Nome "X" yields teNome "X".
            teNome = string.IsNullOrEmpty(documento.Cliente.Nome) ? documento.Nome : documento.Cliente.Nome;
            teContribuinte = documento.Cliente.NIF;
            teMorada = documento.Cliente.Morada;
            // When CodigoPostal or Localidade is null, the matching string stays null.
            teCodigo_Postal = documento.Cliente.CodigoPostal?.Designacao;
            teLocalidade = documento.Cliente.Localidade?.Designacao;
            // The client's email goes to teMail, and this constructor leaves teEmail null.
            teMail = documento.Cliente.Email;
            teTelefone = string.IsNullOrEmpty(documento.Cliente.Telefone) ? documento.Telefone : documento.Cliente.Telefone;
            teTelemovel = string.IsNullOrEmpty(documento.Cliente.SMS) ? documento.Telemovel : documento.Cliente.SMS;
            // The contact reverses the preference: documento.Contacto wins, and Cliente.Contacto
            // is used only when that is null or empty.
            teContacto = string.IsNullOrEmpty(documento.Contacto) ? documento.Cliente.Contacto : documento.Contacto;
            // A null Viatura leaves both teMatricula and teProcesso null; otherwise both hold the
            // same Matricula.
            teMatricula = documento.Viatura?.Matricula;
            teProcesso = documento.Viatura?.Matricula;
            // When Funcionario is null, the whole ?. chain yields null and ToString is never
            // called. Otherwise the Id is stored as text, so 7 becomes "7".
            teFuncionarios = documento.Funcionario?.Id.ToString();
        }

        /// <summary>
        /// A header sent by the vehicle health check, at the level (byTipo) of its document type.
        /// </summary>
        public tbVendas_Cabecalhos_Model(Vhc.VendasCabecalhos_Model cabecalho, int nivelDocumento)
        {
            // cabecalho must be non-null, because every assignment reads it without a null check.
            teDocumento_Tipo = cabecalho.teDocumento_Tipo;
            inDocumento_Numero = cabecalho.inDocumento_Numero;
            inEntidade = cabecalho.inEntidade;
            teNome = cabecalho.teNome;
            teContribuinte = cabecalho.teContribuinte;
            teProcesso = cabecalho.teProcesso;
            // byArmazem is narrowed to short by an explicit cast, so the source value must fit the
            // short range.
            byArmazem = (short)cabecalho.byArmazem;
            // A chained assignment feeds one evaluated value to all three dates, so emission,
            // execution and due dates are identical. This includes the single DateTime.Now used
            // when dhData_Emissao is MinValue.
            dhData_Emissao = dhData_Execucao = dhData_Vencimento = cabecalho.dhData_Emissao == System.DateTime.MinValue ? System.DateTime.Now : cabecalho.dhData_Emissao;
            moTotal_Liquido = cabecalho.moTotal_Liquido;
            byTipo = (short)nivelDocumento;
        }

        /// <summary>
        /// The by* members are short, and the constructors fill them through explicit (short)
        /// casts.
        /// </summary>
        public short byArmazem { get; set; }

        public short byCondicao_Pagamento { get; set; }

        public short byExpedicao { get; set; }

        public short byFilial { get; set; }

        public short byMoeda { get; set; }

        public short byOperador { get; set; }

        public short byRubrica { get; set; }

        /// <summary>
        /// Only the second and third constructors set byTipo; the first leaves it 0.
        /// </summary>
        public short byTipo { get; set; }

        public short byVendedor { get; set; }

        /// <summary>
        /// Every DateTime member is DateTime.MinValue unless a constructor or caller sets it. The
        /// constructors set at most five of them.
        /// </summary>
        public DateTime dhComissoes { get; set; }

        public DateTime dhData_Carga { get; set; }

        public DateTime dhData_Descarga { get; set; }

        public DateTime dhData_Emissao { get; set; }

        public DateTime dhData_Execucao { get; set; }

        public DateTime dhData_Fim { get; set; }

        public DateTime dhData_Inicio { get; set; }

        public DateTime dhData_Liquidacao { get; set; }

        public DateTime dhData_Prevista_Entrega { get; set; }

        public DateTime dhData_Prevista_Reparacao { get; set; }

        public DateTime dhData_Sinistro { get; set; }

        public DateTime dhData_Vencimento { get; set; }

        public DateTime dhHora_Carga { get; set; }

        public DateTime dhHora_Descarga { get; set; }

        public DateTime dhHora_Prevista_Reparacao { get; set; }

        public DateTime dhHora_Sinistro { get; set; }

        public int inAutorizador { get; set; }

        public int inCanal_Venda { get; set; }

        public int inCentro { get; set; }

        public int inCliente { get; set; }

        public int inDocumento_Numero { get; set; }

        public int inEntidade { get; set; }

        public int inEstado { get; set; }

        public int inExportacao { get; set; }

        public int inFecho_Numero { get; set; }

        public int inFornecedor { get; set; }

        public int inPrecos_Imprimiu { get; set; }

        public int inProduzido { get; set; }

        public int inTesouraria_Numero { get; set; }

        public int inTipo_Servico { get; set; }

        public int inVersao { get; set; }

        /// <summary>
        /// The bool flags start false, and no constructor sets any of them.
        /// </summary>
        public bool loImprime { get; set; }

        public bool loLiquidado { get; set; }

        public bool loMostrar_Mensagem_Outras_Isencoes { get; set; }

        public bool loProducao_Terminada { get; set; }

        public bool loStock_Confirmado { get; set; }

        public bool loTransporte_Imprime { get; set; }

        public string meDescricao_Sinistro { get; set; }

        public string meGarantia { get; set; }

        public string meLocal_Sinistro { get; set; }

        public string meMensagem { get; set; }

        public string meObservacoes { get; set; }

        public string meRosto { get; set; }

        public string meTrabalhos_Efectuar { get; set; }

        /// <summary>
        /// The mo* totals are stored as given and none is recomputed from the others. The second
        /// and third constructors fill only moTotal_Liquido.
        /// </summary>
        public decimal moAcerto { get; set; }

        public decimal moAdiantamento { get; set; }

        public decimal moMontagem_Friso_Valor { get; set; }

        public decimal moReferencia_Vidro_Valor { get; set; }

        public decimal moRetencao { get; set; }

        public decimal moTotal_Descontado { get; set; }

        public decimal moTotal_Desconto { get; set; }

        public decimal moTotal_Iva { get; set; }

        public decimal moTotal_Iva_Portes { get; set; }

        public decimal moTotal_Liquido { get; set; }

        public decimal moTotal_Mercadoria { get; set; }

        public decimal moTotal_Portes { get; set; }

        public decimal moTotal_Servicos_Externos { get; set; }

        public decimal moTotal_Servicos_Internos { get; set; }

        public decimal moVidro_Origem_Valor { get; set; }

        /// <summary>
        /// nuCambio and nuDesconto_Comercial are double while the amounts are decimal, so combining
        /// them needs an explicit cast.
        /// </summary>
        public double nuCambio { get; set; }

        public double nuDesconto_Comercial { get; set; }

        public string teAlteracoes { get; set; }

        public string teAssinatura { get; set; }

        public string teAssinatura_Dados { get; set; }

        public string teCausa_Sinistro { get; set; }

        public string teCodigo_Identificacao_AT { get; set; }

        public string teCodigo_Postal { get; set; }

        public string teContacto { get; set; }

        public string teContribuinte { get; set; }

        public string teDocumento_Tipo { get; set; }

        public string teEncomenda { get; set; }

        public string teEntidade_Facturacao { get; set; }

        public string teExpedicao_Descricao { get; set; }

        public string teFecho_Tipo { get; set; }

        /// <summary>
        /// teFuncionarios is a string; the second constructor stores the text of a single Id in it.
        /// </summary>
        public string teFuncionarios { get; set; }

        public string teLocal_Carga { get; set; }

        public string teLocal_Descarga { get; set; }

        public string teLocal_Reparacao { get; set; }

        public string teLocalidade { get; set; }

        /// <summary>
        /// teMail and teEmail are separate properties, and only teMail is filled by a constructor.
        /// </summary>
        public string teMail { get; set; }

        public string teMorada { get; set; }

        public string teNome { get; set; }

        public string teParametros_Sinistro { get; set; }

        /// <summary>
        /// teProcesso receives Viatura.Matricula in the second constructor and cabecalho.teProcesso
        /// in the third.
        /// </summary>
        public string teProcesso { get; set; }

        public string teQuilometros { get; set; }

        public string teReferencia_Vidro { get; set; }

        public string teRequisicao { get; set; }

        public string teResumo { get; set; }

        public string teTelefone { get; set; }

        public string teTelemovel { get; set; }

        /// <summary>
        /// The first two constructors set teMatricula, from documento.Matricula and from
        /// Viatura?.Matricula respectively.
        /// </summary>
        public string teMatricula { get; set; }

        public string teEmail { get; set; }

        /// <summary>
        /// No constructor sets dhData_Alteracao, so it stays DateTime.MinValue until a caller
        /// assigns it.
        /// </summary>
        public DateTime dhData_Alteracao { get; set; }

        public string teObservacoes { get; set; }

        public string teUrl_Fatura { get; set; }

        public string teQrCode { get; set; }

        public string teSerie { get; set; }

        public string teCodigo_Unico { get; set; }

        /// <summary>
        /// inEquipamento, inMotivo_Isencao and inRota start at 0, and no constructor writes them.
        /// </summary>
        public int inEquipamento { get; set; }

        public int inMotivo_Isencao { get; set; }

        public int inRota { get; set; }

        /// <summary>
        /// loEnviado and loRecepcao start false, even for headers built from a
        /// RececaoAtiva.Documento_Model.
        /// </summary>
        public bool loEnviado { get; set; }

        public bool loRecepcao { get; set; }

        /// <summary>
        /// nmMeioLiquidacao is an int and starts at 0.
        /// </summary>
        public int nmMeioLiquidacao { get; set; }

        public string teExportacao_Pagamentos { get; set; }

        /// <summary>
        /// The three teReboque_* values are strings that stay null until set, so any numeric
        /// comparison needs parsing first.
        /// </summary>
        public string teReboque_Matricula { get; set; }

        public string teReboque_Quilometros_Final { get; set; }

        public string teReboque_Quilometros_Inicial { get; set; }
    }
}
