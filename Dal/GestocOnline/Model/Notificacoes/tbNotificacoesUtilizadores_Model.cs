/*
 * Links a notification to a user by their two ids.
 */
namespace Dal.GestocOnline.Model.Notificacoes
{
    public class tbNotificacoesUtilizadores_Model
    {
        public int IdNotificacao { get; set; }

        public int IdUtilizador { get; set; }
    }
}
