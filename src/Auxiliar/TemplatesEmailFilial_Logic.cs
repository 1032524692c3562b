/*
 * Reads and edits an XML file of e-mail templates, each a template element with id and origem
 * attributes and opcoes and conteudo children. The path is held in a static field, so every
 * constructor call resets it for all instances, and the last one constructed decides which file
 * the others use. Reads rebuild the whole list from disk on each call. CriaNovoTemplate appends a
 * template with fixed placeholder options and GravaConteudo replaces one template's content; both
 * save the file immediately.
 */
using Logic.GestocOnline.Model.Configuracoes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Logic.Auxiliar
{
    public class TemplatesEmailFilial_Logic
    {
        private static string caminhoFicheiro = "";

        #region CTOR

        /// <summary>
        /// Construtor da Class
        /// </summary>
        public TemplatesEmailFilial_Logic()
        {
            caminhoFicheiro = System.Web.HttpContext.Current.Server.MapPath("~/Configuracoes/Templates/TemplatesEmailFilial.xml");
        }

        public TemplatesEmailFilial_Logic(string caminho)
        {
            caminhoFicheiro = caminho;

        }
        #endregion


        #region METODOS PUBLICOS

        public List<TemplatesEmailFilial_Model> DevolveTodosOsRegistos()
        {
            XDocument xDoc = XDocument.Load(caminhoFicheiro);
            List<TemplatesEmailFilial_Model> lista = new List<TemplatesEmailFilial_Model>();
            TemplatesEmailFilial_Model template;
            XDocument xdoc2 = XDocument.Parse(System.IO.File.ReadAllText(caminhoFicheiro));
            var elements = xdoc2.Elements();
            // Elements() yields the root, so this takes the template children of the root whatever
            // it is named. A template missing any of the four attributes or children makes .Value
            // throw.
            foreach (var item in elements.Elements("template"))
            {
                template = new TemplatesEmailFilial_Model();
                template.Id = item.Attribute("id").Value;
                template.Origem = item.Attribute("origem").Value.ToString();
                template.Opcoes = item.Element("opcoes").Value;
                template.Conteudo = item.Element("conteudo").Value;
                lista.Add(template);

            }
            return lista;
        }


        public TemplatesEmailFilial_Model DevolveRegistoUnico(string idTemplate)
        {
            // Reloads the file and matches Id by ordinal string equality. Returns null when no
            // template has that id, and the first match when ids repeat.
            return DevolveTodosOsRegistos().FirstOrDefault(p => p.Id == idTemplate);
        }


        /// <summary>
        /// No check for an existing id is made, so calling this twice adds two templates with the
        /// same id, and DevolveRegistoUnico will then return the first.
        /// </summary>
        public void CriaNovoTemplate(string idTemplate)
        {

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(caminhoFicheiro);
            System.Xml.XmlNode xnRoot = doc.DocumentElement;
            System.Xml.XmlElement xe1 = doc.CreateElement("template");
            xe1.SetAttribute("id", idTemplate);
            xe1.SetAttribute("origem", "Assinatura");
            xnRoot.AppendChild(xe1);
            System.Xml.XmlElement xeOpcoes = doc.CreateElement("opcoes");
            string opcoes = "";
            opcoes += "<br />##NOMEFUNCIONARIO## - Nome Funcionario";
            opcoes += "\r\n<br />##EMAILFUNCIONARIO## - Email Funcionario";
            opcoes += "\r\n<br />##CONTACTOFUNCIONARIO##- Telefone Funcionario";
            xeOpcoes.InnerText = opcoes;
            xe1.AppendChild(xeOpcoes);
            System.Xml.XmlElement xeconteudo = doc.CreateElement("conteudo");
            xe1.AppendChild(xeconteudo);
            doc.Save(caminhoFicheiro);
        }

        public void GravaConteudo(string idTemplate, string conteudo)
        {
            var doc = XDocument.Load(caminhoFicheiro);
            var query = from el in doc.Element("templates").Elements("template")
                        where el.Attribute("id").Value == idTemplate
                        select el;
            if (conteudo == null)
            {
                conteudo = "";
            }
            // A null content is stored as an empty string. An unknown id makes FirstOrDefault
            // return null and this line throw.
            query.FirstOrDefault().Element("conteudo").Value = conteudo;
            doc.Save(caminhoFicheiro);
        }
        #endregion

    }
}
