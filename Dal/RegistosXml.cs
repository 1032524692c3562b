using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Dal
{
    /// <summary>
    /// Records kept as elements of one XML file, one attribute per property, found by their Id.
    /// </summary>
    public abstract class RegistosXml<T> where T : new()
    {
        private readonly string elemento;

        protected RegistosXml(string elemento)
        {
            this.elemento = elemento;
        }

        private static T ParaModelo(XElement e)
        {
            var registo = new T();
            foreach (var p in typeof(T).GetProperties())
                if (e.Attribute(p.Name) != null) p.SetValue(registo, (string)e.Attribute(p.Name));
            return registo;
        }

        private static string Id(object registo)
        {
            return (string)typeof(T).GetProperty("Id").GetValue(registo);
        }

        public List<T> DevolveRegistos(string ficheiro)
        {
            return XDocument.Load(ficheiro).Root.Elements(elemento).Select(ParaModelo).ToList();
        }

        /// <summary>
        /// The records whose Id contains the given text.
        /// </summary>
        public List<T> DevolveRegistos(string ficheiro, string id)
        {
            return DevolveRegistos(ficheiro).Where(r => Id(r).Contains(id ?? "")).ToList();
        }

        /// <summary>
        /// An unknown id gives an empty record, never null.
        /// </summary>
        public T DevolveRegistoUnico(string ficheiro, string id)
        {
            return DevolveRegistos(ficheiro).FirstOrDefault(r => Id(r) == id) ?? new T();
        }

        /// <summary>
        /// False when no record has the model's Id.
        /// </summary>
        public bool AlteraRegisto(string ficheiro, T model)
        {
            var documento = XDocument.Load(ficheiro);
            var e = documento.Root.Elements(elemento).FirstOrDefault(x => (string)x.Attribute("Id") == Id(model));
            if (e == null) return false;
            foreach (var p in typeof(T).GetProperties()) e.SetAttributeValue(p.Name, p.GetValue(model) ?? "");
            documento.Save(ficheiro);
            return true;
        }

        public bool AdicionaRegisto(string ficheiro, T model)
        {
            var documento = XDocument.Load(ficheiro);
            documento.Root.Add(new XElement(elemento, typeof(T).GetProperties().Select(p => new XAttribute(p.Name, p.GetValue(model) ?? ""))));
            documento.Save(ficheiro);
            return true;
        }
    }
}
