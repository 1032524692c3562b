/*
 * Builds a reception document view from one sales header row, spreading its flat columns into
 * nested client, vehicle, branch and employee objects; lines, checklist parts and services stay
 * empty lists until filled separately.
 */
using System;
using System.Collections.Generic;
using Model.Zensazo;

namespace Model.RececaoAtiva
{
    /// <summary>
    /// The reception document of a vehicle (a sales header, tbVendas_Cabecalhos) with its client, vehicle, lines and checklist.
    /// </summary>
    public class Documento_Model
    {
        public string TipoDoc { get; set; }
        public int NumDoc { get; set; }
        public int Nivel { get; set; }
        public int inEstado { get; set; }
        public bool CheckIn { get; set; }
        public int IdOperador { get; set; }
        /// <summary>
        /// The initializers keep Filial, Cliente, Viatura and the three lists non-null after the
        /// empty constructor; Funcionario has none and stays null there.
        /// </summary>
        public Filial_Model Filial { get; set; } = new Filial_Model();
        public int IdCentro { get; set; }
        public int inCanal_Venda { get; set; }
        public int inTipo_Servico { get; set; }
        public DateTime DtEmissao { get; set; }
        public DateTime DtExecucao { get; set; }
        public DateTime DtEntrada { get; set; }
        public DateTime DtSaida { get; set; }
        public DateTime DtPrevista { get; set; }
        public string Nome { get; set; }
        public string Contacto { get; set; }
        public string Telefone { get; set; }
        public string Telemovel { get; set; }
        public string ResumoServicosEfectuar { get; set; }
        public string Quilometros { get; set; }
        public decimal TotalLiquido { get; set; }
        public string Encomenda { get; set; }
        public string Requisicao { get; set; }
        /// <summary>
        /// TotalRegistos is not set by the header constructor and stays 0 there.
        /// </summary>
        public int TotalRegistos { get; set; }
        public Cliente_Model Cliente { get; set; } = new Cliente_Model();
        public Viatura_Model Viatura { get; set; } = new Viatura_Model();
        public Funcionario_Model Funcionario { get; set; }
        public List<DocumentoLinha_Model> Linhas { get; set; } = new List<DocumentoLinha_Model>();
        public List<ParteViaturaInfo_Model> PartesInfo { get; set; } = new List<ParteViaturaInfo_Model>();
        public List<tbWeb_ServicoItemOR_Model> ServicosEfectuar { get; set; } = new List<tbWeb_ServicoItemOR_Model>();

        public Documento_Model()
        {
        }

        public Documento_Model(tbVendas_Cabecalhos_Model cabecalho)
        {
            TipoDoc = cabecalho.teDocumento_Tipo;
            NumDoc = cabecalho.inDocumento_Numero;
            Nivel = cabecalho.byTipo;
            inEstado = cabecalho.inEstado;
            IdOperador = cabecalho.byOperador;
            Filial = new Filial_Model() { Id = cabecalho.byFilial };
            IdCentro = cabecalho.inCentro;
            inCanal_Venda = cabecalho.inCanal_Venda;
            inTipo_Servico = cabecalho.inTipo_Servico;
            DtEmissao = cabecalho.dhData_Emissao;
            DtExecucao = cabecalho.dhData_Execucao;
            DtEntrada = cabecalho.dhData_Inicio;
            DtSaida = cabecalho.dhData_Fim;
            DtPrevista = cabecalho.dhData_Prevista_Entrega;
            Nome = cabecalho.teNome;
            Contacto = cabecalho.teContacto;
            Telefone = cabecalho.teTelefone;
            Telemovel = cabecalho.teTelemovel;
            // Joins summary and work text with a carriage return and line feed only when the work
            // text has content: summary A and work B give A, newline, B, while empty or null work
            // text gives just A.
            ResumoServicosEfectuar = string.IsNullOrEmpty(cabecalho.meTrabalhos_Efectuar) ? cabecalho.teResumo : cabecalho.teResumo + "\r\n" + cabecalho.meTrabalhos_Efectuar;
            Quilometros = cabecalho.teQuilometros;
            TotalLiquido = cabecalho.moTotal_Liquido;
            Encomenda = cabecalho.teEncomenda;
            Requisicao = cabecalho.teRequisicao;
            // The client is rebuilt from header columns instead of a client row: postal code and
            // locality get only designations, so their ids stay 0, and SMS takes the header's
            // mobile number.
            Cliente = new Cliente_Model()
            {
                Id = cabecalho.inCliente,
                Nome = cabecalho.teNome,
                NIF = cabecalho.teContribuinte,
                Morada = cabecalho.teMorada,
                CodigoPostal = new CodigoPostal_Model() { Designacao = cabecalho.teCodigo_Postal },
                Localidade = new Localidade_Model() { Designacao = cabecalho.teLocalidade },
                Email = cabecalho.teMail,
                SMS = cabecalho.teTelemovel,
                Telefone = cabecalho.teTelefone,
                Contacto = cabecalho.teContacto
            };
            // A non-empty process value takes the plate's place: process P1 with plate AB gives
            // P1, and an empty or null process falls back to the plate.
            Viatura = new Viatura_Model() { Matricula = string.IsNullOrEmpty(cabecalho.teProcesso) ? cabecalho.teMatricula : cabecalho.teProcesso };
            // A header value that is not a whole number, such as null, empty or 3;5, yields
            // employee id 0, while 7 yields 7.
            Funcionario = new Funcionario_Model() { Id = int.TryParse(cabecalho.teFuncionarios, out int funcionario) ? funcionario : 0 };
        }
    }
}
