/*
 * Reads, inserts and deletes vehicle warranties, each tying a plate to a warranty entity, a
 * policy, and a start and end date. The insert returns only success, not the new code, and the
 * delete needs just the model's inCodigo.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbViaturas_Garantias_Dal
    {
        private readonly string con;

        public tbViaturas_Garantias_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// An empty designation brings every warranty.
        /// </summary>
        public List<tbViaturas_Garantias_Model> DevolveRegistos(string teEntidadeGarantiaDesignacao, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbViaturas_Garantias_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("teEntidadeGarantiaDesignacao", teEntidadeGarantiaDesignacao ?? "")));
        }

        public bool InsereRegisto(tbViaturas_Garantias_Model modelo, out string saiMensagem)
        {
            // Five columns are named, and inCodigo is not among them. Because Escreve is used, the
            // new code is not returned.
            return BaseDados.Escreve(con, "INSERT INTO tbViaturas_Garantias (teMatricula, teEntidadeGarantiaDesignacao, teApolice, dhData_Inicio, dhData_Fim) " +
                "VALUES (@teMatricula, @teEntidadeGarantiaDesignacao, @teApolice, @dhData_Inicio, @dhData_Fim)", BaseDados.Parametros(modelo), out saiMensagem);
        }

        public bool ApagaRegisto(tbViaturas_Garantias_Model modelo, out string saiMensagem)
        {
            // Only inCodigo is read from the model, so the other fields do not have to be set.
            return BaseDados.Escreve(con, "DELETE FROM tbViaturas_Garantias WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", modelo.inCodigo)),
                out saiMensagem, "Garantia inexistente: " + modelo.inCodigo);
        }
    }
}
