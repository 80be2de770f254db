/*
 * Pairs a permission string with a selected flag as a value type.
 */
using System;

namespace Common
{
    public struct RolePermission
    {
        public String PermissionValue { get; set; }
        public Boolean Selected { get; set; }
    }
}
