/*
 * Searches, creates and updates suppliers through tbFornecedores_Dal. The query folder comes from
 * the application base directory when there is no HTTP request, so searches do not need
 * HttpContext.Current.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using tbFornecedoresDal = Dal.Zensazo.tbFornecedores_Dal;

namespace Logic.Zensazo
{
    public class tbFornecedores_Logic
    {
        tbFornecedoresDal tbFornecedoresDal;
        readonly string pastaFicheirosSql = HttpContext.Current == null ? System.AppDomain.CurrentDomain.BaseDirectory + "Querys/Zensazo/" : HttpContext.Current.Server.MapPath(@"~/Querys/Zensazo/");
        string con = "";


        /// <summary>
        /// Reads the connection from the Global_ConnectionZensazo setting on every construction.
        /// </summary>
        public tbFornecedores_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbFornecedoresDal = new tbFornecedoresDal(con);
        }

        public tbFornecedores_Logic(string con)
        {
            this.con = con;
            tbFornecedoresDal = new tbFornecedoresDal(con);
        }
        /// <summary>
        /// The DAL takes the arguments in a different order: numeroRegistos comes before inativo,
        /// and the SQL path goes last.
        /// </summary>
        public List<tbFornecedores_Model> DevolveRegistos(string designacao, int id, string nif, int? pagina, bool? inativo, int? numeroRegistos, string contacto, string campoOrdenacao)
        {
            var pesquisa = this.pastaFicheirosSql + @"tbFornecedores.sql";
            return tbFornecedoresDal.DevolveRegistos(designacao, id, nif, pagina, numeroRegistos, inativo, contacto, campoOrdenacao, pesquisa);
        }

        /// <summary>
        /// Returns the DAL's integer result, with its message in saiMensagem.
        /// </summary>
        public int NovoFornecedor(tbFornecedores_Model modelo, out string saiMensagem)
        {
            return tbFornecedoresDal.NovoFornecedor(modelo, out saiMensagem);
        }

        /// <summary>
        /// Forwards the whole model to the DAL and returns its result and message.
        /// </summary>
        public bool AtualizaFornecedor(tbFornecedores_Model modelo, out string saiMensagem)
        {
            return tbFornecedoresDal.AtualizaFornecedor(modelo, out saiMensagem);
        }
    }
}
