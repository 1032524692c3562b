/*
 * Holds a branch reference that carries only its numeric id.
 */
namespace Model.RececaoAtiva
{
    public class Filial_Model
    {
        public int Id { get; set; }
    }
}
