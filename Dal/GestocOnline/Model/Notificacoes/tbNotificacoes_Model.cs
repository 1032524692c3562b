/*
 * A notification with its title, message text and date.
 */
using System;

namespace Dal.GestocOnline.Model.Notificacoes
{
    public class tbNotificacoes_Model
    {
        public int Id { get; set; }

        public string Titulo { get; set; }

        public string Mensagem { get; set; }

        public DateTime Data { get; set; }
    }
}
