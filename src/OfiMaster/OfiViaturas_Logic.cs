/*
 * Gives a vehicle history view in two ways. The first passes a filtered history query to
 * OfiViaturas_Dal with the path of its SQL file. The second builds the line list of one document
 * by asking three separate sales line sources and merging their results. The merge step does not
 * use the instance DAL or its connection. Each line source is created with its own logic class,
 * and every row is wrapped in OfiViaturasHistorico_Linhas_Model before the combined list is
 * sorted.
 */
using Dal.OfiMaster;
using Logic.Zensazo;
using Model.Zensazo;
using Model.OfiMaster;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Logic.OfiMaster
{
    public class OfiViaturas_Logic
    {
        private OfiViaturas_Dal OfiViaturasDal;
        string con = "";
        readonly string pastaFicheirosSql = HttpContext.Current == null ? AppDomain.CurrentDomain.BaseDirectory + "Querys/OfiMaster/" : HttpContext.Current.Server.MapPath("~/Querys/OfiMaster/");

        public OfiViaturas_Logic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            OfiViaturasDal = new OfiViaturas_Dal(con);
        }

        public OfiViaturas_Logic(string con)
        {
            this.con = con;
            OfiViaturasDal = new OfiViaturas_Dal(con);
        }

        /// <summary>
        /// incluiEstados goes to the DAL next to the estados list; how it applies that list depends
        /// on the DAL and OfiViaturasHistorico.sql.
        /// </summary>
        public List<OfiViaturasHistorico_Model> DevolveViaturasHistorico(List<int> estados, bool incluiEstados, List<string> documentos, string matricula, DateTime dataInicio, DateTime dataFim)
        {
            string caminhoFicheiroQuery = pastaFicheirosSql + "OfiViaturasHistorico.sql";
            return OfiViaturasDal.DevolveViaturasHistorico(estados, incluiEstados, documentos, matricula, dataInicio, dataFim, caminhoFicheiroQuery);
        }

        /// <summary>
        /// The same document number and type are looked up in all three sources, so lines from any
        /// of them that match are all included.
        /// </summary>
        public List<OfiViaturasHistorico_Linhas_Model> DevolveLinhasHistorico(string teDocumento_Tipo, int inDocumento_Numero)
        {
            List<OfiViaturasHistorico_Linhas_Model> linhas = new List<OfiViaturasHistorico_Linhas_Model>();

            // Only the document number and type are supplied; the other filters are passed as 0 or
            // string.Empty. A null or empty result is skipped, so the method returns an empty list
            // if no source has lines.
            List<tbVendas_Linhas_Model> linhasProformaFaturada = new tbVendas_Linhas_Logic().DevolveRegistos(0, inDocumento_Numero, teDocumento_Tipo, string.Empty, string.Empty, 0, string.Empty);
            if (linhasProformaFaturada != null && linhasProformaFaturada.Any())
            {
                foreach (tbVendas_Linhas_Model linha in linhasProformaFaturada)
                    linhas.Add(new OfiViaturasHistorico_Linhas_Model(linha));
            }

            // The guide line source takes one argument fewer than the invoice line source and gets
            // no trailing string.Empty.
            List<tbVendas_Guias_Linhas_Model> linhasFolhaObra = new tbVendas_Guias_Linhas_Logic().DevolveRegistos(0, inDocumento_Numero, teDocumento_Tipo, string.Empty, string.Empty, 0);
            if (linhasFolhaObra != null && linhasFolhaObra.Any())
            {
                foreach (tbVendas_Guias_Linhas_Model linha in linhasFolhaObra)
                    linhas.Add(new OfiViaturasHistorico_Linhas_Model(linha));
            }

            // Its results are added last, after the invoice and guide lines.
            List<tbVendas_Encomendas_Linhas_Model> linhasOrcamento = new tbVendas_Encomendas_Linhas_Logic().DevolveRegistos(0,inDocumento_Numero, teDocumento_Tipo, string.Empty, string.Empty, 0);
            if (linhasOrcamento != null && linhasOrcamento.Any())
            {
                foreach (tbVendas_Encomendas_Linhas_Model linha in linhasOrcamento)
                    linhas.Add(new OfiViaturasHistorico_Linhas_Model(linha));
            }

            // Sorts the merged lines by Id, ascending. For example, Ids 5 and 2 from the invoice
            // lines plus 3 from the order lines come back as 2, 3, 5. OrderBy is stable, so equal
            // Ids keep the order in which they were added.
            return (linhas.OrderBy(x => x.Id).ToList());
        }
    }
}
