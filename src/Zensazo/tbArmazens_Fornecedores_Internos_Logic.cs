/*
 * Resolves the path of tbArmazens_Fornecedores_Internos.sql and hands it, with the optional
 * warehouse and supplier filters, to tbArmazens_Fornecedores_Internos_Dal, which returns the list.
 */
using Model.Gestoc;

using System.Collections.Generic;

namespace Logic.Zensazo
{
    public class tbArmazens_Fornecedores_Internos_Logic
    {
        private Dal.Gestoc.tbArmazens_Fornecedores_Internos_Dal tbArmazens_Fornecedores_Internos_Dal;
        /// <summary>
        /// MapPath runs while the object is built, so each constructor needs a live HttpContext.
        /// The folder path ends in a slash, so file names are appended without one.
        /// </summary>
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");

        public tbArmazens_Fornecedores_Internos_Logic()
        {
            tbArmazens_Fornecedores_Internos_Dal = new Dal.Gestoc.tbArmazens_Fornecedores_Internos_Dal(new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        }

        /// <summary>
        /// Uses the given connection string as is and skips the configuration lookup.
        /// </summary>
        public tbArmazens_Fornecedores_Internos_Logic(string con)
        {
            tbArmazens_Fornecedores_Internos_Dal = new Dal.Gestoc.tbArmazens_Fornecedores_Internos_Dal(con);
        }

        /// <summary>
        /// Both filters may be null and are forwarded unchanged; this layer adds no checks.
        /// </summary>
        public List<tbArmazens_Fornecedores_Internos_Model> DevolveRegistos(int? byArmazem, int? inFornecedor)
        {
            ///Carrega a lista de forma Dinâmica
            //Obter a Configuração
            string txtSql = pastaFicheirosSql + "tbArmazens_Fornecedores_Internos.sql";

            return tbArmazens_Fornecedores_Internos_Dal.DevolveRegistos(byArmazem, inFornecedor, txtSql);
        }
    }
}
