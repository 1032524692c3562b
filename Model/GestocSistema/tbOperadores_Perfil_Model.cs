/*
 * Pairs a short byCodigo with a string teDescricao, with no logic.
 */
namespace Model.GestocSistema
{
    public class tbOperadores_Perfil_Model
    {
        public short byCodigo { get; set; }

        public string teDescricao { get; set; }
    }
}
