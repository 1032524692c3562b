/*
 * Converts configuration entries and printer entries between their Dal and Logic models with
 * extension methods, building a new object per item and copying every listed property. Logic names
 * resolve through the using directive, and Dal names are written in full.
 */
using System.Collections.Generic;
using Logic.GestocOnline.Model.Configuracoes;

namespace Logic.GestocOnline.Translate.Configuracoes
{
    public static class Translates
    {
        /// <summary>
        /// Copies Id, Designacao and Valor unchanged; a null argument throws NullReferenceException
        /// on the first property read, because an extension method still runs on a null receiver.
        /// </summary>
        public static Logic.GestocOnline.Model.Configuracoes.Configuracoes_Model ToLogicObject(this Dal.GestocOnline.Model.Configuracoes.Configuracoes_Model configuracaoXml)
        {
            Logic.GestocOnline.Model.Configuracoes.Configuracoes_Model XmlConfiguracao = new Configuracoes_Model()
            {
                Id = configuracaoXml.Id,
                Designacao = configuracaoXml.Designacao,
                Valor = configuracaoXml.Valor
            };

            return XmlConfiguracao;

        }

        /// <summary>
        /// Reverse copy of the same three properties, so a round trip keeps all three.
        /// </summary>
        public static Dal.GestocOnline.Model.Configuracoes.Configuracoes_Model ToDalObject(this Logic.GestocOnline.Model.Configuracoes.Configuracoes_Model configuracaoModel)
        {
            Dal.GestocOnline.Model.Configuracoes.Configuracoes_Model Configuracao = new Dal.GestocOnline.Model.Configuracoes.Configuracoes_Model()
            {
                Id = configuracaoModel.Id,
                Designacao = configuracaoModel.Designacao,
                Valor = configuracaoModel.Valor
            };

            return Configuracao;

        }

        /// <summary>
        /// Walks the input in order and calls the single-item overload for each element; an empty
        /// input gives an empty list and a null input throws at the foreach.
        /// </summary>
        public static  List<Logic.GestocOnline.Model.Configuracoes.Configuracoes_Model> ToLogicObject(this List<Dal.GestocOnline.Model.Configuracoes.Configuracoes_Model> listaConfiguracoesXml)
        {
            List<Logic.GestocOnline.Model.Configuracoes.Configuracoes_Model> listaConfiguracoes = new List<Configuracoes_Model>();

            foreach (var item in listaConfiguracoesXml)
            {
                listaConfiguracoes.Add(item.ToLogicObject());
            }

            return listaConfiguracoes;
        }

        /// <summary>
        /// The Logic type is written in full here although the using directive would resolve it;
        /// only Id and NomeImpressora are copied.
        /// </summary>
        public static Logic.GestocOnline.Model.Configuracoes.Impressoras_Model ToLogicObject(this Dal.GestocOnline.Model.Configuracoes.Impressoras_Model configuracaoXml)
        {
            Logic.GestocOnline.Model.Configuracoes.Impressoras_Model XmlConfiguracao = new Logic.GestocOnline.Model.Configuracoes.Impressoras_Model()
            {
                Id = configuracaoXml.Id,
                NomeImpressora = configuracaoXml.NomeImpressora
            };

            return XmlConfiguracao;

        }

        public static Dal.GestocOnline.Model.Configuracoes.Impressoras_Model ToDalObject(this Logic.GestocOnline.Model.Configuracoes.Impressoras_Model configuracaoModel)
        {
            Dal.GestocOnline.Model.Configuracoes.Impressoras_Model Configuracao = new Dal.GestocOnline.Model.Configuracoes.Impressoras_Model()
            {
                Id = configuracaoModel.Id,
                NomeImpressora = configuracaoModel.NomeImpressora
            };

            return Configuracao;

        }

        /// <summary>
        /// The element type in new List&lt;Impressoras_Model&gt;() resolves to the Logic namespace,
        /// which matches the declared return type.
        /// </summary>
        public static List<Logic.GestocOnline.Model.Configuracoes.Impressoras_Model> ToLogicObject(this List<Dal.GestocOnline.Model.Configuracoes.Impressoras_Model> listaConfiguracoesXml)
        {
            List<Logic.GestocOnline.Model.Configuracoes.Impressoras_Model> listaConfiguracoes = new List<Impressoras_Model>();

            foreach (var item in listaConfiguracoesXml)
            {
                listaConfiguracoes.Add(item.ToLogicObject());
            }

            return listaConfiguracoes;
        }
    }
}
