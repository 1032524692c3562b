/*
 * Thin logic layer for a user's messages that forwards each call to MensagensDal and keeps no
 * state between calls. Listing and unread counts start from a user name, which is first turned
 * into a client id through UtilizadoresLogic. Lookups and status changes work directly on a
 * message id. Results come back through the data layer's return values and out parameters.
 */
using Dal.PortalOficinasV2;
using Model.PortalOficinasV2;
using System.Collections.Generic;

namespace Logic.PortalOficinasV2
{
    public class MensagensLogic
    {
        /// <summary>
        /// pagina and numeroRegistos reach the data layer unchanged, and a null broadcast is passed
        /// on as is. totalRegistos is filled by the data layer for paging.
        /// </summary>
        public List<MensagensModel> DevolveRegistos(string user, int pagina, int numeroRegistos, bool? broadcast,  out int totalRegistos)
        {
            UtilizadoresLogic cli =  new UtilizadoresLogic();
            int idCliente = cli.DevolveIdCliente(user);

            MensagensDal dal = new MensagensDal();

            return dal.DevolveRegistos(idCliente, pagina, numeroRegistos, broadcast, out totalRegistos);
        }

        /// <summary>
        /// Resolves the client id the same way as DevolveRegistos, so the unread count covers the
        /// same client as the listing.
        /// </summary>
        public int DevolveRegistosPorLer(string user)
        {

            UtilizadoresLogic cli = new UtilizadoresLogic();
            int idCliente = cli.DevolveIdCliente(user);

            MensagensDal dal = new MensagensDal();

            return dal.DevolveRegistosPorLer(idCliente);


        }

        public MensagensModel DevolveId(int id)
        {

            MensagensDal dal = new MensagensDal();

            return dal.DevolveId(id);


        }

        public int AdicionaRegisto(MensagensModel model, out string saiMensagem)
        {
            MensagensDal dal = new MensagensDal();

          return dal.AdicionaRegisto(model, out saiMensagem);
        }

        public bool MarcaMensagemLida(int id, out string saiMensagme)
        {
            MensagensDal dal = new MensagensDal();

            return dal.MarcaLida(id, out saiMensagme);
        }

        public bool MarcaMensagemAceite(int id, out string saiMensagme)
        {
            MensagensDal dal = new MensagensDal();

            return dal.MarcaAceite(id, out saiMensagme);
        }

        /// <summary>
        /// key is handed straight to MarcaBroadCast, and this layer neither checks nor changes it.
        /// </summary>
        public bool MarcaMensagemBroadCast(int id,string key  ,out string saiMensagme)
        {
            MensagensDal dal = new MensagensDal();

            return dal.MarcaBroadCast(id, key, out saiMensagme);
        }

    }
}
