/*
 * Reads the visit records of one contact through tbContactos_Visitas_Dal.
 */
using System.Collections.Generic;
using Dal.Gestoc;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;

namespace Logic.Zensazo
{
	public class tbContactos_Visitas_Logic
	{
		/// <summary>
		/// Built in the field initializer from the Global_ConnectionGestoc setting, while the SQL
		/// folder requires HttpContext.Current to be set.
		/// </summary>
		tbContactos_Visitas_Dal tbContactosVisitasDal = new tbContactos_Visitas_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Gestoc/"); 


        public List<tbContactos_Visitas_Model> DevolveRegistos(int inContacto)
		{
			var ficheiroSql = pastaFicheirosSql + "tbContactos_Visitas.sql";
			return tbContactosVisitasDal.DevolveRegistos(inContacto, ficheiroSql);
		}

	}
}
