/*
 * Holds an int Id, five strings and a bool Html. Nothing here ties Html to ModeloHtml or parses
 * Funcionarios or Grupos.
 */
namespace Model.Notificacoes
{
    public class NotificacoesModel
    {
        public int Id { get; set; }

        public string Nome { get; set; }

        public string Funcionarios { get; set; }

        public string Grupos { get; set; }

        public string EmailGeral { get; set; }

        public bool Html { get; set; }

        public string ModeloHtml { get; set; }
    }
}
