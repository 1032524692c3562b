/*
 * Holds one user group record for the logic layer. Its setters normalise input as it arrives: the
 * string setters replace null or empty with "", and the date setters raise anything earlier than
 * 1900-01-01 to that date. The constructor assigns every property through those setters. A new
 * instance therefore starts with no null strings, Ativo true, both audit users set to "ACTIVEX"
 * and both dates set to the current time.
 */
using System;

namespace PortalDasOficinas.Logic.Model.PortalDasOficinas.GruposUtilizadores
{
    public class GruposUtilizadoresModel
    {
        private string _codigoSoftware;
        private string _designacao;        

        private string _utilizadorCriacao;
        private string _utilizadorAlteracao;
        private DateTime _dataCriacao;
        private DateTime _dataAlteracao;        
        private bool _defeito;
        /// <summary>
        /// Floor for DataCriacao and DataAlteracao. As a field initializer it is set before the
        /// constructor body runs, so the date assignments in the constructor already clamp against
        /// it.
        /// </summary>
        private readonly DateTime _dataMinima = DateTime.Parse("1900-01-01");

        public int Id { get; set; }

        public string CodigoSoftware
        {
            get { return _codigoSoftware; }
            set { _codigoSoftware = string.IsNullOrEmpty(value) ? "" : value; }
        }

        public string Designacao
        {
            get { return _designacao; }
            set { _designacao = string.IsNullOrEmpty(value) ? "" : value; }
        }

        public bool EntidadeCliente { get; set; }

        public bool Ativo { get; set; }

        public string UtilizadorCriacao
        {
            get { return _utilizadorCriacao; }
            set { _utilizadorCriacao = string.IsNullOrEmpty(value) ? "" : value; }
        }
        public DateTime DataCriacao
        {
            get { return _dataCriacao; }
            // For example, assigning DateTime.MinValue (0001-01-01) stores 1900-01-01, while any
            // value on or after the floor is kept as given.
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
        
        public bool Defeito
        {
            get { return _defeito; }
            set { _defeito = value; }
        }

        public GruposUtilizadoresModel()
        {
            Id = 0;
            CodigoSoftware = "";
            Designacao = "";
            EntidadeCliente = false;
            Ativo = true;
            UtilizadorCriacao = "ACTIVEX";
            UtilizadorAlteracao = "ACTIVEX";
            DataCriacao = DateTime.Now;
            DataAlteracao = DateTime.Now;
            Defeito = false;
        }
    }
}
