/*
 * Links an int inGrupo and its string teGrupo to an int inServico.
 */
namespace Model.Gestoc
{
    public class tbFuncionarios_Grupo_Servico_Model
    {
        public int inGrupo { get; set; }

        public string teGrupo { get; set; }

        public int inServico { get; set; }
    }
}
