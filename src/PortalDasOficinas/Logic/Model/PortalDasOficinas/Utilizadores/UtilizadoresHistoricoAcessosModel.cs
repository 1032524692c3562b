/*
 * Holds one access-history row and normalises whatever is assigned to it: string properties store
 * "" for null or empty input, and DataAcesso is raised to the floor in _dataMinima. The
 * constructor sets its defaults through those same setters. Object initialisers run after the
 * constructor, so values copied in from the data layer follow the same rules.
 */
using System;

namespace PortalDasOficinas.Logic.Model.PortalDasOficinas.Utilizadores
{
    /// <summary>
    /// Classe modelo : "UtilizadoresHistoricoAcessosModel"
    /// Esta classe define as propriedades da tabela UtilizadoresHistoricoAcessos.
    /// </summary>
    public class UtilizadoresHistoricoAcessosModel
    {
        #region Campos_Database

        private string _id;
        private string _grupoUtilizador;
        private string _utilizador;
        private string _ipExterno;
        private string _ipInterno;
        private DateTime _dataAcesso;
        private string _nomeComputador;
        private string _resultado;
    
        
        public string Id
        {
            get => _id;
            // Every string setter follows this rule, so once the constructor has run no getter
            // returns null.
            set => _id = string.IsNullOrEmpty(value) ? "" : value;
        }
        
        public string GrupoUtilizador
        {
            get => _grupoUtilizador;
            set => _grupoUtilizador = string.IsNullOrEmpty(value) ? "" : value;
        }
        
        public string Utilizador
        {
            get => _utilizador;
            set => _utilizador = string.IsNullOrEmpty(value) ? "" : value;
        }
        
        public string IpExterno
        {
            get => _ipExterno;
            set => _ipExterno = string.IsNullOrEmpty(value) ? "" : value;
        }
        
        public string IpInterno
        {
            get => _ipInterno;
            set => _ipInterno = string.IsNullOrEmpty(value) ? "" : value;
        }
        
        public DateTime DataAcesso
        {
            get => _dataAcesso;
            // Example: DateTime.MinValue, or any date before the floor, is stored as _dataMinima;
            // a later date is kept unchanged.
            set => _dataAcesso = (value < _dataMinima) ? _dataMinima : value;
        }
        
        public string NomeComputador
        {
            get => _nomeComputador;
            set => _nomeComputador = string.IsNullOrEmpty(value) ? "" : value;
        }
        
        public string Resultado
        {
            get => _resultado;
            set => _resultado = string.IsNullOrEmpty(value) ? "" : value;
        }
      





        /// <summary>
        /// Instance field initialisers run before the constructor body, so the floor is already
        /// parsed when the constructor and the DataAcesso setter read it.
        /// </summary>
        private readonly DateTime _dataMinima = DateTime.Parse("1900-01-01");




        #endregion


   













        #region Construtores

        /// <summary>
        /// CONSTRUTOR DA CLASSE
        /// Inicializa Propriedades para Valores por Default
        /// </summary>
        public UtilizadoresHistoricoAcessosModel()
        {
            Id = "";
            GrupoUtilizador = "";
            Utilizador = "";
            IpExterno = "";
            IpInterno = "";
            // Without this line DataAcesso would start at DateTime.MinValue, below the floor that
            // the setter keeps.
            DataAcesso = _dataMinima;
            NomeComputador = "";
            Resultado =  "";

        }



        #endregion






    }
}
