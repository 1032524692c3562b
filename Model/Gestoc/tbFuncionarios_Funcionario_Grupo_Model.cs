/*
 * Holds int and string pairs, a short byFilial and a bool loInactivo, which is false when unset.
 */
namespace Model.Gestoc
{
    public class tbFuncionarios_Funcionario_Grupo_Model
    {
        public int inFuncionario { get; set; }

        public string teNome { get; set; }

        public int inGrupo { get; set; }

        public string teGrupo { get; set; }

        public short byFilial { get; set; }

        public bool loInactivo { get; set; }
    }
}
