/*
 * Manages the file records of promotions in tbWeb_Promocoes_Conteudo with a connection given at
 * construction rather than read from the settings. The list query comes from an SQL file, while
 * the writes bind the model's properties by name.
 */
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.PortalOficinasV2
{
    public class PromocoesConteudoDal
    {
        private readonly string con;

        public PromocoesConteudoDal(string con)
        {
            this.con = con;
        }

        public List<PromocoesConteudoModel> DevolveRegistos(int inCodigo, int inPromocao, string ficheiroSql)
        {
            return BaseDados.DevolveLista<PromocoesConteudoModel>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("inCodigo", inCodigo), ("inPromocao", inPromocao)));
        }

        /// <summary>
        /// The new record's id, 0 when the insert fails.
        /// </summary>
        public int AdicionaRegisto(PromocoesConteudoModel modelo, out string saiMensagem)
        {
            // The id comes from EscreveNovo; its bool result is dropped.
            BaseDados.EscreveNovo(con, "INSERT INTO tbWeb_Promocoes_Conteudo (inPromocao, teCaminho) VALUES (@inPromocao, @teCaminho)", BaseDados.Parametros(modelo), out int id, out saiMensagem);
            return id;
        }

        public bool AtualizaRegisto(PromocoesConteudoModel modelo, out string saiMensagem)
        {
            // inPromocao is rewritten too, so an update can move the file to another promotion.
            return BaseDados.Escreve(con, "UPDATE tbWeb_Promocoes_Conteudo SET inPromocao = @inPromocao, teCaminho = @teCaminho WHERE inCodigo = @inCodigo",
                BaseDados.Parametros(modelo), out saiMensagem, "Registo não existe!");
        }

        public bool ApagaRegisto(int inCodigo, int inPromocao, out string saiMensagem)
        {
            // Both keys must match, so a code given with another promotion deletes nothing.
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_Promocoes_Conteudo WHERE inCodigo = @inCodigo AND inPromocao = @inPromocao",
                BaseDados.Parametros(("inCodigo", inCodigo), ("inPromocao", inPromocao)), out saiMensagem, "Registo não existe!");
        }
    }
}
