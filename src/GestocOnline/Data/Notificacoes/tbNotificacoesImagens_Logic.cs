using Dal.GestocOnline.Data.Notificacoes;
using Dal.GestocOnline.Model.Notificacoes;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using System.Collections.Generic;

namespace Logic.GestocOnline.Data.Notificacoes
{

    /// <summary>
    /// Classe de lógica que controla os registos da base dados na tabela das imagens das notificações
    /// </summary>
    public class tbNotificacoesImagens_Logic
    {

        /// <summary>
        /// Objeto da acesso a dados que permite comunicar com a base de dados
        /// </summary>
        private readonly tbNotificacoesImagens_Dal tbNotificacoesImagensDal;

        /// <summary>
        /// Variavel que irá conter a string de conexão
        /// </summary>
        private string connectionString = "";

        /// <summary>
        /// Construtor sem connection string, irá buscar a configuração na BD.
        /// </summary>
        public tbNotificacoesImagens_Logic()
        {
            // Images live in the portal's own database, "Global_ConnectionGestocOnline", not in
            // the commercial database used by the other classes here. The setting is read twice,
            // once for the data object and once for the stored field.
            tbNotificacoesImagensDal = new tbNotificacoesImagens_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestocOnline").Valor);
            connectionString = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestocOnline").Valor;
        }

        /// <summary>
        /// Construtor com connection string
        /// </summary>
        /// <param name="connectionStrings">String de conexão com a base de dados</param>
        public tbNotificacoesImagens_Logic(string connectionStrings)
        {
            // The given connection string is stored and handed to the data object without any
            // check.
            connectionString = connectionStrings;
            tbNotificacoesImagensDal = new tbNotificacoesImagens_Dal(connectionString);
        }

        /// <summary>
        /// Metodo que irá retornar registos na base dados atraves dos filtros
        /// </summary>
        /// <param name="id">Identificador da imagem da notificação</param>
        /// <param name="idNotificacao">Identificador da notificação</param>
        /// <returns>Retorna uma lista com as imagens da notificação</returns>
        public List<tbNotificacoesImagens_Model> DevolveRegistos(int id, int idNotificacao)
        {
            // Both filters go straight to the data layer; how zero values are treated is decided
            // there.
            return tbNotificacoesImagensDal.DevolveRegistos(id, idNotificacao);
        }

        /// <summary>
        /// Metodo que irá retornar registos na base dados atraves dos filtros
        /// </summary>
        /// <param name="parametro">Definição do filtro da pesquisa - "Codigo", "CodigoNot" ou "Imagem"</param>
        /// <param name="pesquisa">Variavel com a string a pesquisar</param>
        /// <returns>Retorna uma lista com as imagens da notificação</returns>
        public List<tbNotificacoesImagens_Model> DevolveRegistosParametro(string parametro, string pesquisa)
        {
            // The parameter names the column to search, "Codigo", "CodigoNot" or "Imagem"; the
            // value is forwarded as given.
            return tbNotificacoesImagensDal.DevolveRegistosParametro(parametro, pesquisa);
        }

        /// <summary>
        /// Metodo que irá adicionar um registo na base dados
        /// </summary>
        /// <param name="modelo">Objeto a adicionar a base dados</param>
        /// <param name="saiMensagem">Mensagem de saida - erro a informar que ocorreu; empty - nenhum</param>
        /// <returns>true caso tenha algum erro e false caso contrario</returns>
        public bool AdicionaRegisto(tbNotificacoesImagens_Model modelo, out string saiMensagem)
        {
            // Pass-through to the data layer: the returned flag and the output message come from
            // it as they are.
            return tbNotificacoesImagensDal.AdicionaRegisto(modelo, out saiMensagem);
        }

        /// <summary>
        /// Metodo que irá remover um registo na base dados
        /// </summary>
        /// <param name="id">Variavel com o identificador do registo a remover</param>
        /// <param name="saiMensagem">Mensagem de saida - erro a informar que ocorreu; empty - nenhum</param>
        /// <returns>true caso tenha algum erro e false caso contrario</returns>
        public bool RemoveRegisto(int id, out string saiMensagem)
        {
            // Pass-through to the data layer: the returned flag and the output message come from
            // it as they are.
            return tbNotificacoesImagensDal.RemoveRegisto(id, out saiMensagem);
        }
    }
}
