/*
 * Loads the quantity rows for one discount id. Either constructor builds the data-access object
 * from a connection string, and DevolveRegistos gives it the path of tbDescontos_Quantidade.sql
 * along with the id.
 */
using Dal.Zensazo;
using Model.Zensazo;
using System.Collections.Generic;
using System.Web;
using tbDesContos_QuantidadeDal = Dal.Zensazo.tbDescontos_Quantidade_Dal;

namespace Logic.Zensazo
{
    public class tbDescontos_Quantidade_Logic
    {
        private tbDesContos_QuantidadeDal tbDescontos_Quantidade_Dal;
        /// <summary>
        /// With no HTTP request (HttpContext.Current null), the SQL folder is taken from the
        /// application base directory, so the class also works outside a web host. Inside a
        /// request, the folder is mapped from the site root.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current == null ? System.AppDomain.CurrentDomain.BaseDirectory + "Querys/Zensazo/" : HttpContext.Current.Server.MapPath(@"~/Querys/Zensazo/");
        string con = "";
        public tbDescontos_Quantidade_Logic()
        {
            // The parameterless constructor reads the connection string from the
            // "Global_ConnectionZensazo" setting each time an instance is created.
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbDescontos_Quantidade_Dal = new tbDesContos_QuantidadeDal(con);
        }

        /// <summary>
        /// Takes the connection string from the caller and skips the settings lookup that the
        /// parameterless constructor does.
        /// </summary>
        public tbDescontos_Quantidade_Logic(string con)
        {
            this.con = con;
            tbDescontos_Quantidade_Dal = new tbDesContos_QuantidadeDal(con);
        }


        public List<tbDescontos_Quantidade_Model> DevolveRegistos(int idDesconto)
        {
            string pesquisa = this.pastaFicheirosSql + @"tbDescontos_Quantidade.sql";
            return tbDescontos_Quantidade_Dal.DevolveRegistos(pesquisa, idDesconto);
        }

    }
}
