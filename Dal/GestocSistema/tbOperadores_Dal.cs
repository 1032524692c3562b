using System.Collections.Generic;
using System.Linq;
using Model.GestocSistema;

namespace Dal.GestocSistema
{
    public class tbOperadores_Dal
    {
        private readonly string con;

        public tbOperadores_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// An empty name and number or code 0 filter nothing.
        /// </summary>
        public List<tbOperadores_Model> DevolveRegistos(string nome, int byNumero, int byCodigo, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbOperadores_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("nome", nome ?? ""), ("byNumero", byNumero), ("byCodigo", byCodigo)));
        }

        /// <summary>
        /// The operator whose password matches (by name, or by password alone with ignoraNome); the admin
        /// password, when it is checked, opens any named operator. Null when nothing matches.
        /// </summary>
        public tbOperadores_Model DevolveRegistoValidaLogin(string teNome, string password, string senhaAdministrador, string ficheiroSql, bool validaPasswordAdmin, bool ignoraNome)
        {
            var operadores = BaseDados.DevolveLista<tbOperadores_ModelSenha>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("nome", ignoraNome ? "" : teNome ?? ""), ("byNumero", 0), ("byCodigo", 0)));
            var admin = validaPasswordAdmin && !ignoraNome && !string.IsNullOrEmpty(senhaAdministrador) && password == senhaAdministrador;
            return operadores.FirstOrDefault(o => admin || o.teSenha == password);
        }

        public bool ValidaSenhaOperador(int byNumero, string password, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbOperadores_ModelSenha>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("nome", ""), ("byNumero", byNumero), ("byCodigo", 0))).Any(o => byNumero > 0 && o.teSenha == password);
        }

        public DadosEmailOperadorModel DevolveDadosEmailOperador(int byNumero)
        {
            return BaseDados.DevolveLista<DadosEmailOperadorModel>(con, "SELECT teNome, teMail FROM tbOperadores WHERE byNumero = @byNumero",
                BaseDados.Parametros(("byNumero", byNumero))).FirstOrDefault();
        }

        /// <summary>
        /// The names in the order of the numbers given; unknown numbers are left out.
        /// </summary>
        public List<string> DevolveNomeOperador(List<int> numerosOperadores)
        {
            var operadores = BaseDados.DevolveLista<tbOperadores_Model>(con, "SELECT byNumero, teNome FROM tbOperadores WHERE FIND_IN_SET(byNumero, @numeros)",
                BaseDados.Parametros(("numeros", string.Join(",", numerosOperadores))));
            return numerosOperadores.Select(n => operadores.FirstOrDefault(o => o.byNumero == n)?.teNome).Where(n => n != null).ToList();
        }

        private class tbOperadores_ModelSenha : tbOperadores_Model
        {
            public string teSenha { get; set; }
        }
    }
}
