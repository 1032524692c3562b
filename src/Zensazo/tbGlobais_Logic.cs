/*
 * Reads and updates tbGlobais records through a tbGlobais_Dal created from either the
 * Global_ConnectionGestoc configuration value or a value passed by the caller. It uses no SQL file
 * path, and the constructor taking a connection value reads no HttpContext. AlteraRegisto reports
 * only success, with no message.
 */
using System.Collections.Generic;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using Dal.Gestoc;

namespace Logic.Zensazo
{
    public class tbGlobais_Logic
    {
        private readonly tbGlobais_Dal tbGlobaisDal;
        private readonly Configuracoes_Logic configuracoesLogic;
        private string con = "";

        public tbGlobais_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbGlobaisDal = new tbGlobais_Dal(con);
        }

        public tbGlobais_Logic(string con)
        {
            this.con = con;
            tbGlobaisDal = new tbGlobais_Dal(con);
        }

        public List<tbGlobais_Model> DevolveRegistos(string designacao)
        {
            return tbGlobaisDal.DevolveRegistos(designacao);
        }

        public bool AlteraRegisto(tbGlobais_Model model)
        {
            return tbGlobaisDal.AlteraRegisto(model);
        }
    }
}
