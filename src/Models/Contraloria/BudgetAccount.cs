/*
 * Plain account record whose IdParentBudgetAccount links it to another account by id, with 0 as
 * the default for every numeric field.
 */
using System.Collections.Generic;
using Logic.Managers.Contraloria;

namespace Logic.Models.Contraloria
{
    public class BudgetAccount
    {
        public int IdBudgetAccount { get; set; } = 0;
        public int TypeAccount { get; set; } = 0; //0: Cuenta final 1: SubCuenta 2: Cuenta
        public int IdParentBudgetAccount { get; set; } = 0;
        /// <summary>
        /// Has no initializer, so this list is null until a caller assigns one.
        /// </summary>
        public List<CTRA_ItemDep> AffectedAparments { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public int IdContpaq { get; set; } = 0;
        public int ExerciseYear { get; set; } = 0;
    }
}
