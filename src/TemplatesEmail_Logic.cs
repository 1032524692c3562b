/*
 * Reads and edits an XML file of e-mail templates. The file path is a static field, so every
 * instance uses the path set by the most recently run constructor. The parameterless constructor
 * needs a live HttpContext to map the path. Every read loads the whole file again, and a write
 * rewrites the whole file.
 */
using Logic.GestocOnline.Model.Configuracoes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Linq;

namespace Logic
{
    public class TemplatesEmail_Logic
    {
        private static string caminhoFicheiro = "";

        public TemplatesEmail_Logic()
        {
            caminhoFicheiro = HttpContext.Current.Server.MapPath("~/Configuracoes/Templates/TemplatesEmail.xml");
        }

        public TemplatesEmail_Logic(string caminho)
        {
            caminhoFicheiro = caminho;
        }

        public List<TemplatesEmail_Model> DevolveTodosOsRegistos()
        {
            var x = XDocument.Load(caminhoFicheiro);
            
            List<TemplatesEmail_Model> temp = new List<TemplatesEmail_Model>();
            TemplatesEmail_Model model;

            XDocument configuracao = XDocument.Parse(File.ReadAllText(caminhoFicheiro));

            // Takes each "template" child of the root element. Each one needs the id and origem
            // attributes and the titulo, opcoes and conteudo elements; if any is missing, this
            // throws NullReferenceException.
            var registos = configuracao.Elements().Elements("template");
            foreach (var item in registos)
            {
                model = new TemplatesEmail_Model();
                model.Id = item.Attribute("id").Value;
                model.Origem = item.Attribute("origem").Value.ToString();
                model.Titulo = item.Element("titulo").Value;
                model.Opcoes = item.Element("opcoes").Value;
                model.Conteudo = item.Element("conteudo").Value;
                temp.Add(model);
            }

            return temp;
        }

        /// <summary>
        /// Returns null when no template has this id, and the first match when the id appears more
        /// than once.
        /// </summary>
        public TemplatesEmail_Model DevolveRegistoUnico(string idTemplate)
        {
            return DevolveTodosOsRegistos().FirstOrDefault(p => p.Id == idTemplate);
        }

        /// <summary>
        /// The root element must be named "templates". Only the conteudo text of the first template
        /// with a matching id is replaced; the new text is escaped as XML when saved.
        /// </summary>
        public void GravaConteudo(string idTemplate, string conteudo)
        {
            var doc = XDocument.Load(caminhoFicheiro);

            var elemento = doc.Element("templates").Elements("template").Where(p => p.Attribute("id").Value == idTemplate).FirstOrDefault();

            elemento.Element("conteudo").Value = conteudo;

            doc.Save(caminhoFicheiro);
        }
    }
}
