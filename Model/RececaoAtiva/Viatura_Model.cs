/*
 * Builds a vehicle view from a vehicle row, splitting brand, model and owner columns into nested
 * objects while keeping the vehicle's own contact fields at top level.
 */
using System;
using System.Collections.Generic;
using Model.Zensazo;

namespace Model.RececaoAtiva
{
    public class Viatura_Model
    {
        public string Matricula { get; set; }
        /// <summary>
        /// The initializers keep Marca, Modelo, Proprietario and Alertas non-null after the empty
        /// constructor.
        /// </summary>
        public Marca_Model Marca { get; set; } = new Marca_Model();
        public Modelo_Model Modelo { get; set; } = new Modelo_Model();
        public string NumChassis { get; set; }
        public string Cilindrada { get; set; }
        public string Combustivel { get; set; }
        public string Tipo { get; set; }
        public string Cor { get; set; }
        public DateTime DataMatricula { get; set; }
        public DateTime DataLivrete { get; set; }
        public Cliente_Model Proprietario { get; set; } = new Cliente_Model();
        public string Email { get; set; }
        public string Telefone { get; set; }
        public string Sms { get; set; }
        public string Contacto { get; set; }
        public List<Alerta_Model> Alertas { get; set; } = new List<Alerta_Model>();

        public Viatura_Model()
        {
        }

        /// <summary>
        /// Alertas is not filled here and stays the empty list from its initializer.
        /// </summary>
        public Viatura_Model(tbViaturas_Model viatura)
        {
            Matricula = viatura.teMatricula;
            Marca = new Marca_Model() { Id = viatura.inMarca, Designacao = viatura.teMarca };
            // IdMarca repeats inMarca, so the model object carries its brand without a separate
            // lookup.
            Modelo = new Modelo_Model() { Id = viatura.inModelo, IdMarca = viatura.inMarca, Designacao = viatura.teModelo };
            NumChassis = viatura.teChassi;
            Cilindrada = viatura.teCilindrada;
            Combustivel = viatura.teCombustivel;
            Tipo = viatura.teTipo;
            Cor = viatura.teCor;
            DataMatricula = viatura.dhData_Matricula;
            DataLivrete = viatura.dhData_Livrete;
            // The owner gets only ids for postal code and locality, so their designations stay
            // null, and the owner's contact fields stay null because the row's contacts go to the
            // vehicle properties below.
            Proprietario = new Cliente_Model()
            {
                Id = viatura.inProprietario,
                Nome = viatura.teNome,
                NIF = viatura.teContribuinte,
                Morada = viatura.teMorada,
                CodigoPostal = new CodigoPostal_Model() { Id = viatura.inCodigo_Postal },
                Localidade = new Localidade_Model() { Id = viatura.inLocalidade },
                AutorizaTransmissaoDados = viatura.loAutorizo_Transmissao_Dados
            };
            Email = viatura.teMail;
            Telefone = viatura.teTelefone;
            Sms = viatura.teSMS;
            Contacto = viatura.teContacto;
        }
    }
}
