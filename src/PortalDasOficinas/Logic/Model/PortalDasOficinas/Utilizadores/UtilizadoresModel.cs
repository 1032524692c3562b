/*
 * Holds one user account for the logic layer: login fields, personal details, household counts,
 * group and member links, and audit data. Like the group model, every string setter turns null or
 * empty into "", and every date setter raises values below 1900-01-01 to that floor. The
 * constructor assigns nearly every property through those setters, so a fresh instance has no null
 * strings. IdMembro is never assigned there and keeps the int default of 0.
 */
using System;

namespace PortalDasOficinas.Logic.Model.PortalDasOficinas.Utilizadores
{
    public class UtilizadoresModel
    {
        private string _utilizador;
        private string _senhaAcesso;
        private string _chaveDesbloqueio;
        private string _chave;
        private DateTime _ultimoAcesso;
        private string _utilizadorCriacao;
        private string _utilizadorAlteracao;
        private DateTime _dataCriacao;
        private DateTime _dataAlteracao;
        private string _nifRegisto;
        private string _email;
        private string _nome;
        private string _telemovel;
        private string _genero;
        private string _grupoUtilizadorDesignacao;
        /// <summary>
        /// Floor shared by UltimoAcesso, DataCriacao and DataAlteracao. It is initialised before
        /// the constructor body runs, so the constructor can use it both as a clamp and as a
        /// default value.
        /// </summary>
        private readonly DateTime _dataMinima = DateTime.Parse("1900-01-01");

        public int IdGrupoUtilizador { get; set; }

        public int IdMembro { get; set; }

        public string Utilizador
        {
            get { return _utilizador; }
            set { _utilizador = string.IsNullOrEmpty(value) ? "" : value; }
        }

        public string SenhaAcesso
        {
            get { return _senhaAcesso; }
            set { _senhaAcesso = string.IsNullOrEmpty(value) ? "" : value; }
        }

        public string ChaveDesbloqueio
        {
            get { return _chaveDesbloqueio; }
            set { _chaveDesbloqueio = string.IsNullOrEmpty(value) ? "" : value; }
        }

        public string Chave
        {
            get { return _chave; }
            set { _chave = string.IsNullOrEmpty(value) ? "" : value; }
        }

        public DateTime UltimoAcesso
        {
            get { return _ultimoAcesso; }
            // For example, DateTime.MinValue is stored as 1900-01-01, and values on or after the
            // floor are kept unchanged.
            set { _ultimoAcesso = value < _dataMinima ? _dataMinima : value; }
        }

        public int IdCliente { get; set; }

        public bool Ativo { get; set; }

        public string UtilizadorCriacao
        {
            get { return _utilizadorCriacao; }
            set { _utilizadorCriacao = string.IsNullOrEmpty(value) ? "" : value; }
        }

        public DateTime DataCriacao
        {
            get { return _dataCriacao; }
            set { _dataCriacao = value < _dataMinima ? _dataMinima : value; }
        }

        public string UtilizadorAlteracao
        {
            get { return _utilizadorAlteracao; }
            set { _utilizadorAlteracao = string.IsNullOrEmpty(value) ? "" : value; }
        }

        public DateTime DataAlteracao
        {
            get { return _dataAlteracao; }
            set { _dataAlteracao = value < _dataMinima ? _dataMinima : value; }
        }

        /// <summary>
        /// Group name text carried next to IdGrupoUtilizador. Nothing in this class keeps the two
        /// in step, so whoever fills one must set the other too.
        /// </summary>
        public string GrupoUtilizadorDesignacao
        {
            get { return _grupoUtilizadorDesignacao; }
            set { _grupoUtilizadorDesignacao = string.IsNullOrEmpty(value) ? "" : value; }
        }

        public string NifRegisto
        {
            get { return _nifRegisto; }
            set { _nifRegisto = string.IsNullOrEmpty(value) ? "" : value; }
        }

        public string Email
        {
            get { return _email; }
            set { _email = string.IsNullOrEmpty(value) ? "" : value; }
        }

        public string Telemovel
        {
            get { return _telemovel; }
            set { _telemovel = string.IsNullOrEmpty(value) ? "" : value; }
        }

        public string Nome
        {
            get { return _nome; }
            set { _nome = string.IsNullOrEmpty(value) ? "" : value; }
        }

        public string Genero
        {
            get { return _genero; }
            set { _genero = string.IsNullOrEmpty(value) ? "" : value; }
        }

        public int AgregadoNumeroAdultos { get; set; }

        public int AgregadoNumeroCriancas { get; set; }

        public bool ContaConfirmada { get; set; }

        public UtilizadoresModel()
        {
            IdGrupoUtilizador = 0;
            Utilizador = "";
            SenhaAcesso = "";
            ChaveDesbloqueio = "";
            Chave = "";
            // Starts at the floor date rather than the current time, unlike DataCriacao and
            // DataAlteracao below, which receive DateTime.Now.
            UltimoAcesso = _dataMinima;
            IdCliente = 0;
            Ativo = true;
            // Default audit user until a caller overwrites it. Passing null or empty later stores
            // "", not "ACTIVEX".
            UtilizadorCriacao = "ACTIVEX";
            UtilizadorAlteracao = "ACTIVEX";
            DataCriacao = DateTime.Now;
            DataAlteracao = DateTime.Now;
            NifRegisto = "";
            Email = "";
            Nome = "";
            Telemovel = "";
            Genero = "";
            AgregadoNumeroAdultos = 0;
            AgregadoNumeroCriancas = 0;
            // A new account starts active but unconfirmed; the two flags are set independently
            // here.
            ContaConfirmada = false;
            GrupoUtilizadorDesignacao = "";
        }
    }
}
