using System;
using System.Collections;
using System.Collections.Generic;
// ------------------------------------------------------------------------------
//  ACLDictionaryCompare.cs
// This is not the best way to sort entries by IP address.  But since ristrict sites ACL can 
// only have 11 entries ( at 7P), I am not going to spend too much time on writng a generic 
// solution.
// ------------------------------------------------------------------------------
namespace Common
{
    /// <summary>
    /// The guts of this class are all in the .Net framework. We're just providing some sugar on top.
    /// 
    /// THese IP address are parsed into 2 string. First one is IP address, second one is an entry number.
    /// The result to sort should always be alphbetical except we need to some extra juice to sort the entry
    /// number. Since the entry number is not in the front of or in the middle of string, we can compare
    /// down to that sting assuming the specification of Dictionary class, which is eventually Comparer.
    /// 
    /// The possible culprit would be address changes like ::1.
    /// </summary>
    public class ACLDictionaryCompare<K> : IComparer<string> 
    {
        public int Compare(string key1, string key2)
        {

            // Only '-' splits a key, so an address part that itself holds a dash would be cut
            // short and compared wrongly.
            char[] delimiterChar = {'-'};

            //Split strings.  Strings that look like 9.9.9.9-3 will
            //be broken into an array of values of "9.9.9.9" and 3
            //such that the string [0] = 9.9.9.9 and string[1] = 3
            string[] key1Strings = key1.Split(delimiterChar);
            // A key with no dash yields a single element, and any later read of index 1 for it
            // throws IndexOutOfRangeException.
            string[] key2Strings = key2.Split(delimiterChar);

            //only compare keys that have two keys that have to IP address like strings
            //   respectively.
            int result = key1Strings[0].CompareTo(key2Strings[0]);

            //if the IP address is the same compare the numbers at the end of the
            //string.  This will make sure that all ACLs are sorted by IP address and entry
            //order
            if (result == 0)
            {
                // This branch runs only when both address parts match. A non-numeric entry part
                // makes Convert.ToInt32 throw FormatException, and a null part converts to 0.
                int i1 = Convert.ToInt32(key1Strings[1]);
                int i2 = Convert.ToInt32(key2Strings[1]);
                return i1.CompareTo(i2);
            }
            else
            {
                // Different addresses fall back to comparing the whole keys. Because the address parts
                // already differ, the order this gives follows from the address text, compared by
                // character and not by numeric value.
                return key1.CompareTo(key2);
            }
        }
    }
}
