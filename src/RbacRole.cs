/*
 * Holds one role as plain data: its type, device role and name, permission list, and a
 * default-access flag.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public class RbacRole
    {
        public String RoleType { get; set; }
        public String DeviceRole { get; set; }
        public String DeviceRoleName { get; set; }
        public List<RolePermission> Permissions { get; set; }
        public Boolean DefaultAccessGranted { get; set; }
    }
}
