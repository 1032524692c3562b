using System;
using System.Collections.Generic;
using System.Web;
using System.IO;

namespace Logic.Auxiliar
{
    /// <summary>
    /// The folder is resolved when the class is constructed, so an active HTTP request is needed at
    /// that point.
    /// </summary>
    public class Relatorios_Logic
    {
        readonly string pastaFicheiros = HttpContext.Current.Server.MapPath("~/Reports/");

        /// <summary>
        /// Devolve relatórios de um tipo de documento, se existirem. 
        /// </summary>
        public List<Tuple<string, string>> DevolveRelatorios(string tipoDocumento)
        {
            // Criar objeto para guardar templates e as suas localizações

            List<Tuple<string, string>> ret = new List<Tuple<string, string>>();

            // Obter ficheiros na pasta Reports
            DirectoryInfo d = new DirectoryInfo(pastaFicheiros);
            // The type is used as a name prefix: "FT" matches "FT_A4.rpt" but not "FTX.rpt".
            FileInfo[] Files = d.GetFiles(tipoDocumento + "_*.rpt");

            // Iterar sobre os ficheiros
            foreach (FileInfo file in Files)
            {
                // Guardar nome do ficheiro
                string nomeFicheiro = "";
                nomeFicheiro = file.Name;

                // Guardar localização do ficheiro
                string localizacaoFicheiro = "";
                localizacaoFicheiro = file.DirectoryName;
                // Adicionar objeto a coleção
                Tuple<string, string> ficheiro = Tuple.Create(nomeFicheiro, localizacaoFicheiro);
                ret.Add(ficheiro);

            }

            return ret;
        }
    }
}
