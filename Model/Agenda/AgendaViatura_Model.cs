/*
 * A vehicle's plate, make and model, its owner's id and name, and whether data transmission is
 * authorised.
 */
namespace Model.Agenda
{
    public class AgendaViatura_Model
    {
        public string Matricula { get; set; }

        public string Marca { get; set; }

        public string Modelo { get; set; }

        public int IdProprietario { get; set; }

        public string Proprietario { get; set; }

        public bool AutorizaTransmissaoDados { get; set; }
    }
}
