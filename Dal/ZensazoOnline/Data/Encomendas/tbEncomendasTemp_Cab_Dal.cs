/*
 * Data access for basket headers in tbEncomendasTemp_Cab, with every call using the one connection
 * string given at construction. Listing runs a query loaded from a caller-named SQL file with five
 * filters. Creating inserts a header taken from a model and hands back the new id. Deleting
 * removes one header by id. Both writes go through BaseDados, and on failure they keep the message
 * BaseDados returned.
 */
using System.Collections.Generic;
using Dal.ZensazoOnline.Model.Encomendas;

namespace Dal.ZensazoOnline.Data.Encomendas.Classes
{
    /// <summary>
    /// The headers of the portal's order baskets: one per user, client, warehouse and document type.
    /// Writes answer "OK" in saiMensagem when done.
    /// </summary>
    public class tbEncomendasTemp_Cab_Dal
    {
        private readonly string con;

        public tbEncomendasTemp_Cab_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// 0 and empty texts leave their filter open.
        /// </summary>
        public List<tbEncomendasTemp_Cab_Model> DevolveRegistos(int idCabecalho, int idCliente, int idArmazem, string utilizador, string tipoDocumento, string ficheiroSql)
        {
            // Null user or document-type texts are sent as empty strings.
            return BaseDados.DevolveLista<tbEncomendasTemp_Cab_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("idCabecalho", idCabecalho),
                ("idCliente", idCliente), ("idArmazem", idArmazem), ("utilizador", utilizador ?? ""), ("tipoDocumento", tipoDocumento ?? "")));
        }

        /// <summary>
        /// Id is not in the column list; saiId receives the id that BaseDados.EscreveNovo reports
        /// for the inserted row.
        /// </summary>
        public bool NovoCabecalho(tbEncomendasTemp_Cab_Model cabecalho, out int saiId, out string saiMensagem)
        {
            bool feito = BaseDados.EscreveNovo(con, "INSERT INTO tbEncomendasTemp_Cab (Utilizador, IdCliente, TipoDocumento, Nome, Morada, LocalidadePostal, CodigoPostal, Nif, IdTipo, IdVendedor, IdArmazem) " +
                "VALUES (@Utilizador, @IdCliente, @TipoDocumento, @Nome, @Morada, @LocalidadePostal, @CodigoPostal, @Nif, @IdTipo, @IdVendedor, @IdArmazem)",
                BaseDados.Parametros(cabecalho), out saiId, out saiMensagem);
            if (feito) saiMensagem = "OK";
            return feito;
        }

        public bool ApagaRegisto(int idCabecalho, out string saiMensagem)
        {
            // The last argument is passed to BaseDados.Escreve as the text for a header id that
            // does not exist.
            bool feito = BaseDados.Escreve(con, "DELETE FROM tbEncomendasTemp_Cab WHERE Id = @idCabecalho", BaseDados.Parametros(("idCabecalho", idCabecalho)),
                out saiMensagem, "O cabeçalho " + idCabecalho + " não existe.");
            if (feito) saiMensagem = "OK";
            return feito;
        }
    }
}
