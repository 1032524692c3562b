using Model.Gestoc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Logic.Zensazo
{
    /// <summary>
    /// Customer counterpart of Fornecedores_Logic. The analysis sort field, sort direction and type
    /// are captured once per instance rather than read on each call.
    /// </summary>
    public class Clientes_Logic
    {
        private Dal.Gestoc.Clientes_Dal clientesDal;
        private readonly Dal.AnaliseGrafica.ClientesQuantitativaQualitativa_Dal clientesAnalisesDal;
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/AnaliseGrafica/");
        private readonly string ficheiroCoresXml = System.Web.HttpContext.Current.Server.MapPath("~/Configuracoes/Graficos/CoresGraficos.xml");
        /// <summary>
        /// Created by a field initialiser, so it is instantiated even when the seven-argument
        /// constructor supplies every setting.
        /// </summary>
        private readonly Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic configuracoesLogic = new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic();

        private string con = "";
        private string ordenacaoQuant = "";
        private string campoOrdenacaoQuant = "";
        private string ordenacaoQual = "";
        private string campoOrdenacaoQual = "";
        /// <summary>
        /// Defaults of 1 (family) apply only until a constructor overwrites them, and all three
        /// constructors do.
        /// </summary>
        private int tipoAnaliseQuant = 1;
        private int tipoAnaliseQual = 1;

        public Clientes_Logic()
        {
            // Every setting is read here, so configuration changes reach only instances created
            // after the change.
            con = configuracoesLogic.DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            ordenacaoQuant = configuracoesLogic.DevolveRegistoUnico("PortalVendedores_TipoOrdenacaoAnaliseQuantitativa").Valor;
            ordenacaoQual = configuracoesLogic.DevolveRegistoUnico("PortalVendedores_TipoOrdenacaoAnaliseQualitativa").Valor;
            campoOrdenacaoQuant = configuracoesLogic.DevolveRegistoUnico("PortalVendedores_CampoOrdenacaoAnaliseQuantitativa").Valor;
            campoOrdenacaoQual = configuracoesLogic.DevolveRegistoUnico("PortalVendedores_CampoOrdenacaoAnaliseQualitativa").Valor;
            // int.Parse throws FormatException during construction if either analysis type setting
            // is not numeric. The object is then never built.
            tipoAnaliseQuant = int.Parse(configuracoesLogic.DevolveRegistoUnico("PortalVendedores_TipoAnaliseQuantitativa").Valor);
            tipoAnaliseQual = int.Parse(configuracoesLogic.DevolveRegistoUnico("PortalVendedores_TipoAnaliseQualitativa").Valor);

            clientesDal = new Dal.Gestoc.Clientes_Dal(con);
            clientesAnalisesDal = new Dal.AnaliseGrafica.ClientesQuantitativaQualitativa_Dal(con);
        }

        /// <summary>
        /// Takes the connection from the caller but still reads the analysis settings from
        /// configuration.
        /// </summary>
        public Clientes_Logic(string con)
        {
            this.con = con;
            ordenacaoQuant = configuracoesLogic.DevolveRegistoUnico("PortalVendedores_TipoOrdenacaoAnaliseQuantitativa").Valor;
            ordenacaoQual = configuracoesLogic.DevolveRegistoUnico("PortalVendedores_TipoOrdenacaoAnaliseQualitativa").Valor;
            campoOrdenacaoQuant = configuracoesLogic.DevolveRegistoUnico("PortalVendedores_CampoOrdenacaoAnaliseQuantitativa").Valor;
            campoOrdenacaoQual = configuracoesLogic.DevolveRegistoUnico("PortalVendedores_CampoOrdenacaoAnaliseQualitativa").Valor;
            tipoAnaliseQuant = int.Parse(configuracoesLogic.DevolveRegistoUnico("PortalVendedores_TipoAnaliseQuantitativa").Valor);
            tipoAnaliseQual = int.Parse(configuracoesLogic.DevolveRegistoUnico("PortalVendedores_TipoAnaliseQualitativa").Valor);

            clientesDal = new Dal.Gestoc.Clientes_Dal(con);
            clientesAnalisesDal = new Dal.AnaliseGrafica.ClientesQuantitativaQualitativa_Dal(con);
        }
        /// <summary>
        /// Takes every setting from the caller with no configuration lookup. The tipoAnalise values
        /// must be 1 to 4, or the analysis methods return empty lists.
        /// </summary>
        public Clientes_Logic(string con, string campoOrdenacaoQuant, string tipoOrdenacaoQuant, 
            int tipoAnaliseQuant, string campoOrdenacaoQual, string tipoOrdenacaoQual, int tipoAnaliseQual)
        {
            this.con = con;
            ordenacaoQuant = tipoOrdenacaoQuant;
            ordenacaoQual = tipoOrdenacaoQual;
            this.campoOrdenacaoQuant = campoOrdenacaoQuant;
            this.campoOrdenacaoQual = campoOrdenacaoQual;
            this.tipoAnaliseQuant = tipoAnaliseQuant;
            this.tipoAnaliseQual = tipoAnaliseQual;

            clientesDal = new Dal.Gestoc.Clientes_Dal(con);
            clientesAnalisesDal = new Dal.AnaliseGrafica.ClientesQuantitativaQualitativa_Dal(con);
        }

        #region Cores
        /// <summary>
        /// Reads the colour file on each call. A missing Backgroung or Border child throws
        /// NullReferenceException, and zero Cor elements give an empty list.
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
        /// Top customers by sales in the current year. Colours follow DAL row order.
        /// </summary>
        public List<Model.AnaliseGrafica.ClientesTop10_Model> TopVendasAnoAtual(int numeroRegistos)
        {
            //Recuperar todas as Cores dos Gráficos
            var cores = ListaCoresXml();

            //Recuperar o Conteúdo do ficheiro de texto onde está o SQL que permite fazer a extracção dos dados
            var filePath = pastaFicheirosSql + "/Clientes_Top10Vendas_AnoAtual.sql";

            // numeroRegistos goes to the DAL as is; this layer does not validate it.
            var listaDados = clientesDal.TopVendasAnoAtual(filePath, numeroRegistos);

            //Se o número de cores for inferior aos número de registos , o contador do pais é colocado a 0 para começar as Cores iniciais
            var posicao = 0;
            // Wraps back to the first colour once all colours are used. With 5 colours and 7 rows,
            // rows 6 and 7 get colours 1 and 2. An empty colour file throws on the first row.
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
        /// Six-month version of TopVendasAnoAtual, with the same colour cycling.
        /// </summary>
        public List<Model.AnaliseGrafica.ClientesTop10_Model> TopVendasUltimos6Meses(int numeroRegistos)
        {
            //Recuperar todas as Cores dos Gráficos
            var cores = ListaCoresXml();

            //Recuperar o Conteúdo do ficheiro de texto onde está o SQL que permite fazer a extracção dos dados
            var filePath = pastaFicheirosSql + "/Clientes_Top10Vendas_Ultimos6meses.sql";

            var listaDados = clientesDal.TopVendasUltimos6Meses(filePath, numeroRegistos);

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
        /// Comparative six-month ranking, coloured in row order with wrap-around.
        /// </summary>
        public List<Model.AnaliseGrafica.ClientesTop10Comparativo_Model> TopVendasUltimos6MesesComparativo(int numeroRegistos)
        {
            //Recuperar todas as Cores dos Gráficos
            var cores = ListaCoresXml();

            //Recuperar o Conteúdo do ficheiro de texto onde está o SQL que permite fazer a extracção dos dados
            var filePath = pastaFicheirosSql + "/Clientes_Top10Vendas_Ultimos6mesesComp.sql";

            var listaDados = clientesDal.TopVendasUltimos6MesesComparativo(filePath, numeroRegistos);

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
        /// Permite realizar uma análise Quantitativa ao Cliente de acordo com os perfis definidos no file de configurações de acesso à GestAo.<br></br>
        /// A análise é realizada de acordo com a configuração definida no perfil do cliente (Grupo/Subgrupo/Marca/Grupo Stock).
        /// </summary>
        /// <param name="idClinte">ID da Cliente</param>
        /// <param name="tipoAnaliseDescricao">Tipo da Análise</param>
        /// <returns></returns>
        public List<Model.AnaliseGrafica.ClientesQuantitativaQualitativa_Model> AnaliseQuantitativa(int idClinte, out string tipoAnaliseDescricao)
        {
            // Keeps the out value empty for the early return when the type is outside 1 to 4.
            tipoAnaliseDescricao = "";

            string ficheiroSql;

            var campoOrdenacao = campoOrdenacaoQuant;
            var tipoOrdenacao = ordenacaoQuant;
            // Uses the value captured at construction, so it does not follow later configuration
            // changes.
            var tipoAnalise = tipoAnaliseQuant;

            ///Obter os Registos
            //Qualitativa por Grupo
            if (tipoAnalise == 1)
            {
                tipoAnaliseDescricao = "Descrição Familia";
                ficheiroSql = pastaFicheirosSql + "/ClienteFamilia.sql";
            }
            //Qualitativa por Subgrupo
            else if (tipoAnalise == 2)
            {
                tipoAnaliseDescricao = "Descrição Subfamilia";
                ficheiroSql = pastaFicheirosSql + "/ClienteSubFamilia.sql";
            }
            //Qualitativa por Marca
            else if (tipoAnalise == 3)
            {
                tipoAnaliseDescricao = "Descrição Marca";
                ficheiroSql = pastaFicheirosSql + "/ClienteMarca.sql";
            }
            //Qualitativa por Grupo de Stock
            else if (tipoAnalise == 4)
            {
                tipoAnaliseDescricao = "Descrição Grupo Artigo";
                ficheiroSql = pastaFicheirosSql + "/ClienteGrupoArtigo.sql";
            }
            //Nenhuma das Opções apresenta a lista vazia
            else
                return new List<Model.AnaliseGrafica.ClientesQuantitativaQualitativa_Model>();

            // true marks the quantitative analysis for the given customer id.
            return clientesAnalisesDal.DevolveAnaliseCliente(idClinte, true, campoOrdenacao, tipoOrdenacao, ficheiroSql);
        }

        /// <summary>
        /// Permite realizar uma análise Qualitativa ao Cliente de acordo com os perfis definidos no file de configurações de acesso à GestAo.<br></br>
        /// A análise é realizada de acordo com a configuração definida no perfil do cliente (Grupo/Subgrupo/Marca/Grupo Stock).
        /// </summary>
        /// <param name="idClinte">ID da Cliente</param>
        /// <param name="tipoAnaliseDescricao">Tipo da Análise</param>
        /// <returns></returns>
        public List<Model.AnaliseGrafica.ClientesQuantitativaQualitativa_Model> AnaliseQualitativa(int idClinte, out string tipoAnaliseDescricao)
        {
            // Empty description is returned alongside the empty list for unknown types.
            tipoAnaliseDescricao = "";

            string ficheiroSql;

            var campoOrdenacao = campoOrdenacaoQual;
            var tipoOrdenacao = ordenacaoQual;
            var tipoAnalise = tipoAnaliseQual;

            //Obter os Registos
            //Qualitativa por Grupo
            if (tipoAnalise == 1)
            {
                tipoAnaliseDescricao = "Descrição Familia";
                ficheiroSql = pastaFicheirosSql + "/ClienteFamilia.sql";
            }
            //Qualitativa por Subgrupo
            else if (tipoAnalise == 2)
            {
                tipoAnaliseDescricao = "Descrição Subfamilia";
                ficheiroSql = pastaFicheirosSql + "/ClienteSubFamilia.sql";
            }
            //Qualitativa por Marca
            else if (tipoAnalise == 3)
            {
                tipoAnaliseDescricao = "Descrição Marca";
                ficheiroSql = pastaFicheirosSql + "/ClienteMarca.sql";
            }
            //Qualitativa por Grupo de Stock
            else if (tipoAnalise == 4)
            {
                tipoAnaliseDescricao = "Descrição Grupo Artigo";
                ficheiroSql = pastaFicheirosSql + "/ClienteGrupoArtigo.sql";
            }
            //Nenhuma das Opções apresenta a lista vazia
            else
                return new List<Model.AnaliseGrafica.ClientesQuantitativaQualitativa_Model>();

            // false selects the qualitative analysis over the same SQL files.
            return clientesAnalisesDal.DevolveAnaliseCliente(idClinte, false, campoOrdenacao, tipoOrdenacao, ficheiroSql);
        }

        /// <summary>
        /// The caller chooses the grouping: 1 family, 2 subfamily, 3 brand, 4 stock group. filial
        /// is not passed on.
        /// </summary>
        public List<Model.AnaliseGrafica.ClientesQuantitativaQualitativa_Model> AnaliseQuantitativaTipo(int tipo, int filial)
        {
            string ficheiroSql;

            var campoOrdenacao = campoOrdenacaoQuant;
            var tipoOrdenacao = ordenacaoQuant;

            ///Obter os Registos
            //Qualitativa por Grupo
            if (tipo == 1)
                ficheiroSql = pastaFicheirosSql + "/ClienteFamilia.sql";
            //Qualitativa por Subgrupo
            else if (tipo == 2)
                ficheiroSql = pastaFicheirosSql + "/ClienteSubFamilia.sql";
            //Qualitativa por Marca
            else if (tipo == 3)
                ficheiroSql = pastaFicheirosSql + "/ClienteMarca.sql";
            //Qualitativa por Grupo de Stock
            else if (tipo == 4)
                ficheiroSql = pastaFicheirosSql + "/ClienteGrupoArtigo.sql";
            //Nenhuma das Opções apresenta a lista vazia
            else
                return new List<Model.AnaliseGrafica.ClientesQuantitativaQualitativa_Model>();

            // Customer id 0 is sent to the DAL.
            return clientesAnalisesDal.DevolveAnaliseCliente(0, true, campoOrdenacao, tipoOrdenacao, ficheiroSql);
        }

        /// <summary>
        /// Qualitative counterpart of AnaliseQuantitativaTipo, using the qualitative sort settings.
        /// </summary>
        public List<Model.AnaliseGrafica.ClientesQuantitativaQualitativa_Model> AnaliseQualitativaTipo(int tipo, int filial)
        {
            string ficheiroSql;

            var campoOrdenacao = campoOrdenacaoQual;
            var tipoOrdenacao = ordenacaoQual;

            ///Obter os Registos
            //Qualitativa por Grupo
            if (tipo == 1)
                ficheiroSql = pastaFicheirosSql + "/ClienteFamilia.sql";
            //Qualitativa por Subgrupo
            else if (tipo == 2)
                ficheiroSql = pastaFicheirosSql + "/ClienteSubFamilia.sql";
            //Qualitativa por Marca
            else if (tipo == 3)
                ficheiroSql = pastaFicheirosSql + "/ClienteMarca.sql";
            //Qualitativa por Grupo de Stock
            else if (tipo == 4)
                ficheiroSql = pastaFicheirosSql + "/ClienteGrupoArtigo.sql";
            //Nenhuma das Opções apresenta a lista vazia
            else
                return new List<Model.AnaliseGrafica.ClientesQuantitativaQualitativa_Model>();

            return clientesAnalisesDal.DevolveAnaliseCliente(0, false, campoOrdenacao, tipoOrdenacao, ficheiroSql);
        }

        /// <summary>
        /// Permite realizar uma análise Quantitativa ao Cliente de acordo com os perfis definidos no file de configurações de acesso à GestAo.<br></br>
        /// A análise é realizada de acordo com a configuração definida no perfil do cliente (Grupo/Subgrupo/Marca/Grupo Stock).
        /// </summary>
        /// <param name="listaClientes">Grupo de Clientes</param>
        /// <param name="tipoAnaliseDescricao">Tipo da Análise</param>
        /// <returns></returns>
        public List<Model.AnaliseGrafica.ClientesQuantitativaQualitativa_Model> AnaliseQuantitativaGruposdeCliente(List<int> listaClientes, out string tipoAnaliseDescricao)
        {
            tipoAnaliseDescricao = "";

            string ficheiroSql;

            var campoOrdenacao = campoOrdenacaoQuant;
            var tipoOrdenacao = ordenacaoQuant;
            var tipoAnalise = tipoAnaliseQuant;

            ///Obter os Registos
            //Qualitativa por Grupo
            if (tipoAnalise == 1)
            {
                tipoAnaliseDescricao = "Descrição Familia";
                ficheiroSql = pastaFicheirosSql + "/ClienteFamilia.sql";
            }
            //Qualitativa por Subgrupo
            else if (tipoAnalise == 2)
            {
                tipoAnaliseDescricao = "Descrição Subfamilia";
                ficheiroSql = pastaFicheirosSql + "/ClienteSubFamilia.sql";
            }
            //Qualitativa por Marca
            else if (tipoAnalise == 3)
            {
                tipoAnaliseDescricao = "Descrição Marca";
                ficheiroSql = pastaFicheirosSql + "/ClienteMarca.sql";
            }
            //Qualitativa por Grupo de Stock
            else if (tipoAnalise == 4)
            {
                tipoAnaliseDescricao = "Descrição Grupo Artigo";
                ficheiroSql = pastaFicheirosSql + "/ClienteGrupoArtigo.sql";
            }
            //Nenhuma das Opções apresenta a lista vazia
            else
                return new List<Model.AnaliseGrafica.ClientesQuantitativaQualitativa_Model>();

            // Whether an empty or null listaClientes is accepted depends on
            // DevolveAnaliseGruposCliente.
            return clientesAnalisesDal.DevolveAnaliseGruposCliente(listaClientes, true, campoOrdenacao, tipoOrdenacao, ficheiroSql);
        }

        /// <summary>
        /// Permite realizar uma análise Qualitativa ao Cliente de acordo com os perfis definidos no file de configurações de acesso à GestAo.<br></br>
        /// A análise é realizada de acordo com a configuração definida no perfil do cliente (Grupo/Subgrupo/Marca/Grupo Stock).
        /// </summary>
        /// <param name="listaClientes">Grupo de Clientes</param>
        /// <param name="tipoAnaliseDescricao">Tipo da Análise</param>
        /// <returns></returns>
        public List<Model.AnaliseGrafica.ClientesQuantitativaQualitativa_Model> AnaliseQualitativaGruposdeCliente(List<int> listaClientes, out string tipoAnaliseDescricao)
        {
            tipoAnaliseDescricao = "";

            string ficheiroSql;

            var campoOrdenacao = campoOrdenacaoQual;
            var tipoOrdenacao = ordenacaoQual;
            var tipoAnalise = tipoAnaliseQual;

            ///Obter os Registos
            //Qualitativa por Grupo
            if (tipoAnalise == 1)
            {
                tipoAnaliseDescricao = "Descrição Familia";
                ficheiroSql = pastaFicheirosSql + "/ClienteFamilia.sql";
            }
            //Qualitativa por Subgrupo
            else if (tipoAnalise == 2)
            {
                tipoAnaliseDescricao = "Descrição Subfamilia";
                ficheiroSql = pastaFicheirosSql + "/ClienteSubFamilia.sql";
            }
            //Qualitativa por Marca
            else if (tipoAnalise == 3)
            {
                tipoAnaliseDescricao = "Descrição Marca";
                ficheiroSql = pastaFicheirosSql + "/ClienteMarca.sql";
            }
            //Qualitativa por Grupo de Stock
            else if (tipoAnalise == 4)
            {
                tipoAnaliseDescricao = "Descrição Grupo Artigo";
                ficheiroSql = pastaFicheirosSql + "/ClienteGrupoArtigo.sql";
            }
            //Nenhuma das Opções apresenta a lista vazia
            else
                return new List<Model.AnaliseGrafica.ClientesQuantitativaQualitativa_Model>();

            return clientesAnalisesDal.DevolveAnaliseGruposCliente(listaClientes, false, campoOrdenacao, tipoOrdenacao, ficheiroSql);
        }

        /// <summary>
        /// Sales totals from Clientes_Totais.sql, with no colour assignment.
        /// </summary>
        public List<Model.AnaliseGrafica.ClientesTotais_Model> DevolveAnaliseQualitativaAgrupada()
        {
            var clientesTotaisDAL = new Dal.AnaliseGrafica.ClientesTotais_Dal(con);

            //Recuperar o Conteúdo do ficheiro de texto onde está o SQL que permite fazer a extracção dos dados
            var filePath = pastaFicheirosSql + "/Clientes_Totais.sql";
            return clientesTotaisDAL.DevolveTotaisVendas(filePath);
        }

        /// <summary>
        /// Sales totals for one customer, restricted to the document types listed in configuration.
        /// </summary>
        public List<Model.AnaliseGrafica.ClientesTotais_Model> DevolveClienteVendas(int inCliente)
        {
            var clientesTotaisDAL = new Dal.AnaliseGrafica.ClientesTotais_Dal(con);
            // Unlike the other methods, this reads configuration at call time, so the
            // document-type list follows changes without a new instance.
            var configuracoesLogic = new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic();

            // The setting is split on ';'. "A;B" gives two types, and a trailing ';' adds an empty
            // entry.
            var listaTipoDocumentos = configuracoesLogic.DevolveRegistoUnico("PortalVendedores_TipoDocumentosAnaliseFilial").Valor.Split(';').ToList();
            ////Recuperar o Conteúdo do ficheiro de texto onde está o SQL que permite fazer a extracção dos dados
            var filePath = pastaFicheirosSql + "/Clientes_TotaisbyCliente.sql";
            return clientesTotaisDAL.DevolveTotaisVendasbyCliente(inCliente, listaTipoDocumentos, filePath);
        }

        #endregion //Métodos
    }
}
