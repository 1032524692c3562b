/*
 * Reads and writes periods in tbPeriodos, each made of a description, a start date and an end
 * date. The read runs a caller-named SQL file with inCodigo. The insert, update and delete are
 * inline SQL through BaseDados, taking their values from the model or the code.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbPeriodos_Dal
    {
        private readonly string con;

        public tbPeriodos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0 brings every row.
        /// </summary>
        public List<tbPeriodos_Model> DevolveRegistos(int inCodigo, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbPeriodos_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("inCodigo", inCodigo)));
        }

        /// <summary>
        /// The new code, or 0 with the reason in saiMensagem.
        /// </summary>
        public int AdicionaRegisto(tbPeriodos_Model model, out string saiMensagem)
        {
            // Only the description and the two dates are inserted. The new inCodigo comes back
            // through codigo, and the return value of EscreveNovo is dropped.
            BaseDados.EscreveNovo(con, "INSERT INTO tbPeriodos (teDescricao, dhData_Inicio, dhData_Fim) VALUES (@teDescricao, @dhData_Inicio, @dhData_Fim)", BaseDados.Parametros(model), out int codigo, out saiMensagem);
            return codigo;
        }

        public bool AtualizaRegisto(tbPeriodos_Model model, out string saiMensagem)
        {
            // The dates are written exactly as the model holds them, with the not-found message
            // naming model.inCodigo.
            return BaseDados.Escreve(con, "UPDATE tbPeriodos SET teDescricao = @teDescricao, dhData_Inicio = @dhData_Inicio, dhData_Fim = @dhData_Fim WHERE inCodigo = @inCodigo", BaseDados.Parametros(model), out saiMensagem,
                "O período " + model.inCodigo + " não existe.");
        }

        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbPeriodos WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", inCodigo)), out saiMensagem,
                "O período " + inCodigo + " não existe.");
        }
    }
}
