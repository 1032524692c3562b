/*
 * Defines the user account model, which extends BaseModel with name, contact, address, login and
 * disabled fields.
 */
namespace Logic.Models.Auth
{
    public class AUT_User : BaseModel
    {
        public int Id_User { get; set; }
        public string Name { get; set; }
        public string LastName { get; set; }
        public string CellPhone { get; set; }
        public string Street { get; set; }
        public string Colony { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public bool IsDisabled { get; set; }
    }

    /// <summary>
    /// Describes one role assigned to a user, with both the role id and the user-role link id.
    /// </summary>
    public class AUT_UserRoles
    {
        public int Id_Role { get; set; }
        public int Id_UserRole { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
