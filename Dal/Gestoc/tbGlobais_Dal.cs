/*
 * Reads and updates rows of tbGlobais, each a teDesignacao with its teValor, both through inline
 * statements keyed by the designation.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Gestoc
{
    public class tbGlobais_Dal
    {
        private readonly string con;

        public tbGlobais_Dal(string con)
        {
            this.con = con;
        }

        public List<tbGlobais_Model> DevolveRegistos(string designacao)
        {
            return BaseDados.DevolveLista<tbGlobais_Model>(con, "SELECT teDesignacao, teValor FROM tbGlobais WHERE teDesignacao = @designacao",
                BaseDados.Parametros(("designacao", designacao)));
        }

        public bool AlteraRegisto(tbGlobais_Model model)
        {
            // Gives true only when the update touched at least one row; no message is passed back.
            return BaseDados.Executa(con, "UPDATE tbGlobais SET teValor = @teValor WHERE teDesignacao = @teDesignacao", BaseDados.Parametros(model)) > 0;
        }
    }
}
