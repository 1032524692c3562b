/*
 * Holds a vehicle with its owner's details flattened into the same object, built either empty or
 * from the reception's vehicle model. The converting constructor copies flat fields directly and
 * reads nested objects through null-conditional access. A missing brand, model, owner, locality or
 * postal code therefore gives id 0 and null text instead of an exception. Fields it never touches,
 * such as teLivrete, the complementary texts and loInativo, keep their defaults.
 */
using System;

namespace Model.Zensazo
{
    public class tbViaturas_Model
    {
        public tbViaturas_Model()
        {
        }

        /// <summary>
        /// The vehicle typed at the reception (Documento_Logic.AdicionaViatura).
        /// </summary>
        public tbViaturas_Model(RececaoAtiva.Viatura_Model viatura)
        {
            teMatricula = viatura.Matricula;
            // With no brand, the id falls back to 0 and the name to null; the model lines below
            // follow the same pattern.
            inMarca = viatura.Marca?.Id ?? 0;
            teMarca = viatura.Marca?.Designacao;
            inModelo = viatura.Modelo?.Id ?? 0;
            teModelo = viatura.Modelo?.Designacao;
            teChassi = viatura.NumChassis;
            teCilindrada = viatura.Cilindrada;
            teCombustivel = viatura.Combustivel;
            teTipo = viatura.Tipo;
            teCor = viatura.Cor;
            dhData_Matricula = viatura.DataMatricula;
            dhData_Livrete = viatura.DataLivrete;
            // Every owner field goes through Proprietario?., so with no owner the id is 0, the
            // texts are null and consent is false.
            inProprietario = viatura.Proprietario?.Id ?? 0;
            teNome = viatura.Proprietario?.Nome;
            teMorada = viatura.Proprietario?.Morada;
            teContribuinte = viatura.Proprietario?.NIF;
            // Two null-conditional steps mean an owner with no locality still yields 0 instead of
            // failing.
            inLocalidade = viatura.Proprietario?.Localidade?.Id ?? 0;
            inCodigo_Postal = viatura.Proprietario?.CodigoPostal?.Id ?? 0;
            // Defaults to false when there is no owner, so a missing owner is never read as
            // consent.
            loAutorizo_Transmissao_Dados = viatura.Proprietario?.AutorizaTransmissaoDados ?? false;
            // The contact fields come from the vehicle model, not from its owner, so they are
            // filled even when Proprietario is null.
            teMail = viatura.Email;
            teTelefone = viatura.Telefone;
            teSMS = viatura.Sms;
            teContacto = viatura.Contacto;
        }

        public string teMatricula { get; set; }

        public int inMarca { get; set; }

        public string teMarca { get; set; }

        public int inModelo { get; set; }

        public string teModelo { get; set; }

        public string teChassi { get; set; }

        public string teCilindrada { get; set; }

        public string teCombustivel { get; set; }

        public string teTipo { get; set; }

        public string teCor { get; set; }

        public DateTime dhData_Matricula { get; set; }

        public DateTime dhData_Livrete { get; set; }

        public string teLivrete { get; set; }

        public int inProprietario { get; set; }

        public string teNome { get; set; }

        public string teMorada { get; set; }

        public int inLocalidade { get; set; }

        public int inCodigo_Postal { get; set; }

        public string teContribuinte { get; set; }

        public string teMail { get; set; }

        public string teTelefone { get; set; }

        public string teSMS { get; set; }

        public string teContacto { get; set; }

        public bool loAutorizo_Transmissao_Dados { get; set; }

        public string teComplementar_1 { get; set; }

        public string teComplementar_2 { get; set; }

        public string teComplementar_3 { get; set; }

        public string teComplementar_4 { get; set; }

        public string teComplementar_6 { get; set; }

        public string teComplementar_7 { get; set; }

        public string teComplementar_8 { get; set; }

        public bool loInativo { get; set; }
    }
}
