/*
 * Reads, inserts and deletes access rows for a pair of operator and application. The work goes
 * through a Dal whose connection string is either the configured Global_ConnectionGestoc value or
 * one given to the constructor. Unlike its sibling classes, it keeps no SQL folder field.
 */
using System.Collections.Generic;
using Model.Gestoc;

namespace Logic.Zensazo
{
    public class tbWeb_Acessos_Logic
    {
        private Dal.Gestoc.tbWeb_Acessos_Dal tbWebAcessosDal;

        public tbWeb_Acessos_Logic()
        {
            tbWebAcessosDal = new Dal.Gestoc.tbWeb_Acessos_Dal(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        }

        public tbWeb_Acessos_Logic(string con)
        {
            tbWebAcessosDal = new Dal.Gestoc.tbWeb_Acessos_Dal(con);
        }

        public List<tbWeb_Acessos_Model> DevolveRegistos(int byOperador, int inAplicacao)
        {
            return tbWebAcessosDal.DevolveRegistos(byOperador, inAplicacao);
        }

        /// <summary>
        /// Insert and delete take the application before the operator, while the read above takes
        /// the operator first.
        /// </summary>
        public bool InsereRegisto(int inAplicacao, int byOperador, out string saiMensagem)
        {
            return tbWebAcessosDal.InsereRegisto(inAplicacao, byOperador, out saiMensagem);
        }

        public bool ApagaRegisto(int inAplicacao, int byOperador, out string saiMensagem)
        {
            return tbWebAcessosDal.ApagaRegisto(inAplicacao, byOperador, out saiMensagem);
        }
    }
}
