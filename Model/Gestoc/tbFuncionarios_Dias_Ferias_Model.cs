/*
 * Holds three int values with no inCodigo; nothing here checks them.
 */
namespace Model.Gestoc
{
    public class tbFuncionarios_Dias_Ferias_Model
    {
        public int inFuncionario { get; set; }

        public int inAno { get; set; }

        public int inDias { get; set; }
    }
}
