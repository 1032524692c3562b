// Stands in for Crystal Reports' ReportDocument (SAP runtime, not served). It renders nothing: Load only checks that
// the .rpt file exists (and throws if not), SetParameterValue keeps the values, and ExportToDisk/ExportToStream write
// a small placeholder PDF (through iTextSharp) holding the template's file name and the parameters given.
using CrystalDecisions.Shared;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Collections.Generic;
using System.IO;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument
    {
        private string ficheiro;
        private readonly List<KeyValuePair<string, object>> parametros = new List<KeyValuePair<string, object>>();

        public void Load(string filename)
        {
            if (!File.Exists(filename))
                throw new FileNotFoundException("Load report failed.", filename);
            ficheiro = filename;
        }

        public void SetParameterValue(string name, object val)
        {
            parametros.RemoveAll(p => p.Key == name);
            parametros.Add(new KeyValuePair<string, object>(name, val));
        }

        public void ExportToDisk(ExportFormatType formatType, string fileName)
        {
            using (var saida = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                Escreve(saida);
        }

        public Stream ExportToStream(ExportFormatType formatType)
        {
            var saida = new MemoryStream();
            Escreve(saida);
            return new MemoryStream(saida.ToArray());
        }

        public void Close()
        {
            ficheiro = null;
            parametros.Clear();
        }

        private void Escreve(Stream saida)
        {
            var documento = new Document();
            PdfWriter.GetInstance(documento, saida);
            documento.Open();
            documento.Add(new Paragraph(Path.GetFileName(ficheiro)));
            foreach (var p in parametros)
                documento.Add(new Paragraph(p.Key + ": " + p.Value));
            documento.Close();
        }
    }
}
