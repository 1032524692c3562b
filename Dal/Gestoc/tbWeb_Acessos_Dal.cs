/*
 * Grants and revokes an operator's access to an application, one row per pair in tbWeb_Acessos.
 * The list query is inline and sorted by application, then operator. Insert and delete address a
 * row by both values.
 */
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbWeb_Acessos_Dal
    {
        private readonly string con;

        public tbWeb_Acessos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Operator 0 and application 0 filter nothing.
        /// </summary>
        public List<tbWeb_Acessos_Model> DevolveRegistos(int byOperador, int inAplicacao)
        {
            // A 0 filter makes its clause true for every row, so DevolveRegistos(5, 0) lists every
            // application of operator 5.
            return BaseDados.DevolveLista<tbWeb_Acessos_Model>(con,
                "SELECT inAplicacao, byOperador FROM tbWeb_Acessos WHERE (@byOperador = 0 OR byOperador = @byOperador) " +
                "AND (@inAplicacao = 0 OR inAplicacao = @inAplicacao) ORDER BY inAplicacao, byOperador",
                BaseDados.Parametros(("byOperador", byOperador), ("inAplicacao", inAplicacao)));
        }

        public bool InsereRegisto(int inAplicacao, int byOperador, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "INSERT INTO tbWeb_Acessos (inAplicacao, byOperador) VALUES (@inAplicacao, @byOperador)",
                BaseDados.Parametros(("inAplicacao", inAplicacao), ("byOperador", byOperador)), out saiMensagem);
        }

        public bool ApagaRegisto(int inAplicacao, int byOperador, out string saiMensagem)
        {
            // Both keys must match; application 3 with operator 12 gives "Acesso inexistente:
            // 3/12".
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_Acessos WHERE inAplicacao = @inAplicacao AND byOperador = @byOperador",
                BaseDados.Parametros(("inAplicacao", inAplicacao), ("byOperador", byOperador)), out saiMensagem,
                "Acesso inexistente: " + inAplicacao + "/" + byOperador);
        }
    }
}
