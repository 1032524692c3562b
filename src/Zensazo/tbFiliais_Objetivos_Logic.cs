/*
 * Maintains branch objectives through tbFiliais_Objetivos_Dal. Only AdicionaRegisto checks the
 * model before writing; update and delete forward it unchanged, along with the DAL's message.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbFiliais_Objetivos_Logic
    {
        tbFiliais_Objetivos_Dal tbFiliaisObjetivosDal;

        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath(@"~/Querys/Zensazo/");
        public tbFiliais_Objetivos_Logic()
        {
            tbFiliaisObjetivosDal = new tbFiliais_Objetivos_Dal(new Configuracoes_Logic().
                DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        public tbFiliais_Objetivos_Logic(string con)
        {
            tbFiliaisObjetivosDal = new tbFiliais_Objetivos_Dal(con);
        }

        /// <summary>
        /// Returns the list from the DAL's DevolveRegisto, filtered by inCodigo.
        /// </summary>
        public List<tbFiliais_Objetivos_Model> DevolveTodos(int inCodigo)
        {

            var pesquisa = this.pastaFicheirosSql + @"tbFiliais_Objetivos.sql";

            return tbFiliaisObjetivosDal.DevolveRegisto(inCodigo, pesquisa);
        }

        public bool AdicionaRegisto(tbFiliais_Objetivos_Model modelo, out string saiMensagem)
        {
            // Every check appends to the same message, so all missing fields are reported at once.
            // For example, a zero year and a zero month give "Preencha Ano.Preencha Mes.".
            saiMensagem = "";
            if (modelo.byFilial == 0) saiMensagem = saiMensagem + "Preencha Filial.";
            if (modelo.inAno == 0) saiMensagem = saiMensagem + "Preencha Ano.";
            if (modelo.inMes == 0) saiMensagem = saiMensagem + "Preencha Mes.";
            // When family, subfamily, group and brand are all zero, the objective needs a value.
            // When any of them is set, a quantity alone is enough.
            if (modelo.inFamilia == 0 && modelo.inSubfamilia == 0 && modelo.inArtigo_Grupo == 0 && modelo.inMarca == 0)
            {
                if (modelo.moValor == 0) saiMensagem = saiMensagem + "Preencha Valor.";
            }
            else
            {
                if (modelo.moValor == 0 && modelo.nuQuantidade == 0) saiMensagem += "Preencha Valor ou Quantidade";
            }

            // Any message means the check failed and the DAL is not called. Otherwise the message
            // stays empty, and the DAL can set it through ref.
            if (!string.IsNullOrEmpty(saiMensagem)) return false;
            return tbFiliaisObjetivosDal.AdicionaRegisto(modelo, ref saiMensagem);
        }

        public bool AlteraRegisto(tbFiliais_Objetivos_Model modelo, out string saiMensagem)
        {
            return tbFiliaisObjetivosDal.AlteraRegisto(modelo, out saiMensagem);
        }

        public bool ApagaRegisto(tbFiliais_Objetivos_Model modelo, out string saiMensagem)
        {
            return tbFiliaisObjetivosDal.ApagaRegisto(modelo, out saiMensagem);
        }
    }
}
