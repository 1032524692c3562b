using System;
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbCCCliDocumentos_Dal
    {
        private readonly string con;

        public tbCCCliDocumentos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The three readings share tbCCCliDocumentos.sql; @consulta picks what differs. An empty code lists every type.
        /// </summary>
        private List<tbCCCliDocumentos_Model> Devolve(string teCodigo, string consulta, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbCCCliDocumentos_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("teCodigo", teCodigo ?? ""), ("consulta", consulta)));
        }

        public List<tbCCCliDocumentos_Model> DevolveRegistos(string teCodigo, string ficheiroSql)
        {
            return Devolve(teCodigo, "Registos", ficheiroSql);
        }

        public List<tbCCCliDocumentos_Model> DevolveRegistosNumeradores(string teCodigo, string ficheiroSql)
        {
            return Devolve(teCodigo, "Numeradores", ficheiroSql);
        }

        public List<tbCCCliDocumentos_Model> DevolveRegistosIntegracaoInterna(string teCodigo, string ficheiroSql)
        {
            return Devolve(teCodigo, "IntegracaoInterna", ficheiroSql);
        }

        /// <summary>
        /// Takes the type's lock when it is free (then false: not locked by anyone else); true when another
        /// document holds it. An unknown code is not locked.
        /// </summary>
        public bool ValidaDocumentoBloqueado(string codigo)
        {
            var parametros = BaseDados.Parametros(("codigo", codigo));
            if (BaseDados.Executa(con, "UPDATE tbCCCliDocumentos SET loBloqueado = 1 WHERE teCodigo = @codigo AND loBloqueado = 0", parametros) > 0)
                return false;
            return Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbCCCliDocumentos WHERE teCodigo = @codigo", parametros)) > 0;
        }

        public bool DesbloqueiaDocumento(string codigo)
        {
            return BaseDados.Executa(con, "UPDATE tbCCCliDocumentos SET loBloqueado = 0 WHERE teCodigo = @codigo", BaseDados.Parametros(("codigo", codigo))) > 0;
        }

        public List<string> GetTiposDocumentoPorNivel(int nivel)
        {
            return BaseDados.DevolveLista<tbCCCliDocumentos_Model>(con, "SELECT teCodigo FROM tbCCCliDocumentos WHERE byTipo = @nivel ORDER BY teCodigo",
                BaseDados.Parametros(("nivel", nivel))).Select(d => d.teCodigo).ToList();
        }

        /// <summary>
        /// The level is the type's byTipo; -1 for an unknown code.
        /// </summary>
        public int DevolveNivelDocumento_PorCodigo(string teCodigo)
        {
            var nivel = BaseDados.Escalar(con, "SELECT byTipo FROM tbCCCliDocumentos WHERE teCodigo = @teCodigo", BaseDados.Parametros(("teCodigo", teCodigo)));
            return nivel == null ? -1 : Convert.ToInt32(nivel);
        }

        /// <summary>
        /// The counter update ends the step that ValidaDocumentoBloqueado locked: it also releases the type.
        /// </summary>
        public bool AlteraRegisto(tbCCCliDocumentos_Model modelo, out string saiMensagem)
        {
            var colunas = typeof(tbCCCliDocumentos_Model).GetProperties().Where(p => p.Name != "teCodigo").Select(p => p.Name + " = @" + p.Name);
            return BaseDados.Escreve(con, "UPDATE tbCCCliDocumentos SET " + string.Join(", ", colunas) + ", loBloqueado = 0 WHERE teCodigo = @teCodigo", BaseDados.Parametros(modelo), out saiMensagem,
                "Tipo de documento inexistente: " + modelo.teCodigo);
        }
    }
}
