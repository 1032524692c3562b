/*
 * Searches, inserts and updates proposals in tbViatura_Propostas. The search runs a SQL file with
 * many optional filters and paging, while the insert and update are inline. On update a proposal
 * is located by its document type and number, not by a generated code.
 */
using System;
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Gestoc
{
    public class tbViatura_Propostas_Dal
    {
        private readonly string con;

        public tbViatura_Propostas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// inCodigo is the proposal's number. Zeros, empty texts and DateTime.MinValue filter nothing.
        /// </summary>
        public List<tbViatura_Propostas_Model> DevolveRegistos(int inCodigo, string teDocumento_Tipo, int inEstado, string ficheiroSql, int numeroPagina, int numeroRegistos,
            DateTime dataInicio, DateTime dataFim, string teClienteNome, string teClienteContribuinte, string teClienteContacto, int inMarcaProposta, int inModeloProposta,
            int inSerieProposta, int byFilial, int byVendedor)
        {
            // Each DateTime.MinValue becomes a null parameter and each null text an empty one;
            // numeroPagina and numeroRegistos go to Paginacao as plain ints, not as nullable
            // values like in the other paged searches.
            return BaseDados.DevolveLista<tbViatura_Propostas_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("teDocumento_Tipo", teDocumento_Tipo ?? ""), ("inEstado", inEstado),
                    ("dataInicio", dataInicio == DateTime.MinValue ? (object)null : dataInicio), ("dataFim", dataFim == DateTime.MinValue ? (object)null : dataFim),
                    ("teClienteNome", teClienteNome ?? ""), ("teClienteContribuinte", teClienteContribuinte ?? ""), ("teClienteContacto", teClienteContacto ?? ""),
                    ("inMarcaProposta", inMarcaProposta), ("inModeloProposta", inModeloProposta), ("inSerieProposta", inSerieProposta), ("byFilial", byFilial),
                    ("byVendedor", byVendedor)).Paginacao(numeroPagina, numeroRegistos));
        }

        public bool NovaViatura_Propostas(tbViatura_Propostas_Model modelo, out string saiMensagem)
        {
            // Calls Escreve with no not-found message and returns only its bool, with no new code;
            // the caller supplies the document type and number.
            return BaseDados.Escreve(con, "INSERT INTO tbViatura_Propostas (teDocumento_Tipo, inDocumento_Numero, inEstado, dhData, teCliente_Nome, teCliente_Contribuinte, " +
                "teCliente_Contacto, inMarca, inModelo, inSerie, byFilial, byVendedor) VALUES (@teDocumento_Tipo, @inDocumento_Numero, @inEstado, @dhData, @teCliente_Nome, " +
                "@teCliente_Contribuinte, @teCliente_Contacto, @inMarca, @inModelo, @inSerie, @byFilial, @byVendedor)", BaseDados.Parametros(modelo), out saiMensagem);
        }

        public bool AtualizaViatura_Propostas(tbViatura_Propostas_Model modelo, out string saiMensagem)
        {
            // teDocumento_Tipo and inDocumento_Numero only locate the row and are never changed by
            // this update; every other listed column is replaced from the model.
            return BaseDados.Escreve(con, "UPDATE tbViatura_Propostas SET inEstado = @inEstado, dhData = @dhData, teCliente_Nome = @teCliente_Nome, " +
                "teCliente_Contribuinte = @teCliente_Contribuinte, teCliente_Contacto = @teCliente_Contacto, inMarca = @inMarca, inModelo = @inModelo, inSerie = @inSerie, " +
                "byFilial = @byFilial, byVendedor = @byVendedor WHERE teDocumento_Tipo = @teDocumento_Tipo AND inDocumento_Numero = @inDocumento_Numero",
                BaseDados.Parametros(modelo), out saiMensagem, "Proposta inexistente: " + modelo.teDocumento_Tipo + " " + modelo.inDocumento_Numero);
        }
    }
}
