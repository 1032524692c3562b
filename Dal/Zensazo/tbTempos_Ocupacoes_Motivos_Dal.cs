/*
 * Keeps the reasons attached to each occupation: a read from a SQL file by occupation, plus fixed
 * insert, update and delete statements bound by name from the model or from the code.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbTempos_Ocupacoes_Motivos_Dal
    {
        private readonly string con;

        public tbTempos_Ocupacoes_Motivos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The reasons of an occupation; 0 brings every reason.
        /// </summary>
        public List<tbTempos_Ocupacoes_Motivos_Model> DevolveRegistos(int inOcupacao, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbTempos_Ocupacoes_Motivos_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("inOcupacao", inOcupacao)));
        }

        /// <summary>
        /// The new code, or 0 with the reason in saiMensagem.
        /// </summary>
        public int AdicionaRegisto(tbTempos_Ocupacoes_Motivos_Model model, out string saiMensagem)
        {
            // The bool from EscreveNovo is dropped; only the key it writes to codigo is returned,
            // so callers tell success from failure by that value alone.
            BaseDados.EscreveNovo(con, "INSERT INTO tbTempos_Ocupacoes_Motivos (inOcupacao, teDescricao) VALUES (@inOcupacao, @teDescricao)", BaseDados.Parametros(model), out int codigo, out saiMensagem);
            return codigo;
        }

        public bool AlteraRegisto(tbTempos_Ocupacoes_Motivos_Model model, out string saiMensagem)
        {
            // The update can move a reason to another occupation, because inOcupacao is among the
            // SET columns.
            return BaseDados.Escreve(con, "UPDATE tbTempos_Ocupacoes_Motivos SET inOcupacao = @inOcupacao, teDescricao = @teDescricao WHERE inCodigo = @inCodigo", BaseDados.Parametros(model), out saiMensagem,
                "O motivo " + model.inCodigo + " não existe.");
        }

        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            // ApagaRegisto and AlteraRegisto pass the same text, e.g. 'O motivo 3 não existe.' for
            // code 3.
            return BaseDados.Escreve(con, "DELETE FROM tbTempos_Ocupacoes_Motivos WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", inCodigo)), out saiMensagem,
                "O motivo " + inCodigo + " não existe.");
        }
    }
}
