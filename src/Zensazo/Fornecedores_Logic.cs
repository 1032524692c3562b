using Model.Gestoc;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Logic.Zensazo
{
    /// <summary>
    /// Builds supplier chart data: top-purchase rankings with cycled chart colours, quantitative
    /// and qualitative analyses, and purchase totals. Each query's SQL is read from a file in the
    /// AnaliseGrafica query folder.
    /// </summary>
    public class Fornecedores_Logic
    {
        private readonly Dal.Gestoc.Fornecedores_Dal fornecedoresDal;
        /// <summary>
        /// Field initialisers resolve paths through HttpContext.Current, so constructing this class
        /// outside a web request throws before either constructor body runs.
        /// </summary>
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/AnaliseGrafica/");
        private readonly string ficheiroCoresXml = System.Web.HttpContext.Current.Server.MapPath("~/Configuracoes/Graficos/CoresGraficos.xml");

        /// <summary>
        /// Connection string shared by the DAL created in the constructor and by the analysis DALs
        /// created inside each analysis method.
        /// </summary>
        private string con = "";
        public Fornecedores_Logic()
        {
            // The connection string comes from the "Global_ConnectionGestoc" configuration record
            // on every construction, so a change to that record applies to instances created
            // afterwards.
            con = new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            fornecedoresDal = new Dal.Gestoc.Fornecedores_Dal(con);
        }

        /// <summary>
        /// Lets the caller supply the connection, skipping the configuration lookup for it.
        /// </summary>
        public Fornecedores_Logic(string con)
        {
            this.con = con;
            fornecedoresDal = new Dal.Gestoc.Fornecedores_Dal(con);
        }

        #region Cores
        /// <summary>
        /// Reads the whole colour file on every call, with no caching. A Cor element without a
        /// Backgroung or Border child makes .Value throw NullReferenceException. A file with no Cor
        /// elements returns an empty list.
        /// </summary>
        internal List<Model.AnaliseGrafica.CoresGraficos_Model> ListaCoresXml()
        {
            //Recuperar todas as Cores dos Gráficos do Ficheiro XML
            var xmlGrafico = System.Xml.Linq.XDocument.Load(ficheiroCoresXml);
            return xmlGrafico.Elements("Cores").Elements("Cor").Select(xml => new Model.AnaliseGrafica.CoresGraficos_Model
            {
                Backgroung = xml.Element("Backgroung").Value,
                Border = xml.Element("Border").Value
            }).ToList();
        }
        #endregion //Cores

        #region Métodos

        /// <summary>
        /// Returns the top suppliers by purchases in the current year, with colours assigned in the
        /// order the DAL returns the rows. numeroRegistos is passed to the DAL unchanged.
        /// </summary>
        public List<Model.AnaliseGrafica.FornedoresTop10_Model> TopComprasAnoAtual(int numeroRegistos)
        {
            //Recuperar todas as Cores dos Gráficos
            var cores = ListaCoresXml();

            //Recuperar o Conteúdo do ficheiro de texto onde está o SQL que permite fazer a extracção dos dados
            var filePath = pastaFicheirosSql + "/Fornecedores_Top10Vendas_AnoAtual.sql";

            // The SQL text lives in the file at filePath, so changing the ranking means editing
            // that file, not this method.
            var listaDados = fornecedoresDal.TopComprasAnoAtual(filePath, numeroRegistos);

            //Se o número de cores for inferior aos número de registos , o contador do pais é colocado a 0 para começar as Cores iniciais
            var posicao = 0;
            // Colours are taken in file order and wrap around. With 8 colours and 10 rows, rows 9
            // and 10 reuse colours 1 and 2. If the colour file is empty and at least one row is
            // returned, cores[0] throws.
            foreach (var item in listaDados)
            {
                // The reset happens before indexing, so posicao never reaches cores.Count when it
                // is used.
                if (posicao >= cores.Count())
                    posicao = 0;

                item.GafricoBackgroung = cores[posicao].Backgroung;
                item.GafricoBorder = cores[posicao].Border;

                posicao++;
            }

            return listaDados;
        }

        /// <summary>
        /// Same colour cycling as TopComprasAnoAtual, but it runs the six-month SQL file.
        /// </summary>
        public List<Model.AnaliseGrafica.FornedoresTop10_Model> TopComprasUltimos6Meses(int numeroRegistos)
        {
            //Recuperar todas as Cores dos Gráficos
            var cores = ListaCoresXml();

            //Recuperar o Conteúdo do ficheiro de texto onde está o SQL que permite fazer a extracção dos dados
            var filePath = pastaFicheirosSql + "/Fornecedores_Top10Vendas_Ultimos6meses.sql";

            var listaDados = fornecedoresDal.TopComprasUltimos6Meses(filePath, numeroRegistos);

            //Se o número de cores for inferior aos número de registos , o contador do pais é colocado a 0 para começar as Cores iniciais
            var posicao = 0;
            foreach (var item in listaDados)
            {
                if (posicao >= cores.Count())
                    posicao = 0;

                item.GafricoBackgroung = cores[posicao].Backgroung;
                item.GafricoBorder = cores[posicao].Border;

                posicao++;
            }

            return listaDados;
        }

        /// <summary>
        /// Comparative six-month variant. Rows are coloured in DAL order, with the same wrap-around
        /// rule.
        /// </summary>
        public List<Model.AnaliseGrafica.FornedoresTop10Comparativo_Model> TopComprasUltimos6MesesComparativo(int numeroRegistos)
        {
            //Recuperar todas as Cores dos Gráficos
            var cores = ListaCoresXml();

            //Recuperar o Conteúdo do ficheiro de texto onde está o SQL que permite fazer a extracção dos dados
            var filePath = pastaFicheirosSql + "/Fornecedores_Top10Vendas_Ultimos6mesesComp.sql";

            var listaDados = fornecedoresDal.TopComprasUltimos6MesesComparativo(filePath, numeroRegistos);

            //Se o número de cores for inferior aos número de registos , o contador do pais é colocado a 0 para começar as Cores iniciais
            var posicao = 0;
            foreach (var item in listaDados)
            {
                if (posicao >= cores.Count())
                    posicao = 0;

                item.GafricoBackgroung = cores[posicao].Backgroung;
                item.GafricoBorder = cores[posicao].Border;

                posicao++;
            }

            return listaDados;
        }

        /// <summary>
        /// Permite realizar uma análise Quantitativa ao Fornecedor de acordo com os perfis definidos no file de configurações de acesso à GestAo.<br></br>
        /// A análise é realizada de acordo com a configuração definida no perfil do fornecedor (Grupo/Subgrupo/Marca/Grupo Stock).
        /// </summary>
        /// <param name="idFornecedor">ID da Fornecedork</param>
        /// <param name="tipoAnaliseDescricao">Tipo da Análise</param>
        /// <returns></returns>
        public List<Model.AnaliseGrafica.FornecedoresQuantitativaQualitativa_Model> AnaliseQuantitativa(int idFornecedor, out string tipoAnaliseDescricao)
        {
            // A new configuration reader is created per call, so the analysis settings are read
            // fresh each time. This differs from Clientes_Logic, which reads them once per
            // instance.
            var configuracaoLogic = new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic();
            var analisesFornecedorDAL = new Dal.AnaliseGrafica.FornecedoresQuantitativaQualitativa_Dal(con);
            // Set first so the out parameter holds an empty string when the configured type is not
            // 1 to 4 and an empty list is returned.
            tipoAnaliseDescricao = "";

            string ficheiroSql;

            var campoOrdenacao = configuracaoLogic.DevolveRegistoUnico("PortalVendedores_CampoOrdenacaoAnaliseQuantitativa").Valor;
            var tipoOrdenacao = configuracaoLogic.DevolveRegistoUnico("PortalVendedores_TipoOrdenacaoAnaliseQuantitativa").Valor;
            // int.Parse throws FormatException if the configured analysis type is not a whole
            // number. Only the values 1 to 4 select a query.
            var tipoAnalise = int.Parse(configuracaoLogic.DevolveRegistoUnico("PortalVendedores_TipoAnaliseQuantitativa").Valor);

            ///Obter os Registos
            //Qualitativa por Grupo
            if (tipoAnalise == 1)
            {
                tipoAnaliseDescricao = "Descrição Familia";
                ficheiroSql = pastaFicheirosSql + "/FornecedorFamilia.sql";
            }
            //Qualitativa por Subgrupo
            else if (tipoAnalise == 2)
            {
                tipoAnaliseDescricao = "Descrição Subfamilia";
                ficheiroSql = pastaFicheirosSql + "/FornecedorSubFamilia.sql";
            }
            //Qualitativa por Marca
            else if (tipoAnalise == 3)
            {
                tipoAnaliseDescricao = "Descrição Marca";
                ficheiroSql = pastaFicheirosSql + "/FornecedorMarca.sql";
            }
            //Qualitativa por Grupo de Stock
            else if (tipoAnalise == 4)
            {
                tipoAnaliseDescricao = "Descrição Grupo Artigo";
                ficheiroSql = pastaFicheirosSql + "/FornecedorGrupoArtigo.sql";
            }
            //Nenhuma das Opções apresenta a lista vazia
            else
                return new List<Model.AnaliseGrafica.FornecedoresQuantitativaQualitativa_Model>();

            // true marks this as the quantitative analysis; AnaliseQualitativa passes false with
            // the same SQL files. Sort field and direction come from the quantitative
            // configuration keys.
            return analisesFornecedorDAL.DevolveAnaliseFornecedor(idFornecedor, true, campoOrdenacao, tipoOrdenacao, ficheiroSql);
        }

        /// <summary>
        /// Permite realizar uma análise Qualitativa ao Fornecedor de acordo com os perfis definidos no file de configurações de acesso à GestAo.<br></br>
        /// A análise é realizada de acordo com a configuração definida no perfil do fornecedor (Grupo/Subgrupo/Marca/Grupo Stock).
        /// </summary>
        /// <param name="idFornecedor">ID da Fornecedork</param>
        /// <param name="tipoAnaliseDescricao">Tipo da Análise</param>
        /// <returns></returns>
        public List<Model.AnaliseGrafica.FornecedoresQuantitativaQualitativa_Model> AnaliseQualitativa(int idFornecedor, out string tipoAnaliseDescricao)
        {
            // Mirrors AnaliseQuantitativa but reads the qualitative configuration keys.
            var configuracaoLogic = new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic();
            var analisesFornecedorDAL = new Dal.AnaliseGrafica.FornecedoresQuantitativaQualitativa_Dal(con);
            tipoAnaliseDescricao = "";

            string ficheiroSql;

            var campoOrdenacao = configuracaoLogic.DevolveRegistoUnico("PortalVendedores_CampoOrdenacaoAnaliseQualitativa").Valor;
            var tipoOrdenacao = configuracaoLogic.DevolveRegistoUnico("PortalVendedores_TipoOrdenacaoAnaliseQualitativa").Valor;
            // Throws FormatException for a non-numeric setting. Any number other than 1 to 4
            // yields an empty list and an empty description.
            var tipoAnalise = int.Parse(configuracaoLogic.DevolveRegistoUnico("PortalVendedores_TipoAnaliseQualitativa").Valor);

            //Obter os Registos
            //Qualitativa por Grupo
            if (tipoAnalise == 1)
            {
                tipoAnaliseDescricao = "Descrição Familia";
                ficheiroSql = pastaFicheirosSql + "/FornecedorFamilia.sql";
            }
            //Qualitativa por Subgrupo
            else if (tipoAnalise == 2)
            {
                tipoAnaliseDescricao = "Descrição Subfamilia";
                ficheiroSql = pastaFicheirosSql + "/FornecedorSubFamilia.sql";
            }
            //Qualitativa por Marca
            else if (tipoAnalise == 3)
            {
                tipoAnaliseDescricao = "Descrição Marca";
                ficheiroSql = pastaFicheirosSql + "/FornecedorMarca.sql";
            }
            //Qualitativa por Grupo de Stock
            else if (tipoAnalise == 4)
            {
                tipoAnaliseDescricao = "Descrição Grupo Artigo";
                ficheiroSql = pastaFicheirosSql + "/FornecedorGrupoArtigo.sql";
            }
            //Nenhuma das Opções apresenta a lista vazia
            else
                return new List<Model.AnaliseGrafica.FornecedoresQuantitativaQualitativa_Model>();

            // false selects the qualitative form of the same query files.
            return analisesFornecedorDAL.DevolveAnaliseFornecedor(idFornecedor, false, campoOrdenacao, tipoOrdenacao, ficheiroSql);
        }

        /// <summary>
        /// The analysis type is chosen by the caller, not by configuration. Only the sort settings
        /// are read from configuration. filial is not passed on.
        /// </summary>
        public List<Model.AnaliseGrafica.FornecedoresQuantitativaQualitativa_Model> AnaliseQuantitativaTipo(int tipo, int filial)
        {
            var configuracaoLogic = new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic();
            var analisesFornecedorDAL = new Dal.AnaliseGrafica.FornecedoresQuantitativaQualitativa_Dal(con);

            string ficheiroSql;

            var campoOrdenacao = configuracaoLogic.DevolveRegistoUnico("PortalVendedores_CampoOrdenacaoAnaliseQuantitativa").Valor;
            var tipoOrdenacao = configuracaoLogic.DevolveRegistoUnico("PortalVendedores_TipoOrdenacaoAnaliseQuantitativa").Valor;

            ///Obter os Registos
            //Qualitativa por Grupo
            if (tipo == 1)
                ficheiroSql = pastaFicheirosSql + "/FornecedorFamilia.sql";
            //Qualitativa por Subgrupo
            else if (tipo == 2)
                ficheiroSql = pastaFicheirosSql + "/FornecedorSubFamilia.sql";
            //Qualitativa por Marca
            else if (tipo == 3)
                ficheiroSql = pastaFicheirosSql + "/FornecedorMarca.sql";
            //Qualitativa por Grupo de Stock
            else if (tipo == 4)
                ficheiroSql = pastaFicheirosSql + "/FornecedorGrupoArtigo.sql";
            //Nenhuma das Opções apresenta a lista vazia
            else
                return new List<Model.AnaliseGrafica.FornecedoresQuantitativaQualitativa_Model>();
            
            // Passes 0 as the supplier id, with tipo choosing the grouping: 1 family, 2 subfamily,
            // 3 brand, 4 stock group.
            return analisesFornecedorDAL.DevolveAnaliseFornecedor(0, true, campoOrdenacao, tipoOrdenacao, ficheiroSql);
        }

        /// <summary>
        /// Qualitative counterpart of AnaliseQuantitativaTipo. It uses the qualitative sort keys
        /// and passes false.
        /// </summary>
        public List<Model.AnaliseGrafica.FornecedoresQuantitativaQualitativa_Model> AnaliseQualitativaTipo(int tipo, int filial)
        {
            var configuracaoLogic = new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic();
            var analisesFornecedorDAL = new Dal.AnaliseGrafica.FornecedoresQuantitativaQualitativa_Dal(con);

            string ficheiroSql;

            var campoOrdenacao = configuracaoLogic.DevolveRegistoUnico("PortalVendedores_CampoOrdenacaoAnaliseQualitativa").Valor;
            var tipoOrdenacao = configuracaoLogic.DevolveRegistoUnico("PortalVendedores_TipoOrdenacaoAnaliseQualitativa").Valor;

            ///Obter os Registos
            //Qualitativa por Grupo
            if (tipo == 1)
                ficheiroSql = pastaFicheirosSql + "/FornecedorFamilia.sql";
            //Qualitativa por Subgrupo
            else if (tipo == 2)
                ficheiroSql = pastaFicheirosSql + "/FornecedorSubFamilia.sql";
            //Qualitativa por Marca
            else if (tipo == 3)
                ficheiroSql = pastaFicheirosSql + "/FornecedorMarca.sql";
            //Qualitativa por Grupo de Stock
            else if (tipo == 4)
                ficheiroSql = pastaFicheirosSql + "/FornecedorGrupoArtigo.sql";
            //Nenhuma das Opções apresenta a lista vazia
            else
                return new List<Model.AnaliseGrafica.FornecedoresQuantitativaQualitativa_Model>();

            return analisesFornecedorDAL.DevolveAnaliseFornecedor(0, false, campoOrdenacao, tipoOrdenacao, ficheiroSql);
        }

        /// <summary>
        /// Returns purchase totals from Fornecedores_Totais.sql. No colours are assigned here.
        /// </summary>
        public List<Model.AnaliseGrafica.FornecedoresTotais_Model> DevolveAnaliseQualitativaAgrupada()
        {
            var fornecedoresTotaisDAL = new Dal.AnaliseGrafica.FornecedoresTotais_Dal(con);

            //Recuperar o Conteúdo do ficheiro de texto onde está o SQL que permite fazer a extracção dos dados
            var filePath = pastaFicheirosSql + "/Fornecedores_Totais.sql";

            return fornecedoresTotaisDAL.DevolveTotaisCompras(filePath);
        }

        #endregion //Métodos
    }
}
