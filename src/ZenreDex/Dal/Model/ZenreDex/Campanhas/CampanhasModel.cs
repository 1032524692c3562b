/*
 * Holds one Campanhas record with normalising setters. Every string property turns null or empty
 * into "", and every date property raises values earlier than 1900-01-01 to that date. The
 * constructor assigns its defaults through those setters. A new instance therefore starts active,
 * with empty texts, start and end dates at the 1900 floor, and creation and change stamps at the
 * current time.
 */
using System;

namespace ZenreDex.Dal.Model.ZenreDex.Campanhas
{
    public class CampanhasModel
    {
        /// <summary>
        /// Set by its field initializer before the constructor body runs, so the date setters
        /// called there can already clamp against it. Assigning default(DateTime) to any date
        /// property stores 1900-01-01.
        /// </summary>
        private readonly DateTime _dataMinima = DateTime.Parse("1900-01-01");


        private string _subTitulo;
        private string _titulo;
        private string _descricao;
        private DateTime _dataInicio;
        private DateTime _dataFim;
        private string _imagem;
        private string _utilizadorCriacao;
        private string _utilizadorAlteracao;
        private DateTime _dataCriacao;
        private DateTime _dataAlteracao;

        /// <summary>
        /// Id and IdMembro have no normalisation, and the constructor leaves IdMembro at 0.
        /// </summary>
        public int Id { get; set; }
        public int IdMembro { get; set; }
        public string Titulo
        {
            get { return _titulo; }
            set { _titulo = string.IsNullOrEmpty(value) ? "" : value; }
        }
        public string SubTitulo
        {
            get { return _subTitulo; }
            set { _subTitulo = string.IsNullOrEmpty(value) ? "" : value; }
        }
        public string Descricao
        {
            get { return _descricao; }
            set { _descricao = string.IsNullOrEmpty(value) ? "" : value; }
        }
        public DateTime DataInicio
        {
            get { return _dataInicio; }
            set { _dataInicio = value < _dataMinima ? _dataMinima : value; }
        }
        public DateTime DataFim
        {
            get { return _dataFim; }
            set { _dataFim = value < _dataMinima ? _dataMinima : value; }
        }
        public string Imagem
        {
            get { return _imagem; }
            set { _imagem = string.IsNullOrEmpty(value) ? "" : value; }
        }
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

        public CampanhasModel()
        {
            Id = 0;
            Titulo = "";
            SubTitulo = "";
            Descricao = "";
            DataInicio = _dataMinima;
            DataFim = _dataMinima;
            Imagem = "";
            Ativo = true;
            // Both user stamps start as the fixed text "ACTIVEX" until a caller overwrites them.
            UtilizadorCriacao = "ACTIVEX";
            UtilizadorAlteracao = "ACTIVEX";
            DataCriacao = DateTime.Now;
            DataAlteracao = DateTime.Now;
        }

    }
}
