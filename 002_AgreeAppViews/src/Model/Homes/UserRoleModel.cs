/*
 * Pairs each UserRole value with its display name and finds the entry for a given role.
 */
using System.Collections.Generic;
using System.Linq;
using AgreeApp.Logics.Enums;

namespace AgreeApp.Views.Model.Homes;

public class UserRoleModel
{
    public UserRole UserRole { get; set; }

    public string RoleName { get; set; }

    /// <summary>
    /// Returns a new list on every call, always with the same six roles in this order and names
    /// read from AppResources at that moment.
    /// </summary>
    public static List<UserRoleModel> GetUserRoles()
    {
        return new List<UserRoleModel>()
        {
            new () { UserRole = UserRole.Manager, RoleName = AppResources.UserRole_Manager},
            new () { UserRole = UserRole.ManagerAndSigner, RoleName = AppResources.UserRole_ManagerAndSigner},
            new () { UserRole = UserRole.DocsManager, RoleName = AppResources.UserRole_DocsManager},
            new () { UserRole = UserRole.DocsManagerAndSigner, RoleName = AppResources.UserRole_DocsManagerAndSigner},
            new () { UserRole = UserRole.DocsViewer, RoleName = AppResources.UserRole_DocsViewer},
            new () { UserRole = UserRole.Signer, RoleName = AppResources.UserRole_Signer},
        };
    }

    /// <summary>
    /// A null list gives null. Otherwise the result is the first entry with a matching role, or
    /// null when none matches; a null userRole never matches because a lifted comparison with null
    /// is false.
    /// </summary>
    public static UserRoleModel GetUserRole(List<UserRoleModel> roles, UserRole? userRole)
    {
        if (roles is null)
        {
            return null;
        }

        return roles.FirstOrDefault(t => t.UserRole == userRole);
    }
}
