using Dal.GestocOnline.Data.Rapel.Classes;
using Logic.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.GestocOnline.Model.Rapel;
using Logic.GestocOnline.Translate.Rapel;
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Logic.GestocOnline.Data.Rapel.Classes
{

    /// <summary>
    ///  Classe de logistica que controla o Rapel
    /// </summary>
    public class RapelLogic : Interfaces.IRapelLogic
    {

        /// <summary>
        /// Logistica que permite consultar as configurações na BD.
        /// </summary>
        private readonly Configuracoes_Logic configuracoesLogic = new Configuracoes_Logic();

        /// <summary>
        /// String com o diretorio onde estão guardados os SQL's
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Gestoc_Online/");

        /// <summary>
        /// String contendo a connection string para efetuar as querys
        /// </summary>
        private string con = "";

        /// <summary>
        /// Construtor vazio que permite efetuar todas as operações de logistica do rapel
        /// </summary>
        public RapelLogic()
        {
            // The connection string comes from the "Global_ConnectionGestoc" configuration record;
            // every logic object built below in this class reuses it, so all rebate lookups hit
            // the same database.
            con = configuracoesLogic.DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
        }

        /// <summary>
        /// Construtor que permite efetuar todas as operações de logistica do rapel
        /// </summary>
        /// <param name="con">Connection string</param>
        public RapelLogic(string con)
        {
            // No check is made on the value passed in; an empty string is stored as is and only
            // fails when a query runs.
            this.con = con;
        }

        /// <summary>
        /// Método que pesquisa os registos do rapel de acordo com o seu ID e que esteja ativo ou não.
        /// </summary>
        /// <param name="inEntidade">Contém o ID da Entidade para passar em excepção</param>
        /// <param name="teTipoEntidade">Contém o código do tipo de entidade a devolver registos</param>
        /// <param name="dataInicio">Data de inicio para os registos que queremos devolver.</param>
        /// <param name="dataFim">Data de fim para os registos que queremos devolver.</param>
        /// <returns>Devolve uma lista de Rapel</returns>
        public List<RapelModel> DevolveRegistos(int inEntidade, string teTipoEntidade, DateTime dataInicio, DateTime dataFim)
        {
            List<RapelModel> toReturn = new List<RapelModel>();

            RapelDal rapelDal = new RapelDal(con);
            tbRapel_Logic tbRapelLogic = new tbRapel_Logic(con);
            tbRapel_Excecao_Logic rapel_ExcluirLogic = new tbRapel_Excecao_Logic(con);

            // The path is built from the folder that already ends in a slash, so the result holds
            // a doubled separator before the file name; the file is read by the data layer, not
            // here.
            string pastaServidor = pastaFicheirosSql + "//Rapel.sql";

            tbMarcas_Logic tbMarcasLogic = new tbMarcas_Logic(con);
            tbFamilias_Logic tbFamiliasLogic = new tbFamilias_Logic(con);
            tbSubFamilias_Logic tbSubFamiliasLogic = new tbSubFamilias_Logic(con);
            tbArtigos_Grupos_Logic tbArtigos_Grupos_Logic = new tbArtigos_Grupos_Logic(con);

            tbClientes_Logic clientesLogic = new tbClientes_Logic(con);
            // The customer is looked up first because its code and category drive the rebate
            // search; if no customer matches, cliente is null and the next statements throw.
            var cliente = clientesLogic.DevolveRegistos("", inEntidade, "", null, null, null, null, "", "", null, null).FirstOrDefault();

            List<tbRapel_Model> rapelModel = new List<tbRapel_Model>();

            // Rebates are fetched by the customer's code, not by inEntidade, and limited to the
            // given entity type and date range.
            rapelModel.AddRange(tbRapelLogic.DevolveTodos(0, teTipoEntidade, cliente.inCodigo, "", dataInicio, dataFim));
            // The query can return the same rebate several times, one row per joined detail;
            // grouping by inCodigo keeps one row per rebate and takes every other field from its
            // first row, so rows of a group must agree on those fields.
            rapelModel = rapelModel.GroupBy(x => x.inCodigo).Select(x => new tbRapel_Model
            {
                inCodigo = x.Key,
                dhData_Fim = x.First().dhData_Fim,
                inArtigo_Grupo = x.First().inArtigo_Grupo,
                inEntidade = x.First().inEntidade,
                inFamilia = x.First().inFamilia,
                inMarca = x.First().inMarca,
                inSubFamilia = x.First().inSubFamilia,
                moPercentagem_Devolucao = x.First().moPercentagem_Devolucao,
                moTotal_Compras = x.First().moTotal_Compras,
                dhData_Inicio = x.First().dhData_Inicio,
                moTotal_Quantidade = x.First().moTotal_Quantidade,
                teCategoria = x.First().teCategoria,
                teEntidade_Tipo = x.First().teEntidade_Tipo,
                teNome = x.First().teNome,
                moTotal_Compras_Maximo = x.First().moTotal_Compras_Maximo,
                moTotal_Quantidade_Maximo = x.First().moTotal_Quantidade_Maximo,
            }).ToList();

            // A rebate applies when it names this customer directly or targets the customer's
            // category; with no such rebate an empty list is returned.
            if (rapelModel.Any(x => x.inEntidade == inEntidade || x.teCategoria == cliente.teCategoria))
            {
                foreach (var gestocRapel in rapelModel.Where(x => x.inEntidade == inEntidade || x.teCategoria == cliente.teCategoria).ToList())
                {
                    // The exceptions of each rebate are loaded so the accumulated totals leave out
                    // what is excluded from that rebate.
                    var excecao = rapel_ExcluirLogic.DevolveTodos(0, gestocRapel.inCodigo);

                    // Totals are computed over the rebate's own period and its article group,
                    // family, subfamily and brand filters, for this customer only.
                    var rapelData = rapelDal.DevolveAcumuladoRapel(gestocRapel.dhData_Inicio, gestocRapel.dhData_Fim, gestocRapel.inArtigo_Grupo, gestocRapel.inFamilia, gestocRapel.inSubFamilia, gestocRapel.inMarca, inEntidade, excecao, pastaServidor);

                    // Ativo is true only while the current time lies within the rebate's start and
                    // end dates, both ends included; for example a rebate from 1 to 31 of a month
                    // is active on the 31st but not on the next day.
                    var toAdd = new RapelModel
                    {
                        IdRapel = gestocRapel.inCodigo,
                        NomeRapel = gestocRapel.teNome,
                        DataInicio = gestocRapel.dhData_Inicio,
                        DataFim = gestocRapel.dhData_Fim,
                        ObjetivoCompras = gestocRapel.moTotal_Compras,
                        ObjetivoQuantidade = gestocRapel.moTotal_Quantidade,
                        ObjetivoComprasMaximo = gestocRapel.moTotal_Compras_Maximo,
                        ObjetivoQuantidadeMaximo = gestocRapel.moTotal_Quantidade_Maximo,
                        PercentagemDevolucao = gestocRapel.moPercentagem_Devolucao,
                        Valor = rapelData.ValorRapel,
                        Quantidade = rapelData.QuantidadeRapel,
                        Ativo = (DateTime.Now >= gestocRapel.dhData_Inicio && DateTime.Now <= gestocRapel.dhData_Fim),
                        IdArtigoGrupo = gestocRapel.inArtigo_Grupo,
                        IdFamilia = gestocRapel.inFamilia,
                        IdSubFamilia = gestocRapel.inSubFamilia,
                        IdMarca = gestocRapel.inMarca
                    };

                    // Each filter id above zero is resolved to its description; an id of zero
                    // means the filter is unused and the name stays unset. A lookup that finds no
                    // row throws on FirstOrDefault().teDescricao.
                    if (toAdd.IdArtigoGrupo > 0)
                        toAdd.NomeGrupoArtigo = tbArtigos_Grupos_Logic.DevolveRegistos(toAdd.IdArtigoGrupo, "", null, null).FirstOrDefault().teDescricao;
                    if (toAdd.IdFamilia > 0)
                        toAdd.NomeFamilia = tbFamiliasLogic.DevolveRegistos("", toAdd.IdFamilia, null, null, out int inTotalRegistos).FirstOrDefault().teDescricao;
                    // The subfamily is searched within its family, so the family id is passed
                    // along with it.
                    if (toAdd.IdSubFamilia > 0)
                        toAdd.NomeSubFamilia = tbSubFamiliasLogic.DevolveRegistos(toAdd.IdSubFamilia, "", toAdd.IdFamilia, null, null, out int inTotalespostas).FirstOrDefault().teDescricao;
                    if (toAdd.IdMarca > 0)
                        toAdd.NomeMarca = tbMarcasLogic.DevolveRegistos("", toAdd.IdMarca, null, null, null).FirstOrDefault().teDescricao;

                    toReturn.Add(toAdd);
                }
            }

            return toReturn;
        }

        /// <summary>
        /// Método que pesquisa os registos do rapel detalhado de acordo com o seu ID e que esteja ativo ou não.
        /// </summary>
        /// <param name="idRapel">Contém o ID do rapel em questão.</param>
        /// <param name="idCliente">Contém o ID do Cliente para passar em excepção</param>
        /// <param name="pagina">Número da página que quermos mostrar no grid.</param>
        /// <param name="nRegistos">Número de regsitos que queremos mostrar no grid.</param>
        /// <returns>Devolve uma lista com os detalhes do rapel</returns>
        public List<RapelDetaheModel> DevolveRegistosDetalhados(int idRapel, int idCliente, int pagina, int nRegistos)
        {
            // The detail query lives in a separate SQL file from the summary query used by
            // DevolveRegistos.
            string pastaServidor = pastaFicheirosSql + "//RapelDetalhe.sql";

            tbRapel_Logic tbRapelLogic = new tbRapel_Logic(con);
            // If no rebate has this id, rapelModel is null and reading its dates below throws.
            var rapelModel = tbRapelLogic.DevolveTodos(idRapel, "", 0, "", DateTime.MinValue, DateTime.MinValue).FirstOrDefault();
            tbRapel_Excecao_Logic rapel_ExcluirLogic = new tbRapel_Excecao_Logic(con);
            var excecao = rapel_ExcluirLogic.DevolveTodos(0, idRapel);

            RapelDal rapelDal = new RapelDal(con);

            // The detail uses the same filters and exceptions as the summary, plus paging by page
            // number and page size.
            var pendentesCliente = Translates.ToLogicObject(rapelDal.DevolveDetalhesRapel(rapelModel.dhData_Inicio, rapelModel.dhData_Fim, rapelModel.inArtigo_Grupo, rapelModel.inFamilia, rapelModel.inSubFamilia, rapelModel.inMarca, idCliente, pagina, nRegistos, excecao, pastaServidor).ToList());

            return pendentesCliente;
        }
    }
}
