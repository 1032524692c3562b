/*
 * Assembles and saves vehicle check-up documents, each made of a header keyed by document number
 * and type plus one line per check-up item. DevolveDocumentoCheckUp reads the header with a SQL
 * file from the application's query folder, then uses the header's plate to add workshop and
 * vehicle/customer details and the item lines. GravaDocumento parses a packed string of item
 * values, then updates or creates the header before updating or creating each line. Both methods
 * rely on the two fields built at construction.
 */
using Dal.RececaoAtiva;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.Zensazo;
using Logic.GestocSistema;
using Model.Zensazo;
using Model.GestocSistema;
using Model.RececaoAtiva;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Logic.RececaoAtiva
{
    public class DocumentoCheckUp_Logic
    {
        /// <summary>
        /// Built once per instance from the "Global_ConnectionGestoc" configuration value, so that
        /// setting must exist before this class is created.
        /// </summary>
        private readonly tbWeb_DocumentoCheckUpcab_Dal tbWeb_DocumentoCheckUpcabDal = new tbWeb_DocumentoCheckUpcab_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        /// <summary>
        /// Resolved through HttpContext.Current, so an instance can only be created while an
        /// ASP.NET request is running.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/RececaoAtiva/");

        public DocumentoCheckUp_Model DevolveDocumentoCheckUp(int docNumero, string docTipo)
        {
            string ficheiroSql = pastaFicheirosSql + "tbWeb_DocumentoCheckUpcab.sql";

            DocumentoCheckUp_Model resultado = new DocumentoCheckUp_Model();

            // First() throws when no header matches the number and type, so the document must
            // already exist before it can be read.
            tbWeb_DocumentoCheckUpcab_Model cabecalho = tbWeb_DocumentoCheckUpcabDal.DevolveRegistos(docNumero, docTipo, ficheiroSql).First();

            resultado.Cab = cabecalho;

            // Workshop name and phone come from the company record fetched with 1 and an empty
            // string; First() throws if none is returned.
            tbEmpresas_Model empresa = new tbEmpresas_Logic().DevolveRegistos(1, string.Empty).First();
            // The vehicle is looked up by the header's plate, which supplies brand, model and the
            // customer's contacts; the out value is discarded.
            tbViaturas_Model viatura = new tbViaturas_Logic().DevolveRegistos(cabecalho.Matricula, null, null, out _).First();

            // The recommended-service and timing-belt fields are not read from any record here;
            // they always get 0 and 1900-01-01.
            resultado.Extra = new DocumentoCheckUpExtra_Model()
            {
                NomeOficina = empresa.teDesignacao_Primeira,
                TelefoneOficina = empresa.teTelefone,

                Marca = viatura.teMarca,
                Modelo = viatura.teModelo,
                MarcaModelo = viatura.teMarca + "/" + viatura.teModelo,

                NomeCliente = viatura.teNome,
                TelefoneCliente = viatura.teContacto,
                EmailCliente = viatura.teMail,

                RevisaoRecomendada = 0,
                RRMesAno = Convert.ToDateTime("1900-01-01"),
                SubstituirCorreiaDistKm = 0,
                SCDKMesAno = Convert.ToDateTime("1900-01-01"),
            };

            resultado.Linhas = new tbWeb_CheckUpItem_Logic().DevolveLinhas(docTipo, docNumero);

            return resultado;
        }

        /// <summary>
        /// Returns false as soon as any header or line write reports failure, without exposing the
        /// error messages, and returns true only when every write succeeded.
        /// </summary>
        public bool GravaDocumento(int docNum, string docTipo, string matricula, string textoLivre,
            string avisos, string valores, string utilizador)
        {
            var tbWeb_DocumentoCheckUpcabLogic = new tbWeb_DocumentoCheckUpcab_Logic();

            List<tbWeb_DocumentoCheckUpLin_Model> listaLinhas = new List<tbWeb_DocumentoCheckUpLin_Model>();

            // The format expected is "id:value1:value2" entries joined by '|'; for example
            // "12:1:ok|15:0:|" yields items (12, 1, "ok") and (15, 0, ""), and the empty part
            // after the last '|' is skipped.
            foreach (string item in valores.Split('|'))
            {
                string[] itemN = item.Split(':');

                // Each non-empty entry needs three ':' parts with integer first and second parts,
                // otherwise int.Parse or the index throws.
                if (itemN.Any() && !string.IsNullOrEmpty(item))
                {
                    listaLinhas.Add(new tbWeb_DocumentoCheckUpLin_Model()
                    {
                        DocNumero = docNum,
                        DocTipo = docTipo,
                        IdCheckUpItem = int.Parse(itemN[0]),
                        Valor1 = int.Parse(itemN[1])
                    , Valor2 = itemN[2]
                    });
                }
            }

            /*ATUALIZA OU CRIA CABEÇALHO*/

            Model.RececaoAtiva.tbWeb_DocumentoCheckUpcab_Model cabecalho;

            string mensagensErro;

            // An existing header keeps its plate and creation data; only the free text, repair
            // notices and change audit fields are overwritten.
            if (tbWeb_DocumentoCheckUpcabLogic.DevolveRegistos(docNum, docTipo).Any())
            {
                cabecalho = tbWeb_DocumentoCheckUpcabLogic.DevolveRegistos(docNum, docTipo).First();
                cabecalho.TextoLivre = textoLivre;
                cabecalho.AvisosReparacao = avisos;

                cabecalho.UtilizadorAlteracao = utilizador;
                cabecalho.DataAlteracao = DateTime.Now;

                if (!tbWeb_DocumentoCheckUpcabLogic.AtualizaRegisto(cabecalho, out mensagensErro))
                    return false;
            }
            else
            {
                // A new header takes the plate from the caller and sets the creation and change
                // audit fields to the same user.
                cabecalho = new tbWeb_DocumentoCheckUpcab_Model()
                {
                    DocNumero = docNum,
                    DocTipo = docTipo,
                    Matricula = matricula,
                    TextoLivre = textoLivre,
                    AvisosReparacao = avisos,
                    UtilizadorCriacao = utilizador,
                    DataCriacao = DateTime.Now,
                    UtilizadorAlteracao = utilizador,
                    DataAlteracao = DateTime.Now,
                };

                if (!tbWeb_DocumentoCheckUpcabLogic.AdicionaRegisto(cabecalho, out mensagensErro))
                    return false;
            }


            /*ATUALIZA OU CRIA LINHAS*/
            var tbWeb_DocumentoCheckUpLinLogic = new tbWeb_DocumentoCheckUpLin_Logic();
            // Lines are saved only after the header write succeeded, matched by document number,
            // type and item id, so a repeated item id in the input updates the same line again.
            foreach (var item in listaLinhas)
            {
                if (tbWeb_DocumentoCheckUpLinLogic.DevolveRegistos(docNum, docTipo, item.IdCheckUpItem).Any())
                {
                    var linha = tbWeb_DocumentoCheckUpLinLogic.DevolveRegistos(docNum, docTipo, item.IdCheckUpItem).First();
                    linha.Valor1 = item.Valor1;
                    linha.Valor2 = item.Valor2;

                    linha.DataAlteracao = DateTime.Now;
                    linha.UtilizadorAlteracao = utilizador;

                    if (!tbWeb_DocumentoCheckUpLinLogic.AtualizaRegisto(linha, out mensagensErro))
                        return false;
                }
                else
                {
                    var novaLinha = new tbWeb_DocumentoCheckUpLin_Model()
                    {
                        DocNumero = docNum,
                        DocTipo = docTipo,
                        IdCheckUpItem = item.IdCheckUpItem,
                        Valor1 = item.Valor1,
                        Valor2 = item.Valor2,

                        UtilizadorCriacao = utilizador,
                        DataCriacao = DateTime.Now,
                        UtilizadorAlteracao = utilizador,
                        DataAlteracao = DateTime.Now,
                    };

                    if (!tbWeb_DocumentoCheckUpLinLogic.AdicionaRegisto(novaLinha, out mensagensErro))
                        return false;
                }
            }

            return true;
        }
    }
}
