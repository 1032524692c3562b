/*
 * Reads and updates application settings kept in the XML file
 * ~/Configuracoes/Online/Configuracoes.xml through Configuracoes_Dal, converting between
 * data-layer objects and Configuracoes_Model with Translates. Other classes build it to fetch a
 * single setting by id, such as a connection string, and read its Valor.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Dal.GestocOnline.Data.Configuracoes.Classes;
using Logic.GestocOnline.ValdaZo.Configuracoes.Interfaces;
using Logic.GestocOnline.Model.Configuracoes;
using Logic.GestocOnline.Translate.Configuracoes;

namespace Logic.GestocOnline.ValdaZo.Configuracoes.Classes
{
    public class Configuracoes_Logic : IConfiguracoes_Logic
    {
        private readonly Configuracoes_Dal configuracoesDal = new Configuracoes_Dal();
        /// <summary>
        /// Outside a web request the path is left empty instead of calling MapPath, so an instance
        /// can still be built there.
        /// </summary>
        private readonly string ficheiroConfiguracoes = HttpContext.Current == null ? "" : HttpContext.Current.Server.MapPath(@"~/Configuracoes/Online/Configuracoes.xml");

        public List<Configuracoes_Model> DevolveRegistos(string id)
        {
            // A null or empty id returns every setting; any other id returns a list that holds
            // exactly one translated element.
            if (string.IsNullOrEmpty(id))
                return Translates.ToLogicObject(configuracoesDal.DevolveRegistos(ficheiroConfiguracoes));
            else
            {
                var temp = new List<Configuracoes_Model>();
                temp.Add(Translates.ToLogicObject(configuracoesDal.DevolveRegistoUnico(ficheiroConfiguracoes, id)));
                return temp;
            }
        }

        public bool AlteraRegisto(Configuracoes_Model configuracoesModel)
        {
            return configuracoesDal.AlteraRegisto(ficheiroConfiguracoes, Translates.ToDalObject(configuracoesModel));
        }

        /// <summary>
        /// Other classes call this and read .Valor from the result, for example to get
        /// Global_ConnectionGestoc.
        /// </summary>
        public Configuracoes_Model DevolveRegistoUnico(string id)
        {
            return Translates.ToLogicObject(configuracoesDal.DevolveRegistoUnico(ficheiroConfiguracoes, id));
        }

        /// <summary>
        /// When no setting matches, an empty list is returned to the caller.
        /// </summary>
        public List<Configuracoes_Model> DevolveRegistosContido(string id)
        {
            // Uses the data-layer overload that also takes the id, unlike the unfiltered call made
            // by DevolveRegistos.
            var configuracoes = Translates.ToLogicObject(configuracoesDal.DevolveRegistos(ficheiroConfiguracoes, id));
            return configuracoes;
        }
    }
}
