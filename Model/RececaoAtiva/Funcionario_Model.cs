/*
 * Holds an employee as id and name, built either empty or from an employee row's code and name.
 */
using Model.Gestoc;

namespace Model.RececaoAtiva
{
    public class Funcionario_Model
    {
        public int Id { get; set; }
        public string Nome { get; set; }

        public Funcionario_Model()
        {
        }

        public Funcionario_Model(tbFuncionarios_Model funcionario)
        {
            Id = funcionario.byCodigo;
            Nome = funcionario.teNome;
        }
    }
}
