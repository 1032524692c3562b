/*
 * Records drawer movements and numbers each new one from its document type's counters.
 * AdicionaRegisto loads the tbCCCliDocumentos record for the movement's teDocumento_Tipo and takes
 * the next number, either for the movement's branch or from the document's global counter. It
 * writes the updated counters back, and only then gives the movement that number and an inCodigo
 * before inserting it. The connection value kept in con is shared with the tbCCCliDocumentos_Logic
 * it creates. Reads of movements and of the last movement use the tbGavetaMovimentos.sql path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;
using Model.Zensazo;
using Dal.Gestoc;

namespace Logic.Zensazo
{
    public class tbGaveta_Movimentos_Logic
    {
        /// <summary>
        /// This initializer runs before either constructor body, so even the constructor that takes
        /// a connection value needs a current HTTP request.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");

        private readonly tbGaveta_Movimentos_Dal tbGavetaMovimentosDal;
        /// <summary>
        /// The value is kept so that AdicionaRegisto can build its tbCCCliDocumentos_Logic with the
        /// same connection value as this class's DAL.
        /// </summary>
        private string con = "";

        public tbGaveta_Movimentos_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbGavetaMovimentosDal = new tbGaveta_Movimentos_Dal(con);
        }

        public tbGaveta_Movimentos_Logic(string con)
        {
            this.con = con;
            tbGavetaMovimentosDal = new tbGaveta_Movimentos_Dal(con);
        }
        public List<tbGaveta_Movimentos_Model> DevolveRegistos(int inCodigo, string teDocumento_Tipo, int inDocumento_Numero, int inFilial, DateTime? dhData, int byOperador, DateTime? dhDataInicio, DateTime? dhDataFim)
        {
            string fich = pastaFicheirosSql + "tbGavetaMovimentos.sql";
            return tbGavetaMovimentosDal.DevolveRegistos(inCodigo, teDocumento_Tipo, inDocumento_Numero, inFilial, dhData, byOperador, dhDataInicio, dhDataFim, fich);
        }

        public bool AdicionaRegisto(tbGaveta_Movimentos_Model modelo, out string saiMensagem)
        {
            tbCCCliDocumentos_Logic tbCccliDocumentosLogic = new tbCCCliDocumentos_Logic(con);
            saiMensagem = "";

            List<tbCCCliDocumentos_Model> modelTbCCCliDocumentos = tbCccliDocumentosLogic.DevolveRegistos(modelo.teDocumento_Tipo);

            // An unknown document type or a null result ends the insert with false and an empty
            // message, before any counter changes.
            if (modelTbCCCliDocumentos == null || !modelTbCCCliDocumentos.Any())
                return false;

            tbCCCliDocumentos_Model tbCCCliDocumentos = modelTbCCCliDocumentos.First();
            int numerador = 0;
            // The field holds each branch followed by its counter twice, for example
            // "1;40;40;2;17;17". For branch 2, IndexOf gives 3, so the counter is at index 4 and
            // the new number is 18.
            string[] filiais_numeradores = tbCCCliDocumentos.teFiliais_Numeradores.Split(';');
            int iNumerador = Array.IndexOf(filiais_numeradores, modelo.inFilial.ToString()) + 1;
            // When the branch is absent or is the last element there is no counter after it, so the
            // document's global inNumerador plus one is used instead.
            if (iNumerador > 0 && filiais_numeradores.Count() > iNumerador) numerador = Int32.Parse(filiais_numeradores[iNumerador]) + 1;
            else numerador = tbCCCliDocumentos.inNumerador + 1;


            // This value is overwritten by the out argument of the AlteraRegisto call below.
            saiMensagem = "tbCCCliHistorico_Model.AlteraNumeradores";
            // Both counter slots after the branch receive the new number. The global inNumerador
            // and teNumExterno are set to it whichever source it came from.
            if (iNumerador > 0)
            {
                filiais_numeradores[iNumerador] = numerador.ToString();
                filiais_numeradores[iNumerador + 1] = numerador.ToString();
            }
            tbCCCliDocumentos.inNumerador = numerador;
            tbCCCliDocumentos.teNumExterno = numerador.ToString();

            // Rejoins the parts with ';' and drops the trailing separator. For example, parts
            // 1,40,40,2,18,18 give "1;40;40;2;18;18".
            string teFiliaisNumeradores = "";
            foreach (string filial in filiais_numeradores)
            {
                teFiliaisNumeradores += filial + ";";
            }
            teFiliaisNumeradores = teFiliaisNumeradores.Substring(0, teFiliaisNumeradores.Length - 1);
            tbCCCliDocumentos.teFiliais_Numeradores = teFiliaisNumeradores;
            // The counters are saved before the movement is inserted; if saving fails, the
            // movement is not added.
            bool resultadoAltera = tbCccliDocumentosLogic.AlteraRegisto(tbCCCliDocumentos, out saiMensagem);

            if (!resultadoAltera)
                return false;

            // For example, with branch 2 at counter 17, the movement gets inDocumento_Numero 18.
            modelo.inDocumento_Numero = tbCCCliDocumentos.inNumerador;
            // The DAL's GetMaxInCodigo result is assigned directly as inCodigo.
            modelo.inCodigo = GetMaxInCodigo();
            return tbGavetaMovimentosDal.AdicionaRegisto(modelo, ref saiMensagem);
        }

        public tbGaveta_Movimentos_Model DevolveUltimoMovimento(int inFilial, int caixa, int operador)
        {
            string fich = pastaFicheirosSql + "tbGavetaMovimentos.sql";
            return tbGavetaMovimentosDal.DevolveUltimoMovimento(inFilial, caixa, operador, fich);
        }

        public int GetMaxInCodigo()
        {
            return tbGavetaMovimentosDal.GetMaxInCodigo();
        }

        public bool AlteraRegisto(tbGaveta_Movimentos_Model modelo, out string saiMensagem)
        {
            return tbGavetaMovimentosDal.AlteraRegisto(modelo, out saiMensagem);
        }
    }
}
