using System.Collections.Generic;
using Dal.Gestoc;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;

namespace Logic.Zensazo
{
    /// <summary>
    /// Business layer for product catalogues. Every operation is a direct pass-through to
    /// tbWebS_CatalogosArtigos_Dal.
    /// </summary>
    public class tbWebS_CatalogosArtigos_Logic
    {
        private readonly tbWebS_CatalogosArtigos_Dal tbWebSCatalogosArtigosDal;
        /// <summary>
        /// Evaluated from HttpContext.Current at construction, so instances can only be created
        /// during a web request.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");
        private string con = "";

        /// <summary>
        /// Construtor base da classe.
        /// </summary>
        public tbWebS_CatalogosArtigos_Logic()
        {
            // The connection string comes from the "Global_ConnectionGestoc" configuration entry
            // and is read again for every new instance.
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbWebSCatalogosArtigosDal = new tbWebS_CatalogosArtigos_Dal(con);
        }
        /// <summary>
        /// Uses the given connection instead of the configured one. The web request requirement
        /// still holds.
        /// </summary>
        public tbWebS_CatalogosArtigos_Logic(string con)
        {
            this.con = con;
            tbWebSCatalogosArtigosDal = new tbWebS_CatalogosArtigos_Dal(con);
        }

        /// <summary>
        /// Devolve os registos correspondentes ao código passado como parâmetro, retorna uma <see cref="List{tbWebS_CatalogosArtigos_Model}"/>.
        /// </summary>
        /// <param name="id">Id do registo a ser obtido.</param>
        /// <returns>Retorna uma <see cref="List{tbWebS_CatalogosArtigos_Model}"/>.</returns>
        public List<tbWebS_CatalogosArtigos_Model> DevolveRegistos(int id)
        {
            // Although it takes a single id, this returns a list, so callers must handle an empty
            // result or several rows.
            return tbWebSCatalogosArtigosDal.DevolveRegisto(id);
        } // Fim do DevolveRegisto

        /// <summary>
        /// Devolve todos os registos, retorna uma <see cref="List{tbWebS_CatalogosArtigos_Model}"/>.
        /// </summary>
        /// <returns>Retorna uma <see cref="List{tbWebS_CatalogosArtigos_Model}"/>.</returns>
        public List<tbWebS_CatalogosArtigos_Model> DevolveRegistos()
        {
            // The overload with no arguments returns the whole catalogue table.
            return tbWebSCatalogosArtigosDal.DevolveRegisto();
        } // Fim do DevolveRegisto

        /// <summary>
        /// Devolve os registos correspondentes à pesquisa efetuada, retorna um <see cref="List{tbWebS_CatalogosArtigos_Model}"/>.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<tbWebS_CatalogosArtigos_Model> DevolveRegistos(List<int> id)
        {
            // Takes a set of ids in one call instead of one query per id.
            return tbWebSCatalogosArtigosDal.DevolveRegisto(id);
        } // Fim do DevolveRegistos

        /// <summary>
        /// Adiciona um registo à tabela, o método retorna um <see cref="bool"/> a indicar se a operação foi concluída com sucesso ou não.
        /// </summary>
        /// <param name="model">Objeto <see cref="tbWebS_CatalogosArtigos_Model"/> com os valores a inserir na tabela.</param>
        /// <param name="saiMensagem"></param>
        /// <returns></returns>
        public bool AdicionaRegisto(tbWebS_CatalogosArtigos_Model model, out string saiMensagem)
        {
            // The success flag and the message come straight from the data layer. No validation
            // happens here.
            return tbWebSCatalogosArtigosDal.AdicionaRegisto(model, out saiMensagem);
        } // Adiciona registo

        /// <summary>
        /// Atualiza o registo passado como parâmetro na tabela, o método retorna um <see cref="bool"/> a indicar se a operação foi concluída com sucesso ou não.
        /// </summary>
        /// <param name="model">Objeto <see cref="tbWebS_CatalogosArtigos_Model"/> com os valores a inserir na tabela.</param>
        /// <param name="saiMensagem"></param>
        /// <returns></returns>
        public bool AtualizaRegisto(tbWebS_CatalogosArtigos_Model model, out string saiMensagem)
        {
            // Updates the record identified inside the model. There is no separate key argument.
            return tbWebSCatalogosArtigosDal.AtualizaRegisto(model, out saiMensagem);
        } // Atualiza registo

        /// <summary>
        /// Apaga o registo selecionado na tabela, o método retorna um <see cref="bool"/> a indicar se a operação foi concluída com sucesso ou não.
        /// </summary>
        /// <param name="inCodigo"></param>
        /// <param name="saiMensagem"></param>
        /// <returns></returns>
        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            // Deletes by catalogue code. The message explains a false result.
            return tbWebSCatalogosArtigosDal.ApagaRegisto(inCodigo, out saiMensagem);
        } // Apaga registo

        /// <summary>
        /// Returns the list of values for the first catalogue field, for use as the first level of
        /// a selection.
        /// </summary>
        public List<string> DevolveCampo1()
        {
            return tbWebSCatalogosArtigosDal.DevolveCampo1();
        }
        /// <summary>
        /// Returns the second field's values for a given first field value, for use as the
        /// dependent second level.
        /// </summary>
        public List<string> DevolveCampo2(string campo1)
        {
            return tbWebSCatalogosArtigosDal.DevolveCampo2(campo1);
        }
    }
}
