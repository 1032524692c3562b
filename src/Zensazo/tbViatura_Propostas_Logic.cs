/*
 * A thin logic layer over the proposal data-access class, where each public method passes its
 * arguments unchanged to the matching Dal method and returns that method's result. The Dal is
 * built when this object is created, using the connection string held in the configuration record
 * Global_ConnectionGestoc. The SQL folder is resolved through HttpContext.Current at the same
 * moment, so an instance can only be created while an HTTP request is active.
 */
using Model.Zensazo;
using System;
using System.Collections.Generic;

namespace Logic.Zensazo
{
    public class tbViatura_Propostas_Logic
    {
        private Dal.Gestoc.tbViatura_Propostas_Dal tbViatura_Propostas_Dal = new Dal.Gestoc.tbViatura_Propostas_Dal(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");

        public List<tbViatura_Propostas_Model> DevolveRegistos(
            int inCodigo,
            string teDocumento_Tipo,
            int inEstado,
            int numeroPagina,
            int numeroRegistos,
            DateTime dataInicio,
            DateTime dataFim,
            string teClienteNome,
            string teClienteContribuinte,
            string teClienteContacto,
            int inMarcaProposta,
            int inModeloProposta,
            int inSerieProposta,
            int byFilial,
            int byVendedor)
        {
            // The Dal reads the listing query from tbViatura_Propostas.sql in that folder. The
            // file path sits between the first three filters and the paging and date arguments,
            // matching the Dal's parameter order.
            string ficheiroSql = pastaFicheirosSql + "tbViatura_Propostas.sql";
            return tbViatura_Propostas_Dal.DevolveRegistos(inCodigo, teDocumento_Tipo, inEstado, ficheiroSql, numeroPagina, numeroRegistos, dataInicio, dataFim, teClienteNome, teClienteContribuinte, teClienteContacto, inMarcaProposta, inModeloProposta, inSerieProposta, byFilial, byVendedor);
        }

        public bool NovaViatura_Propostas(tbViatura_Propostas_Model modelo, out string saiMensagem)
        {
            return tbViatura_Propostas_Dal.NovaViatura_Propostas(modelo, out saiMensagem);
        }

        public bool AtualizaViatura_Propostas(tbViatura_Propostas_Model modelo, out string saiMensagem)
        {
            return tbViatura_Propostas_Dal.AtualizaViatura_Propostas(modelo, out saiMensagem);
        }
    }
}
