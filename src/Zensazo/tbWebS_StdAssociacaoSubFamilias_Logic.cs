using System.Collections.Generic;
using Model.Gestoc;
using Dal.Gestoc;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;

namespace Logic.Zensazo
{
    /// <summary>
    /// Define as operações referentes ao objeto <see cref="Model.Gestoc.tbWebS_StdAssociacaoSubFamilias_Model"/>.
    /// </summary>
    public class tbWebS_StdAssociacaoSubFamilias_Logic
    {
        /// <summary>
        /// Data access object bound to the connection string chosen in the constructor. All public
        /// methods delegate to it unchanged.
        /// </summary>
        private readonly tbWebS_StdAssociacaoSubFamilias_Dal tbWebSStdAssociacaoSubFamiliasDal;
        /// <summary>
        /// Resolved through HttpContext.Current when the instance is built, so this class can only
        /// be created inside an ASP.NET request. Elsewhere the context is null and construction
        /// throws.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");
        private string con = "";

        /// <summary>
        /// Construtor base da classe.
        /// </summary>
        public tbWebS_StdAssociacaoSubFamilias_Logic()
        {
            // Reads the Gestoc connection string from the configuration table each time an
            // instance is created, so a changed setting applies to the next instance without a
            // restart.
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbWebSStdAssociacaoSubFamiliasDal = new tbWebS_StdAssociacaoSubFamilias_Dal(con);
        }
        /// <summary>
        /// Lets the caller supply the connection, skipping the configuration lookup. The
        /// HttpContext requirement of the field initializer still applies.
        /// </summary>
        public tbWebS_StdAssociacaoSubFamilias_Logic(string con)
        {
            this.con = con;
            tbWebSStdAssociacaoSubFamiliasDal = new tbWebS_StdAssociacaoSubFamilias_Dal(con);
        }

        /// <summary>
        /// Devolve os registos correspondentes à pesquisa efetuada ao gestão comercial (Gestoc), retorna um <see cref="tbWebS_StdAssociacaoSubFamilias_Model"/> se for apenas um registo correspondente.
        /// </summary>
        /// <param name="inFamilia"></param>
        /// <param name="inSubFamilia"></param>
        /// <returns></returns>
        public tbWebS_StdAssociacaoSubFamilias_Model DevolveRegisto(int inFamilia, int inSubFamilia)
        {
            // Looks up by the family and subfamily pair. The result for no match or several
            // matches is decided by the data layer.
            return tbWebSStdAssociacaoSubFamiliasDal.DevolveRegisto(inFamilia, inSubFamilia);
        } // Fim do DevolveRegisto

        /// <summary>
        /// Devolve os registos correspondentes à pesquisa efetuada, retorna um <see cref="List{tbWebS_StdAssociacaoSubFamilias_Model}"/>.
        /// </summary>
        /// <param name="inSubFamiliaStd"></param>
        /// <param name="inFamilia"></param>
        /// <param name="inSubFamilia"></param>
        /// <returns></returns>
        public List<tbWebS_StdAssociacaoSubFamilias_Model> DevolveRegistos(int inSubFamiliaStd, int inFamilia, int inSubFamilia)
        {
            // All three codes are passed through as filters. How a zero value is treated is left
            // to the data layer.
            return tbWebSStdAssociacaoSubFamiliasDal.DevolveRegistos(inSubFamiliaStd, inFamilia, inSubFamilia);
        } // Fim do DevolveRegistos

        /// <summary>
        /// Adiciona um registo à tabela, o método retorna um <see cref="bool"/> a indicar se a operação foi concluída com sucesso ou não.
        /// </summary>
        /// <param name="modelo">Objeto <see cref="tbWebS_StdAssociacaoSubFamilias_Model"/> com os valores a inserir na tabela.</param>
        /// <param name="saiMensagem"></param>
        /// <returns></returns>
        public bool AdicionaRegisto(tbWebS_StdAssociacaoSubFamilias_Model modelo, out string saiMensagem)
        {
            // The outcome is reported through the return value and the message, so callers should
            // check both.
            return tbWebSStdAssociacaoSubFamiliasDal.AdicionaRegisto(modelo, out saiMensagem);
        } // Adiciona registo

        /// <summary>
        /// Remove um ou mais registos à tabela de acordo com a informação passada como parâmetro, o método retorna um <see cref="bool"/> a indicar se a operação foi concluída com sucesso ou não.
        /// </summary>
        /// <param name="inSubFamiliaStd"></param>
        /// <param name="inFamilia"></param>
        /// <param name="inSubFamilia"></param>
        /// <param name="saiMensagem"></param>
        /// <returns></returns>
        public bool ApagaRegisto(int inSubFamiliaStd, int inFamilia, int inSubFamilia, out string saiMensagem)
        {
            // May remove several links at once, because the delete is keyed on the three codes
            // together.
            return tbWebSStdAssociacaoSubFamiliasDal.ApagaRegisto(inSubFamiliaStd, inFamilia, inSubFamilia, out saiMensagem);
        } // Apaga registo
    }
}
