using System;

namespace PortalDasOficinas.Logic.Model.PortalDasOficinas.Utilizadores
{
    /// <summary>
    /// Classe modelo : "UtilizadoresLoginsExternosModel"
    /// Esta classe define as propriedades da tabela UtilizadoresLoginsExternos.
    /// </summary>
    public class UtilizadoresLoginsExternosModel
    {
        #region Campos_Database

        /// <summary>
        /// Every text property stores "" in place of a null or empty value.
        /// </summary>
        private string _utilizador;
        private string _fornecedorLogin;
        private string _chaveLogin;

        private string _utilizadorCriacao;
        private string _utilizadorAlteracao;
        private DateTime _dataCriacao;
        private DateTime _dataAlteracao;



        public string Utilizador
        {
            get => _utilizador;
            set => _utilizador = string.IsNullOrEmpty(value) ? "" : value;
        }

        public string FornecedorLogin
        {
            get => _fornecedorLogin;
            set => _fornecedorLogin = string.IsNullOrEmpty(value) ? "" : value;
        }

        public string ChaveLogin
        {
            get => _chaveLogin;
            set => _chaveLogin = string.IsNullOrEmpty(value) ? "" : value;
        }

        /// <summary>
        /// Código do Utilizador que Criou o Registo
        /// </summary>
        public string UtilizadorCriacao
        {
            get => _utilizadorCriacao;
            set => _utilizadorCriacao = string.IsNullOrEmpty(value) ? "" : value;
        }

        /// <summary>
        /// Data da Criação do Registo
        /// </summary>
        public DateTime DataCriacao
        {
            get => _dataCriacao;
            // Dates earlier than 1900-01-01 are raised to 1900-01-01. _dataMinima is a field
            // initialiser, so it is set before the constructor uses this setter.
            set => _dataCriacao = (value < _dataMinima) ? _dataMinima : value;
        }

        /// <summary>
        /// Código do Utilizador que Alterou o Registo
        /// </summary>
        public string UtilizadorAlteracao
        {
            get => _utilizadorAlteracao;
            set => _utilizadorAlteracao = string.IsNullOrEmpty(value) ? "" : value;
        }

        /// <summary>
        /// Data da Alteração do Registo
        /// </summary>
        public DateTime DataAlteracao
        {
            get => _dataAlteracao;
            set => _dataAlteracao = (value < _dataMinima) ? _dataMinima : value;
        }



        #endregion



        #region Campos_Extenção

        private readonly DateTime _dataMinima = DateTime.Parse("1900-01-01");


        #endregion




       

        #region Construtores

        /// <summary>
        /// CONSTRUTOR DA CLASSE
        /// Inicializa Propriedades para Valores por Default
        /// </summary>
        public UtilizadoresLoginsExternosModel()
        {
            Utilizador = "";
            FornecedorLogin = "";
            ChaveLogin = "";

            // A record built without a user gets "ACTIVEX" as its creating and altering user.
            UtilizadorCriacao = "ACTIVEX";
            UtilizadorAlteracao = "ACTIVEX";
            // The two DateTime.Now calls are separate, so DataCriacao and DataAlteracao can differ
            // by a few ticks.
            DataCriacao = DateTime.Now;
            DataAlteracao = DateTime.Now;

        }

        /// <summary>
        /// CONSTRUTOR DA CLASSE
        /// Inicializa Propriedades para Valores
        /// </summary>
        public UtilizadoresLoginsExternosModel(string utilizador, string fornecedorLogin, string chaveLogin)
        {
            // Null arguments become "" through the setters.
            Utilizador = utilizador;
            FornecedorLogin = fornecedorLogin;
            ChaveLogin = chaveLogin;

            // The external login's own user is recorded as its creator and last editor.
            UtilizadorCriacao = utilizador;
            UtilizadorAlteracao = utilizador;
            DataCriacao = DateTime.Now;
            DataAlteracao = DateTime.Now;



        }



        #endregion



    }
}
