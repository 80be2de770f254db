/*
 * Reads the XML file named by the only argument, parses it into a LabelValue and prints its type
 * and contents. It then prints one kind of detail, chosen by the value type or contents: roles,
 * role assignments, an IPSec rule count, dictionary pairs or plain list values. Last, it prints
 * whether the label validates and writes the label back out as XML. The exit code is 2 for a wrong
 * argument count and 0 otherwise.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common;

namespace Example
{
    /// <summary>
    /// Reads a LabelValue XML file, prints what it holds and whether it is valid, then prints it
    /// back as XML.
    /// </summary>
    public static class Program
    {
        public static int Main(String[] args)
        {
            // Any count other than one prints usage and returns before any file is read.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: Example.exe <label.xml>");
                return 2;
            }

            // The whole file is read as text and handed to the parser in one call.
            LabelValue label = CommonObjectParser.ParseLabelValue(File.ReadAllText(args[0]));
            Console.WriteLine("Type:     " + label.ValueType);
            Console.WriteLine("Contents: " + label.ValueContents);

            // The value type is tested before the contents kind. A Role label therefore prints
            // roles even when its contents are a dictionary.
            if (label.ValueType == ValueTypeType.Role)
            {
                foreach (RbacRole role in label.ValueListRbac)
                {
                    // A null Permissions list prints as 0 instead of being dereferenced.
                    Console.WriteLine("Role:     {0} ({1} permissions)", role.RoleType, role.Permissions == null ? 0 : role.Permissions.Count);
                }
            }
            else if (label.ValueType == ValueTypeType.AssignRoles)
            {
                foreach (AssignRole assignment in label.ValueListAssignRole)
                {
                    Console.WriteLine("Assigned: {0} -> {1}", assignment.Name, assignment.RoleName);
                }
            }
            else if (label.ValueType == ValueTypeType.IPSec)
            {
                Console.WriteLine("IPSec rules: " + (label.ValueIPSecItem.PolicyRules == null ? 0 : label.ValueIPSecItem.PolicyRules.Count));
            }
            else if (label.ValueContents == ValueContentsType.Dictionary || label.ValueContents == ValueContentsType.OrderedList)
            {
                foreach (KeyValuePair<String, String> pair in label.ValueDictionary)
                {
                    Console.WriteLine("Value:    {0} = {1}", pair.Key, pair.Value);
                }
            }
            else if (label.ValueList != null)
            {
                foreach (String value in label.ValueList)
                {
                    Console.WriteLine("Value:    " + value);
                }
            }

            // The validation result is only printed. An invalid label still returns 0.
            Console.WriteLine("Valid:    " + label.ValidateContentsAndType());
            Console.WriteLine(CommonObjectParser.CreateLabelValueXmlString(label));
            return 0;
        }
    }
}
