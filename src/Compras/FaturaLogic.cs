/*
 * Holds an empty class with only a parameterless constructor and no behaviour.
 */
namespace Logic.Compras
{
    public class FaturaLogic
    {
        public FaturaLogic()
        {
        }
    }
}
