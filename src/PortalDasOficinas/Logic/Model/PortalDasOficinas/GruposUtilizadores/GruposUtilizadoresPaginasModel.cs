/*
 * Links a user group, by IdGrupoUtilizador, to a controller page name and keeps audit fields for
 * that link. Unlike the group model, an empty audit user falls back to "ACTIVEX" rather than "".
 * Dates are not floored here: only an exact DateTime.MinValue is replaced.
 */
using System;

namespace PortalDasOficinas.Logic.Model.PortalDasOficinas.GruposUtilizadores
{
    public class GruposUtilizadoresPaginasModel
    {
        private string _controllerPagina;
        private string _utilizadorCriacao;
        private DateTime _dataCriacao;
        private string _utilizadorAlteracao;
        private DateTime _dataAlteracao;

        public int IdGrupoUtilizador { get; set; }

        public string ControllerPagina
        {
            get { return _controllerPagina; }
            set { _controllerPagina = string.IsNullOrEmpty(value) ? "" : value; }
        }
        
        public string UtilizadorCriacao
        {
            get { return _utilizadorCriacao; }
            // Null or empty becomes "ACTIVEX", so once set this never holds an empty user name.
            set { _utilizadorCriacao = string.IsNullOrEmpty(value) ? "ACTIVEX" : value; }
        }

        public string UtilizadorAlteracao
        {
            get { return _utilizadorAlteracao; }
            set { _utilizadorAlteracao = string.IsNullOrEmpty(value) ? "ACTIVEX" : value; }
        }
        
        public DateTime DataCriacao
        {
            get { return _dataCriacao; }
            // Only DateTime.MinValue, the value of an unset DateTime, is swapped for the time of
            // assignment. Any other date, however early, is stored unchanged.
            set { _dataCriacao = value == DateTime.MinValue ? DateTime.Now : value; }
        }

        public DateTime DataAlteracao
        {
            get { return _dataAlteracao; }
            set { _dataAlteracao = value == DateTime.MinValue ? DateTime.Now : value; }
        }

        public GruposUtilizadoresPaginasModel()
        {
            IdGrupoUtilizador = 0;
            ControllerPagina = "";
            UtilizadorCriacao = "ACTIVEX";
            DataCriacao = DateTime.Now;
            UtilizadorAlteracao = "ACTIVEX";
            DataAlteracao = DateTime.Now;
        }

    }
}
