/*
 * Holds four settable string values, with no logic or validation of its own.
 */
using System;

namespace Common
{    
    public class AssignRole
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string RoleName { get; set; }
        public string SignInMethod { get; set; }
    }

}
