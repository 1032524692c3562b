/*
 * Reads and adds proposal state history entries through tbViatura_Propostas_Estados_Historico_Dal,
 * and reads pass the path of tbViatura_Propostas_Estados_Historico.sql. The DAL is created in a
 * field initializer from the "Global_ConnectionZensazo" configuration record. Every instance
 * therefore performs one configuration lookup, and it needs an active HTTP request to resolve the
 * SQL folder.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbViatura_Propostas_Estados_Historico_Logic
    {
        private tbViatura_Propostas_Estados_Historico_Dal tbViatura_Propostas_Estados_Historico_Dal =
            new tbViatura_Propostas_Estados_Historico_Dal(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic()
                .DevolveRegistoUnico("Global_ConnectionZensazo").Valor);

        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        public List<tbViatura_Propostas_Estados_Historico_Model> DevolveRegistos(int inCodigo,string teDocumento_Tipo, int inEstado, int numeroPagina, int numeroRegistos)
        {
            var caminhoFicheiro = pastaFicheirosSql + "tbViatura_Propostas_Estados_Historico.sql";

            return tbViatura_Propostas_Estados_Historico_Dal.DevolveRegistos(inCodigo, teDocumento_Tipo, inEstado, caminhoFicheiro);
        }

        public bool NovaViatura_Propostas_Estados_Historico(tbViatura_Propostas_Estados_Historico_Model modelo, out string saiMensagem)
        {
            return tbViatura_Propostas_Estados_Historico_Dal.NovaViatura_Propostas_Estados_Historico(modelo, out saiMensagem);
        }
    }
}
