/*
 * Passes temporary sales header records through to a data-access object for adding, updating,
 * querying and deleting. The connection string comes from a configuration record or from the
 * caller, and the data-access object is built once per instance with it. Adding reads a boolean
 * setting on every call and hands it down. Updating can first reload the stored header and switch
 * its document type and level before saving.
 */
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Logic.Zensazo
{
    public class tbVendas_Cabecalhos_Temp_Logic
    {
        Dal.Zensazo.tbVendas_Cabecalhos_Temp_Dal tbVendasCabecalhosTempDal;

        /// <summary>
        /// Resolved through HttpContext.Current when the instance is created, so constructing this
        /// class needs an active HTTP request.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        readonly Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic configuracoesLogic = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic();

        string con = "";

        public tbVendas_Cabecalhos_Temp_Logic()
        {
            this.con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbVendasCabecalhosTempDal = new Dal.Zensazo.tbVendas_Cabecalhos_Temp_Dal(this.con);
        }

        public tbVendas_Cabecalhos_Temp_Logic(string con)
        {
            this.con = con;
            tbVendasCabecalhosTempDal = new Dal.Zensazo.tbVendas_Cabecalhos_Temp_Dal(this.con);
        }

        public int AdicionaRegisto(tbVendas_Cabecalhos_Temp_Model modelo, out string saiMensagem)
        {

            saiMensagem = "tbVendas_Cabecalhos_Temp_Logic.AdicionaRegisto - 0";

            // Read and parsed on every call; bool.Parse throws for any value other than true or
            // false.
            bool executaProcedureIrigirNULL = bool.Parse(configuracoesLogic.DevolveRegistoUnico("Global_TabelasLinhas_ExecutaProcedureNULL").Valor);

            saiMensagem = "tbVendas_Cabecalhos_Temp_Logic.Insere";
            // The message is passed by reference, so the data-access call can overwrite the preset
            // text.
            int numeroDocumento = tbVendasCabecalhosTempDal.AdicionaRegisto(modelo, executaProcedureIrigirNULL, ref saiMensagem);
            return numeroDocumento;
        }

        public bool AlteraRegisto(tbVendas_Cabecalhos_Temp_Model modelo, bool? modificaTipoDocumento, string novoTipoDocumento, out string saiMensagem)
        {
            //verifica se necessita de alterar o tipo de documento
            if (modificaTipoDocumento == true)
            {
                if (!string.IsNullOrEmpty(novoTipoDocumento))
                {

                    // Looks up the header by type, number, operator and branch, passing null, an
                    // empty signature, table 0 and DateTime.MinValue for the other filters.
                    var cabecalhosGuardados = DevolveRegistos(modelo.teDocumento_Tipo, modelo.inDocumento_Numero, modelo.byOperador, modelo.byFilial, null, string.Empty, 0, DateTime.MinValue).ToList();
                    if (cabecalhosGuardados.Any())
                    {
                        // From here the stored record replaces the caller's model, so other field
                        // values the caller sent are not saved.
                        modelo = cabecalhosGuardados.First();

                        modelo.teDocumento_Tipo = novoTipoDocumento;

                        var inNivelDocumento = new tbCCCliDocumentos_Logic().DevolveNivelDocumento_PorCodigo(novoTipoDocumento);

                        // A level of -1 means the new document code was not found.
                        if (inNivelDocumento != -1)
                        {
                            modelo.byTipo = (short)inNivelDocumento;
                        }
                        else
                        {
                            saiMensagem = "Parâmetro modificaTipoDocumento = true, Tipo de documento escolhido inexistente";
                            return false;
                        }
                    }

                }
                else
                {
                    saiMensagem = "Parâmetro modificaTipoDocumento = true, necessita de novoTipoDocumento";
                    return false;
                }
            }

            // Also reached when no stored header matched, in which case the caller's model is
            // saved with its type unchanged.
            return tbVendasCabecalhosTempDal.AlteraRegisto(modelo, out saiMensagem);

        }

        public List<tbVendas_Cabecalhos_Temp_Model> DevolveRegistos(string teTipoDocumento, int inDocumentoNumero, short byOperador, short byFilial,
            bool? loAlterado, string teAssinatura, int inMesa, DateTime data)
        {

            // The data-access layer receives the full path of the query file under the mapped
            // folder.
            string ficheiroSql = pastaFicheirosSql + "tbVendas_Cabecalhos_Temp.sql";

            return tbVendasCabecalhosTempDal.DevolveRegistos(teTipoDocumento, inDocumentoNumero, byOperador, byFilial,
              loAlterado, teAssinatura, inMesa, data, ficheiroSql);
        }

        public bool ApagaRegisto(tbVendas_Cabecalhos_Temp_Model modelo, out string saiMensagem)
        {
            return tbVendasCabecalhosTempDal.ApagaRegisto(modelo, out saiMensagem);

        }
    }
}
