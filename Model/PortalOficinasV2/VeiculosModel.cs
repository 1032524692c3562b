/*
 * Holds one vehicle of a client by plate with brand, model, fuel, colour and owner name;
 * registration, insurance and inspection dates are nullable, so an unknown date stays null instead
 * of a default.
 */
using System;

namespace Model.PortalOficinasV2
{
    public class VeiculosModel
    {
        public string Matricula { get; set; }

        public string Marca { get; set; }

        public string Modelo { get; set; }

        public string Combustivel { get; set; }

        public string Cor { get; set; }

        public DateTime? DataMatricula { get; set; }

        public int IdCliente { get; set; }

        public string Nome { get; set; }

        public DateTime? DataSeguro { get; set; }

        public DateTime? DataInspecao { get; set; }
    }
}
