/*
 * Keeps the lines of a temporary order header, numbered per header by IdLinha. Reading runs a SQL
 * file with the header id and a list of line numbers. Adding works out the next number with a
 * scalar query before the insert. Change and removal address a line by header and number. Every
 * write goes through Ok, which replaces the message with "OK" on success and leaves the database's
 * message on failure.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.ZensazoOnline.Model.Encomendas;

namespace Dal.GestocOnline.Data.Encomendas.Classes
{
    /// <summary>
    /// The lines of a portal order basket (a temporary order header). Writes answer "OK" in saiMensagem when done.
    /// </summary>
    public class tbEncomendasTemp_Lin_Dal
    {
        private readonly string con;

        public tbEncomendasTemp_Lin_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The header's lines; with line numbers given (null or empty for all), only those.
        /// </summary>
        public List<tbEncomendasTemp_Lin_Model> DevolveRegistos(int idCabecalho, int?[] numeroLinhas, string ficheiroSql)
        {
            // Nulls are dropped, so {3, null, 7} becomes "3,7" for @linhas, and a null or empty
            // array becomes "".
            var linhas = (numeroLinhas ?? new int?[0]).Where(n => n.HasValue).Select(n => n.Value).ToList();
            return BaseDados.DevolveLista<tbEncomendasTemp_Lin_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("idCabecalho", idCabecalho), ("linhas", string.Join(",", linhas))));
        }

        /// <summary>
        /// Adds the line as the header's next line number.
        /// </summary>
        public bool NovaLinha(tbEncomendasTemp_Lin_Model linha, out string saiMensagem)
        {
            // novaLinha is put in the dictionary as null beside the model's values; the next line
            // overwrites it with the number.
            var parametros = BaseDados.Parametros(linha, ("novaLinha", null));
            parametros["novaLinha"] = System.Convert.ToInt32(BaseDados.Escalar(con, "SELECT COALESCE(MAX(IdLinha), 0) + 1 FROM tbEncomendasTemp_Lin WHERE IdEncomendasTemp_Cab = @IdEncomendasTemp_Cab", parametros));
            // The row takes @novaLinha, not the model's own IdLinha.
            return Ok(BaseDados.Escreve(con, "INSERT INTO tbEncomendasTemp_Lin (IdEncomendasTemp_Cab, IdLinha, IdProduto, IdProdutoAssociado, Referencia, Referencia2, Designacao, IdArmazem, Quantidade, PrecoUni, PrecoUniDescontado, PrecoUniComIva, DscCliente, TotalDscClienteUni, TotalDscCliente, DscPrimeiro, TotalPrimeiroDscUni, TotalPrimeiroDsc, DscSegundo, TotalDscSegundoUni, TotalDscSegundo, DscTerceiro, TotalDscTerceiroUni, TotalDscTerceiro, DscQuarto, TotalDscQuartoUni, TotalDscQuarto, DscQuinto, TotalDscQuintoUni, TotalDscQuinto, TotalIliquido, PercentagemDescontosLin, PercentagemDescontosTot, TotalDescontos, TotalLiquido, TaxaIva, TotalIvaUn, TotalIva, Total, Matricula, Peso, Diversos, PrecoCompra, DescCompra) VALUES (@IdEncomendasTemp_Cab, @novaLinha, @IdProduto, @IdProdutoAssociado, @Referencia, @Referencia2, @Designacao, @IdArmazem, @Quantidade, @PrecoUni, @PrecoUniDescontado, @PrecoUniComIva, @DscCliente, @TotalDscClienteUni, @TotalDscCliente, @DscPrimeiro, @TotalPrimeiroDscUni, @TotalPrimeiroDsc, @DscSegundo, @TotalDscSegundoUni, @TotalDscSegundo, @DscTerceiro, @TotalDscTerceiroUni, @TotalDscTerceiro, @DscQuarto, @TotalDscQuartoUni, @TotalDscQuarto, @DscQuinto, @TotalDscQuintoUni, @TotalDscQuinto, @TotalIliquido, @PercentagemDescontosLin, @PercentagemDescontosTot, @TotalDescontos, @TotalLiquido, @TaxaIva, @TotalIvaUn, @TotalIva, @Total, @Matricula, @Peso, @Diversos, @PrecoCompra, @DescCompra)", parametros, out saiMensagem), ref saiMensagem);
        }

        public bool AlteraLinha(tbEncomendasTemp_Lin_Model linha, out string saiMensagem)
        {
            // Every price and discount column is rewritten from the model. The header id and line
            // number pick the row and are not changed.
            return Ok(BaseDados.Escreve(con, "UPDATE tbEncomendasTemp_Lin SET IdProduto = @IdProduto, IdProdutoAssociado = @IdProdutoAssociado, Referencia = @Referencia, Referencia2 = @Referencia2, Designacao = @Designacao, IdArmazem = @IdArmazem, Quantidade = @Quantidade, PrecoUni = @PrecoUni, PrecoUniDescontado = @PrecoUniDescontado, PrecoUniComIva = @PrecoUniComIva, DscCliente = @DscCliente, TotalDscClienteUni = @TotalDscClienteUni, TotalDscCliente = @TotalDscCliente, DscPrimeiro = @DscPrimeiro, TotalPrimeiroDscUni = @TotalPrimeiroDscUni, TotalPrimeiroDsc = @TotalPrimeiroDsc, DscSegundo = @DscSegundo, TotalDscSegundoUni = @TotalDscSegundoUni, TotalDscSegundo = @TotalDscSegundo, DscTerceiro = @DscTerceiro, TotalDscTerceiroUni = @TotalDscTerceiroUni, TotalDscTerceiro = @TotalDscTerceiro, DscQuarto = @DscQuarto, TotalDscQuartoUni = @TotalDscQuartoUni, TotalDscQuarto = @TotalDscQuarto, DscQuinto = @DscQuinto, TotalDscQuintoUni = @TotalDscQuintoUni, TotalDscQuinto = @TotalDscQuinto, TotalIliquido = @TotalIliquido, PercentagemDescontosLin = @PercentagemDescontosLin, PercentagemDescontosTot = @PercentagemDescontosTot, TotalDescontos = @TotalDescontos, TotalLiquido = @TotalLiquido, TaxaIva = @TaxaIva, TotalIvaUn = @TotalIvaUn, TotalIva = @TotalIva, Total = @Total, Matricula = @Matricula, Peso = @Peso, Diversos = @Diversos, PrecoCompra = @PrecoCompra, DescCompra = @DescCompra WHERE IdEncomendasTemp_Cab = @IdEncomendasTemp_Cab AND IdLinha = @IdLinha",
                BaseDados.Parametros(linha), out saiMensagem, "A linha " + linha.IdLinha + " não existe."), ref saiMensagem);
        }

        public bool RemoveLinha(int idCabecalho, int idLinha, out string saiMensagem)
        {
            return Ok(BaseDados.Escreve(con, "DELETE FROM tbEncomendasTemp_Lin WHERE IdEncomendasTemp_Cab = @idCabecalho AND IdLinha = @idLinha",
                BaseDados.Parametros(("idCabecalho", idCabecalho), ("idLinha", idLinha)), out saiMensagem, "A linha " + idLinha + " não existe."), ref saiMensagem);
        }

        /// <summary>
        /// By the time this runs, Escreve has already set saiMensagem through out, because C#
        /// evaluates arguments left to right. ref lets this method keep that message or replace it.
        /// </summary>
        private static bool Ok(bool feito, ref string saiMensagem)
        {
            if (feito) saiMensagem = "OK";
            return feito;
        }
    }
}
