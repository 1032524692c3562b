using System;
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbTempos_Dal
    {
        private readonly string con;

        public tbTempos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The worker's times that touch the days from dataIni to dataFim; worker 0, DateTime.MinValue, an empty type and
        /// number 0 filter nothing; tempoAtivo keeps only the times still open.
        /// </summary>
        public List<tbTempos_Model> DevolveRegisto(int idOperador, DateTime dataIni, DateTime dataFim, string tipoDocumento, int numeroDocumento, bool tempoAtivo, string ficheiroSql)
        {
            return Devolve(idOperador, dataIni, dataFim, DateTime.MinValue, DateTime.MinValue, tipoDocumento, numeroDocumento, tempoAtivo, ficheiroSql);
        }

        /// <summary>
        /// As DevolveRegisto, but keeps the times that start on the days from dataIni to dataFim.
        /// </summary>
        public List<tbTempos_Model> DevolveRegistoByDataInicio(int idOperador, DateTime dataIni, DateTime dataFim, string tipoDocumento, int numeroDocumento, bool tempoAtivo, string ficheiroSql)
        {
            return Devolve(idOperador, DateTime.MinValue, DateTime.MinValue, dataIni, dataFim, tipoDocumento, numeroDocumento, tempoAtivo, ficheiroSql);
        }

        private List<tbTempos_Model> Devolve(int idOperador, DateTime dataIni, DateTime dataFim, DateTime inicioDe, DateTime inicioAte, string tipoDocumento, int numeroDocumento, bool tempoAtivo, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbTempos_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("idOperador", idOperador), ("tipoDocumento", tipoDocumento ?? ""), ("numeroDocumento", numeroDocumento), ("tempoAtivo", tempoAtivo),
                    ("dataIni", Data(dataIni)), ("dataFim", Data(dataFim)), ("inicioDe", Data(inicioDe)), ("inicioAte", Data(inicioAte))));
        }

        private static object Data(DateTime data)
        {
            return data == DateTime.MinValue ? (object)null : data;
        }

        public bool AdicionaRegisto(tbTempos_Model modelo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "INSERT INTO tbTempos (inFuncionario, dhInicio, dhFim, teDocumento_Tipo, inDocumento_Numero, inOcupacao) " +
                "VALUES (@inFuncionario, @dhInicio, @dhFim, COALESCE(@teDocumento_Tipo, ''), @inDocumento_Numero, @inOcupacao)", BaseDados.Parametros(modelo), out saiMensagem);
        }

        /// <summary>
        /// Changes the time; a dhFim closes it at that moment, null leaves its end as it is.
        /// </summary>
        public bool AlteraRegisto(tbTempos_Model modelo, DateTime? dhFim, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "UPDATE tbTempos SET inFuncionario = @inFuncionario, dhInicio = @dhInicio, dhFim = COALESCE(@fecho, dhFim), " +
                "teDocumento_Tipo = COALESCE(@teDocumento_Tipo, ''), inDocumento_Numero = @inDocumento_Numero, inOcupacao = @inOcupacao WHERE inCodigo = @inCodigo",
                BaseDados.Parametros(modelo, ("fecho", dhFim)), out saiMensagem, "O tempo " + modelo.inCodigo + " não existe.");
        }
    }
}
