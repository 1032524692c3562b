/*
 * Records an outgoing current-account history entry and then the bookkeeping that goes with it, in
 * a fixed order. AdicionaRegisto first reads the document type's settings to pick the branch's
 * next number. It then inserts the history row and writes the advanced counters back to the
 * document type. After that it adds two financial lines and one cash movement, and last it
 * advances the cash document counter. Each step returns 0 as soon as it fails, and this code does
 * not undo the writes made before that point. DevolveRegistos only forwards filters and the SQL
 * file path to the data layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Model.Zensazo;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
namespace Logic.Zensazo
{
    public class tbCCOutHistorico_Logic
    {
        private tbCCOutHistorico_Dal tbCCOutHistoricoDal;
        /// <summary>
        /// MapPath runs when the object is built, so HttpContext.Current must be set; outside a web
        /// request the constructor throws NullReferenceException.
        /// </summary>
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        /// <summary>
        /// Kept so AdicionaRegisto can build the document, financial-line data, cash movement and
        /// cash document helpers on this same connection string.
        /// </summary>
        private string con = "";
        public tbCCOutHistorico_Logic()
        {
            // The default constructor reads the connection string from the configuration record
            // "Global_ConnectionZensazo".
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbCCOutHistoricoDal = new tbCCOutHistorico_Dal(con);
        }
        public tbCCOutHistorico_Logic(string con)
        {
            this.con = con;
            tbCCOutHistoricoDal = new tbCCOutHistorico_Dal(con);
        }
        /// <summary>
        /// totalRegistos is filled by the data layer, which receives the path of
        /// tbCCOutHistorico.sql along with the filters.
        /// </summary>
        public List<tbCCOutHistorico_Model> DevolveRegistos(string teDocTipo, int inDocNumero, DateTime dataIni, DateTime dataFim, int? pagina, int? nrRegistos, out int totalRegistos, int byFilial, int byOperador)
        {
            string caminho = pastaFicheirosSql + "tbCCOutHistorico.sql";
            return tbCCOutHistoricoDal.DevolveRegistos(teDocTipo, inDocNumero, dataIni, dataFim, pagina, nrRegistos,out totalRegistos, byFilial, byOperador, caminho);
        }
        /// <summary>
        /// Returns the new document number on success and 0 on any failure; saiMensagem holds the
        /// message from the last step that ran.
        /// </summary>
        public int AdicionaRegisto(tbCCOutHistorico_Model modelo, out string saiMensagem)
        {
            tbCCOutDocumentos_Logic tbCCOutDocumentosLogic = new tbCCOutDocumentos_Logic(con);
            saiMensagem = "";
            List<tbCCOutDocumentos_Model> documentosListagem = tbCCOutDocumentosLogic.DevolveRegistos(modelo.teDocTipo, string.Empty);
            // When the document type has no settings, nothing has been written yet and 0 is
            // returned.
            if (documentosListagem == null || !documentosListagem.Any()) return 0;
            tbCCOutDocumentos_Model documento = documentosListagem.First();
            int novoNumerador = 0;
            string[] filiaisListagem = documento.teFiliais_Numeradores.Split(';');
            // teFiliais_Numeradores holds "branch;counter;counter" for each branch, so the counter
            // sits just after the branch id. Example: "1;40;40;2;17;17" with branch 2 gives index 4
            // and new number 18. A missing branch gives index 0.
            int indiceFilial = Array.IndexOf(filiaisListagem, modelo.byFilial.ToString()) + 1;
            // The counter can be read only if the branch was found and a slot follows it.
            // Otherwise the document's general counter is used: with inNumerador 55, the new
            // number is 56.
            if (indiceFilial > 0 && filiaisListagem.Count() > indiceFilial)
                novoNumerador = int.Parse(filiaisListagem[indiceFilial]) + 1;
            else
                novoNumerador = documento.inNumerador + 1;
            // The same value serves as both the internal number and the external number.
            modelo.inDocNumero = novoNumerador;
            modelo.teDocNumExterno = novoNumerador.ToString();
            modelo.byTipo = 1;
            // inOrdem comes from the history table's own max-code query.
            modelo.inOrdem = tbCCOutHistoricoDal.GetMaxInCodigo();
            bool sucesso = tbCCOutHistoricoDal.AdicionaRegisto(modelo, ref saiMensagem);
            if (!sucesso) return 0;
            saiMensagem = "tbCCCliHistorico_Model.AlteraNumeradores";
            // The branch counter and the slot after it are both set to the new number. When the
            // branch was not found, the list is left as it is.
            if (indiceFilial > 0)
            {
                filiaisListagem[indiceFilial] = novoNumerador.ToString();
                filiaisListagem[indiceFilial + 1] = novoNumerador.ToString();
            }
            // The general counter is also moved to the new number, even when a branch counter
            // supplied it.
            documento.inNumerador = novoNumerador;
            documento.teNumExterno = novoNumerador.ToString();
            // Joins the slots back with ';' and drops the final separator: ["1","41","41"] becomes
            // "1;41;41". Split always yields at least one element, so the Substring has a
            // character to drop.
            string teFiliais_Numeradores = "";
            foreach (var filial in filiaisListagem)
            {
                teFiliais_Numeradores += filial + ";";
            }
            teFiliais_Numeradores = teFiliais_Numeradores.Substring(0, teFiliais_Numeradores.Length - 1);
            documento.teFiliais_Numeradores = teFiliais_Numeradores;
            sucesso = tbCCOutDocumentosLogic.AlteraRegisto(documento, out saiMensagem);
            if (!sucesso) return 0;
            tbFinanceiros_Linhas_Logic tbFinanceiros_Linhas_Logic = new tbFinanceiros_Linhas_Logic();
            Dal.Zensazo.tbFinanceiros_Linhas_Dal tbFinanceiros_Linhas_Dal = new Dal.Zensazo.tbFinanceiros_Linhas_Dal(con);
            int rubrica = 0;
            decimal pagar = 0;
            decimal receber = 0;
            decimal receberLiquido = 0;
            decimal pagarLiquido = 0;
            bool lo_Contrapartida = false;
            for (int linha = 1; linha < 3; linha++)
            {
                if (linha == 1)
                {
                    rubrica = modelo.nmRubricaMovimento;
                    pagar = modelo.moTotal;
                    receber = 0;
                    receberLiquido = 0;
                    pagarLiquido = modelo.moTotal;
                    lo_Contrapartida = false;
                }
                else if(linha == 2)
                {
                    rubrica = 70;
                    pagar = 0;
                    receber = modelo.moTotal;
                    receberLiquido = modelo.moTotal;
                    pagarLiquido = 0;
                    lo_Contrapartida = true;
                }
                tbFinanceiros_Linhas_Model tbFinanceiros_Linhas_Model = new tbFinanceiros_Linhas_Model
                {
                    inCodigo = tbFinanceiros_Linhas_Logic.GetMaxInCodigo(),
                    inLinha = linha,
                    teCabecalho_Tipo = modelo.teDocTipo,
                    inCabecalho_Numero = modelo.inDocNumero,
                    dhCabecalho_Data = modelo.dhData_Execucao,
                    teDocumento_Tipo = "",
                    inDocumento_Numero = 0,
                    dhDocumento_Emissao = DateTime.Now,
                    dhDocumento_Vencimento = DateTime.Now,
                    byDocumento_Condicao_Pagamento = 0,
                    teEntidade_Tipo = "Outros",
                    inEntidade_Numero = 0,
                    teEntidade_Nome = "",
                    teDescricao = modelo.teDescricao,
                    inRubrica = rubrica,
                    inFuncionario_Numero = 0,
                    teTelefone = "",
                    teViatura = "",
                    moPagar = pagar,
                    moReceber = receber,
                    nuIva_Taxa = 0,
                    moReceber_Iva_Valor = 0,
                    moReceber_Liquido = receberLiquido,
                    moPagar_Iva_Valor = 0,
                    moPagar_Liquido = pagarLiquido,
                    byOperador = modelo.byOperador_Numero,
                    loContrapartida = lo_Contrapartida,
                    loImpressao = false,
                    byFilial = modelo.byFilial,
                    inExportacao = 0,
                    inCentro_Custo = 0
                };
                bool bTbFinanceirosLinhas = tbFinanceiros_Linhas_Dal.AdicionaRegisto(tbFinanceiros_Linhas_Model, out saiMensagem);
                if (!bTbFinanceirosLinhas) return 0;
            }
            // Both payment-type settings are read. A positive moDebito picks the value of
            // "Pos_MeioPagamentoEntradaTesouraria"; zero or a negative amount picks
            // "Pos_MeioPagamentoSaidaTesouraria".
            var numerario = new Configuracoes_Logic().DevolveRegistoUnico("Pos_MeioPagamentoEntradaTesouraria").Valor;
            var outros = new Configuracoes_Logic().DevolveRegistoUnico("Pos_MeioPagamentoSaidaTesouraria").Valor;
            var tipoMovimento = modelo.moDebito > 0 ? numerario : outros;
            // FirstOrDefault returns null when the movement type has no document, and 0 is then
            // returned.
            tbConDocumentos_Model tbConDocumentos_Model = new tbConDocumentos_Logic(con).DevolveRegistos(tipoMovimento, 0).FirstOrDefault();
            if (tbConDocumentos_Model == null) return 0;
            // The cash movement goes to account "CX" and is numbered one past the cash document's
            // counter. It also points back to the history entry through teDocTipo/inDocNumero and
            // teCCTipo/inCCNumero.
            tbConMovimentos_Model tbConMovimentos_Model = new tbConMovimentos_Model
            {
                teMovTipo = tipoMovimento,
                inMovNumero = tbConDocumentos_Model.inNumerador + 1,
                teMovNumExterno = Convert.ToString(tbConDocumentos_Model.inNumerador + 1),
                teDescricao = modelo.teDescricao,
                teConta = "CX",
                teConDescricao = "CAIXA",
                teEntTipo = "O",
                inEntNumero = 0,
                teEntNome = "",
                teComplementares = "",
                moDebito = modelo.moCredito,
                moCredito = modelo.moDebito,
                moSaldo = 0,
                moNumerario = 0,
                loEfectivo = true,
                dhDatEfectivacao = DateTime.Now,
                inAleDias = 0,
                loReconciliado = false,
                inDocReconciliacao = 0,
                loDebitar = true,
                loCaixa = true,
                loBancos = false,
                loTransferencia = false,
                loTransferido = false,
                loPagamento = false,
                loDocumentado = true,
                loDevolvido = false,
                dhData = DateTime.Now,
                dhData_Execucao = DateTime.Now,
                dhDatDocumento = DateTime.Now,
                dhDatMovimento = DateTime.Now,
                dhDatValor = DateTime.Now,
                teCabTipo = "",
                inCabNumero = 0,
                teDocTipo = modelo.teDocTipo,
                inDocNumero = modelo.inDocNumero,
                teDevTipo = "",
                inDevNumero = 0,
                byOperador = modelo.byOperador_Numero,
                byPerfil = 0,
                loLetra = false,
                teLetTipo = "",
                inLetNumero = 0,
                inViatura = 0,
                byFuncionario = 0,
                inCatDias = 0,
                inCCNumero = modelo.inDocNumero,
                teCCTipo = modelo.teDocTipo,
                byFilial = modelo.byFilial,
                inDocDocumentacao = 0,
                dhHora = DateTime.Now,
                teTransferencia_Tipo = "",
                inTransferencia_Numero = 0,
                inExportacao = 0,
                loInapto = false,
                inMoeda = 0,
                nuCambio = 1,
                nuCambio_Actual = 0,
                bySeccao = 1,
                teSecDescricao = "CAIXA",
                byGrupo = 1,
                teGruDescricao = "NUMERARIO"
            };

            sucesso = new tbConMovimentos_Logic(con).AdicionaRegisto(tbConMovimentos_Model, out saiMensagem);
            if (!sucesso) return 0;
            // Carries only the key fields and the advanced counter, which should match the number
            // given to the movement above.
            tbConDocumentos_Model updDoc = new tbConDocumentos_Model
            {
                teCodigo = tbConDocumentos_Model.teCodigo,
                byNumero = tbConDocumentos_Model.byNumero,
                inNumerador = tbConDocumentos_Model.inNumerador + 1,
            };
            // This uses con, the same connection the counter was read from.
            bool contadorAtualizado = new tbConDocumentos_Logic(con).AtualizaRegisto(updDoc, out saiMensagem);
            if (!contadorAtualizado) return 0;
            // The caller gets the history document number, not the cash movement number.
            return novoNumerador;
        }
        /// <summary>
        /// Forwards to the data layer's max-code query for the history table.
        /// </summary>
        public int GetMaxInCodigo()
        {
            return tbCCOutHistoricoDal.GetMaxInCodigo();
        }
    }
}
