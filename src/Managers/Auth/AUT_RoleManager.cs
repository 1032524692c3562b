/*
 * Checks whether a role name appears among a user's roles, either in a list already given or by
 * loading the roles through AUT_UserManager.GetRoles. Names match exactly and case-sensitively.
 */
using Logic.Models.Auth;
using System.Collections.Generic;
using System.Linq;

namespace Logic.Managers.Auth
{
    public static class AUT_RoleManager
    {
        public static bool IsRoleInList(List<AUT_UserRoles> roles, string roleName)
        {
            return roles.Where(r => r.Name == roleName).Count() > 0;
        }

        public static bool IsRoleInUser(int idUsuario, string roleName)
        {
            AUT_UserManager userManager = new AUT_UserManager();
            List<AUT_UserRoles> roles = userManager.GetRoles(idUsuario);

            // A failed or null lookup becomes an empty list, so the check answers false instead of
            // throwing.
            if (!userManager.Success || roles == null)
            {
                roles = new List<AUT_UserRoles>();
            }

            return roles.Where(r => r.Name == roleName).Count() > 0;
        }
    }
}
