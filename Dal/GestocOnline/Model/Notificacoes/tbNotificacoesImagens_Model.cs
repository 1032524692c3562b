/*
 * An image linked to a notification through IdNotificacao.
 */
namespace Dal.GestocOnline.Model.Notificacoes
{
    public class tbNotificacoesImagens_Model
    {
        public int Id { get; set; }

        public int IdNotificacao { get; set; }

        public string Imagem { get; set; }
    }
}
