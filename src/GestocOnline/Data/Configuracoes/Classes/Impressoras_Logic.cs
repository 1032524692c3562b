/*
 * Reads and writes printer settings kept in the XML file Configuracoes/Imprimir/Imprimir.xml under
 * the web application, converting between data-layer and logic models with Translates. Every call
 * passes the mapped file path to the data layer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Dal.GestocOnline.Data.Configuracoes.Classes;
using Logic.GestocOnline.Model.Configuracoes;
using Logic.GestocOnline.Translate.Configuracoes;

namespace Logic.GestocOnline.Data.Configuracoes.Classes
{
    public class Impressoras_Logic
    {
        private readonly Impressoras_Dal configuracoesDal = new Impressoras_Dal();
        private readonly string ficheiroConfiguracoes = HttpContext.Current.Server.MapPath(@"~/Configuracoes/Imprimir/Imprimir.xml");
        public List<Impressoras_Model> DevolveRegistos(string id)
        {
            // A null or empty id returns every record in the file, and any other id returns a list
            // holding just the one record the data layer finds for it.
            if (string.IsNullOrEmpty(id)) return Translates.ToLogicObject(configuracoesDal.DevolveRegistos(ficheiroConfiguracoes));
            var lista = new List<Impressoras_Model>();
            lista.Add(Translates.ToLogicObject(configuracoesDal.DevolveRegistoUnico(ficheiroConfiguracoes, id)));
            return lista;
        }

        /// <summary>
        /// Upsert: the record is updated if a lookup by its id finds an entry with that exact id, and added otherwise.
        /// </summary>
        public bool AlteraRegisto(Impressoras_Model configuracoesModel)
        {
            if (DevolveRegistosContido(configuracoesModel.Id).Any(r => r.Id == configuracoesModel.Id)) return configuracoesDal.AlteraRegisto(ficheiroConfiguracoes, Translates.ToDalObject(configuracoesModel));
            return configuracoesDal.AdicionaRegisto(ficheiroConfiguracoes, Translates.ToDalObject(configuracoesModel));
        }

        public Impressoras_Model DevolveRegistoUnico(string id)
        {
            return Translates.ToLogicObject(configuracoesDal.DevolveRegistoUnico(ficheiroConfiguracoes, id));
        }

        /// <summary>
        /// The id is passed to the data layer as a filter, and AlteraRegisto relies on this list to
        /// choose between update and add.
        /// </summary>
        public List<Impressoras_Model> DevolveRegistosContido(string id)
        {
            return Translates.ToLogicObject(configuracoesDal.DevolveRegistos(ficheiroConfiguracoes, id));
        }
    }
}
