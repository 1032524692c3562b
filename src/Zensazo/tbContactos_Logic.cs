/*
 * Queries contacts by name and client, and creates new ones, through tbContactos_Dal.
 */
using System.Collections.Generic;
using Dal.Gestoc;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;

namespace Logic.Zensazo
{
	public class tbContactos_Logic
	{
		/// <summary>
		/// The initializer reads the connection string on every construction, and no constructor
		/// accepts one. The folder field below needs a live web request.
		/// </summary>
		tbContactos_Dal tbContactosDal = new tbContactos_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Gestoc/"); 


		public List<tbContactos_Model> DevolveRegistos(string teNome, int? inCliente)
		{
			var ficheiroSql = pastaFicheirosSql + "tbContactos.sql";
			return tbContactosDal.DevolveRegistos(teNome,inCliente, ficheiroSql);
		}
        /// <summary>
        /// Returns the Dal's int result and message unchanged.
        /// </summary>
        public int NovoContacto(tbContactos_Model modelo, out string saiMensagem)
        {
            return tbContactosDal.NovoContacto(modelo, out saiMensagem);
        }

	}
}
