using System;
using System.Collections.Generic;
using Model.Agenda;

namespace Dal.Agenda
{
    public class AgendaTempos_Dal
    {
        private readonly string con;

        public AgendaTempos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Zeros, empty texts and DateTime.MinValue filter nothing; pesquisa matches the employee's name or the document type in part.
        /// </summary>
        public List<Agenda_Tempos_Model> DevolveRegistos(int byFilial, DateTime dhInicio, DateTime dhFim, string pesquisa, int inFuncionario,
            int inDocumento_Numero, string teDocumento_Tipo, int pagina, int registosPPagina, string ficheiroSql)
        {
            return BaseDados.DevolveLista<Agenda_Tempos_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("byFilial", byFilial), ("dhInicio", dhInicio == DateTime.MinValue ? (object)null : dhInicio),
                    ("dhFim", dhFim == DateTime.MinValue ? (object)null : dhFim), ("pesquisa", pesquisa ?? ""), ("inFuncionario", inFuncionario),
                    ("inDocumento_Numero", inDocumento_Numero), ("teDocumento_Tipo", teDocumento_Tipo ?? "")).Paginacao(pagina, registosPPagina));
        }

        /// <summary>
        /// The same records with the document number given as text (empty or not a number filters nothing).
        /// </summary>
        public List<Agenda_Tempos_Model> DevolveRegistosOcupacoes(int byFilial, DateTime dhInicio, DateTime dhFim, string pesquisa, int inFuncionario,
            string inDocumento_Numero, string teDocumento_Tipo, int pagina, int registosPPagina, string ficheiroSql)
        {
            int.TryParse(inDocumento_Numero, out int numero);
            return DevolveRegistos(byFilial, dhInicio, dhFim, pesquisa, inFuncionario, numero, teDocumento_Tipo, pagina, registosPPagina, ficheiroSql);
        }
    }
}
