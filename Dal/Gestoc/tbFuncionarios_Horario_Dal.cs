/*
 * Reads an employee's tbFuncionarios_Horario rows through a SQL file and inserts or updates single
 * rows, each holding the employee, byDia_Semana, dhInicio and dhFim.
 */
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbFuncionarios_Horario_Dal
    {
        private readonly string con;

        public tbFuncionarios_Horario_Dal(string con)
        {
            this.con = con;
        }

        public List<tbFuncionarios_Horario_Model> DevolveRegistos(int idFuncionario, string ficheiroSql)
        {
            // idFuncionario is the only parameter; the file's query decides whether 0 means every
            // employee.
            return BaseDados.DevolveLista<tbFuncionarios_Horario_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("idFuncionario", idFuncionario)));
        }

        /// <summary>
        /// The new code, or 0 with the reason in saiMensagem.
        /// </summary>
        public int AdicionaRegisto(tbFuncionarios_Horario_Model model, out string saiMensagem)
        {
            // The generated code comes back through the out value; EscreveNovo's bool is dropped,
            // so 0 is the sign of failure.
            BaseDados.EscreveNovo(con, "INSERT INTO tbFuncionarios_Horario (inFuncionario, byDia_Semana, dhInicio, dhFim) VALUES (@inFuncionario, @byDia_Semana, @dhInicio, @dhFim)",
                BaseDados.Parametros(model), out int codigo, out saiMensagem);
            return codigo;
        }

        public bool AlteraRegisto(tbFuncionarios_Horario_Model model, out string saiMensagem)
        {
            // Every column, the employee included, is overwritten from the model, so a partly
            // filled model writes its default values over the stored ones.
            return BaseDados.Escreve(con, "UPDATE tbFuncionarios_Horario SET inFuncionario = @inFuncionario, byDia_Semana = @byDia_Semana, dhInicio = @dhInicio, dhFim = @dhFim " +
                "WHERE inCodigo = @inCodigo", BaseDados.Parametros(model), out saiMensagem, "O horário " + model.inCodigo + " não existe.");
        }
    }
}
