/*
 * Reads Rota_Cliente_Documentos_Model records through Rota_Cliente_Documento_Dal, which runs the
 * tbRota_Cliente_Documentos.sql file under ~/Querys/RotaMais/. It changes a record's state in
 * three steps: read the record, set inEstado, save it. AlteraEstado does its lookup through
 * DevolveRegistos, so both methods share the same Dal and SQL file.
 */
using Dal.GestocOnline.Data;
using Dal.RotaMais;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.PelneRex;
using Model.RotaMais;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Hosting;

namespace Logic.PelneRex
{
    public class Rota_Cliente_Documento_Logic
    {
        private Rota_Cliente_Documento_Dal tbRotaClienteDocumentosDal;

        /// <summary>
        /// Resolved through HttpContext.Current when the object is built, so an instance can only
        /// be created while an ASP.NET request is in progress.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/RotaMais/");
        string con = "";
        public Rota_Cliente_Documento_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbRotaClienteDocumentosDal = new Rota_Cliente_Documento_Dal(con);
        }
        public Rota_Cliente_Documento_Logic(string con)
        {
            this.con = con;
            tbRotaClienteDocumentosDal = new Rota_Cliente_Documento_Dal(con);
        }

        public List<Rota_Cliente_Documentos_Model> DevolveRegistos(int numeroDocumento, List<string> tipoDocumentos, int byFilial, int inRota, int inEstado, int inCliente)
        {
            string fileNameSql = pastaFicheirosSql + "tbRota_Cliente_Documentos.sql";
            List<Rota_Cliente_Documentos_Model> listatbRota_Cliente_Documento = tbRotaClienteDocumentosDal.DevolveRegistos(numeroDocumento, tipoDocumentos, byFilial, inRota, inEstado, inCliente, fileNameSql);
            return listatbRota_Cliente_Documento;
        }

        /// <summary>
        /// Returns false with a message naming the type and number when no record matches.
        /// Otherwise the result and the message come from the Dal's AlteraRegisto.
        /// </summary>
        public bool AlteraEstado(int numeroDocumento, string tipoDocumento, int estado, out string saiMensagem)
        {
            List<string> tipoDocs = new List<string>();
            tipoDocs.Add(tipoDocumento);

            // Filters only by number and a one-item type list, passing 0 for byFilial, inRota,
            // inEstado and inCliente. When several rows match, only the first is changed.
            Rota_Cliente_Documentos_Model tbRota_Cliente_Documentos_Model = DevolveRegistos(numeroDocumento, tipoDocs, 0, 0, 0, 0).FirstOrDefault();

            if (tbRota_Cliente_Documentos_Model == null)
            {
                saiMensagem = "Não existe nenhum documento com este tipo e número." + "| Tipo - " + tipoDocumento + " | Numero - " + numeroDocumento;
                return false;
            }

            // Only inEstado is set here; every other field keeps the value just read.
            tbRota_Cliente_Documentos_Model.inEstado = estado;
            bool livFinal = tbRotaClienteDocumentosDal.AlteraRegisto(tbRota_Cliente_Documentos_Model, out saiMensagem);

            return livFinal;
        }
    }
}
