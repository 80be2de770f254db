/*
 * Tests LabelValue: reading values as typed values, validation, emptiness and uniqueness,
 * certificate values, comparing labels and copying them. The two helpers build List and Dictionary
 * labels from strings, so each test states its values inline.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// Typed values, comparing them and copying them.
    /// </summary>
    public class LabelValueTests
    {
        /// <summary>
        /// A small self-signed certificate, DER in Base64.
        /// </summary>
        internal const String CertificateBase64 = "MIIB/DCCAWWgAwIBAgIUYBjiEY12iPtaba/UnqICeAUp2KYwDQYJKoZIhvcNAQELBQAwDzENMAsGA1UEAwwEdGVzdDAgFw0yNjEyMTQxMDE5MjhaGA8yMTI2MTEyMDEwMTkyOFowDzENMAsGA1UEAwwEdGVzdDCBnzANBgkqhkiG9w0BAQEFAAOBjQAwgYkCgYEAv/ZwGM7AmgPXgNq55j6kJ+H4zR86NSSgSgtSJt32ikwPaNNt8XV21SGqKNDhKe6ZZz4pZpGeJ7X7a3+75ZVebXFrSSs8h8vxRIihgrpw5CkDI3zhQB3TNPcpDZyfLj/9PkS/1G5O7oPQE2I3SYRlB8HeeFRmT7u8Wl0YHZcFZ5cCAwEAAaNTMFEwHQYDVR0OBBYEFO9cu+qg1xeX7wbsWycbDrZKuCgvMB8GA1UdIwQYMBaAFO9cu+qg1xeX7wbsWycbDrZKuCgvMA8GA1UdEwEB/wQFMAMBAf8wDQYJKoZIhvcNAQELBQADgYEAJE7QiN+cYfJxVrtgayqNQGdOIez7G8MN3i/rJOPuSJPDeQncaFB+IQTOAmLmab16njoAYZuofqMvcNsdBnpTjAlPCfW2iobaqpRcGZx/Ilr8g5EgJ8NZ4+FFUBAKVr+5TRuKKso9fttAGQO+cdLtMDyiNcr09sRP3oMXgguWhxo=";

        /// <summary>
        /// The strings are stored as given; conversion to the value type happens inside LabelValue
        /// when a value is read.
        /// </summary>
        private static LabelValue List(ValueTypeType type, params String[] values)
        {
            return new LabelValue(new List<String>(values), ValueContentsType.List, type);
        }

        /// <summary>
        /// Arguments alternate key and value, so ("a","1","b","2") gives {a:1, b:2}. An odd count
        /// fails on the last key, and a repeated key fails in Dictionary.Add. The type is always
        /// Int, so values are checked as integers.
        /// </summary>
        private static LabelValue Dictionary(params String[] keysAndValues)
        {
            Dictionary<String, String> dict = new Dictionary<String, String>();
            for (int i = 0; i < keysAndValues.Length; i += 2)
            {
                dict.Add(keysAndValues[i], keysAndValues[i + 1]);
            }
            return new LabelValue(dict, ValueContentsType.Dictionary, ValueTypeType.Int);
        }

        #region Typed values

        [Fact]
        public void ValuesReadBackTyped()
        {
            Guid guid = Guid.NewGuid();

            // Values given in their own types read back equal through GetTypedValue.
            Assert.Equal(42, new LabelValue(42, ValueContentsType.Value, ValueTypeType.Int).GetTypedValue());
            Assert.Equal(true, new LabelValue(true).GetTypedValue());
            Assert.Equal(guid, new LabelValue(guid).GetTypedValue());
            Assert.Equal(IPAddress.Parse("192.0.2.10"), new LabelValue(IPAddress.Parse("192.0.2.10"), ValueContentsType.Value, ValueTypeType.IPAddress).GetTypedValue());
            Assert.Equal(new Uri("https://example.org/a"), new LabelValue(new Uri("https://example.org/a"), ValueContentsType.Value, ValueTypeType.Uri).GetTypedValue());
            Assert.Equal("text", new LabelValue("text", ValueContentsType.Value, ValueTypeType.String).ValueAsString());
            // String input is converted when read: "7" gives 7, and "FALSE" gives false, so
            // boolean parsing ignores case.
            Assert.Equal(7, new LabelValue("7", ValueContentsType.Value, ValueTypeType.Int).ValueAsInt());
            Assert.False(new LabelValue("FALSE", ValueContentsType.Value, ValueTypeType.Bool).ValueAsBool());
            // Hex is read without a prefix: "1F" is 1×16 + 15 = 31.
            Assert.Equal(31, new LabelValue("1F", ValueContentsType.Value, ValueTypeType.Hex).ValueAsHex());
            Assert.Equal(guid, new LabelValue(guid).ValueAsGuid());
            Assert.Equal(1.5, new LabelValue(1.5, ValueContentsType.Value, ValueTypeType.Decimal).ValueAsDouble());
            // The expected value is the double 2.5, and boxed equality requires the same type. The
            // test therefore expects a Decimal value, even one given as a decimal, to read back as
            // a double.
            Assert.Equal(2.5, new LabelValue(2.5m, ValueContentsType.Value, ValueTypeType.Decimal).GetTypedValue());
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), new LabelValue(new DateTime(2026, 1, 2, 3, 4, 5), ValueContentsType.Value, ValueTypeType.Date).ValueAsDate());
            Assert.Equal("1", Dictionary("a", "1").ValueAsDictionary()["a"]);
            // Each string in an Int list is converted, giving a List<Object> of ints.
            Assert.Equal(new List<Object> { 1, 2 }, List(ValueTypeType.Int, "1", "2").GetTypedValue());
        }

        [Fact]
        public void ReadingAValueAsTheWrongTypeThrows()
        {
            // One element that cannot be parsed makes the whole list read throw.
            Assert.Throws<LocksmithValueException>(() => List(ValueTypeType.Int, "1", "x").GetTypedValue());
            // "yes" is not accepted as a boolean.
            Assert.Throws<LocksmithValueException>(() => new LabelValue("yes", ValueContentsType.Value, ValueTypeType.Bool).ValueAsBool());
            // ValueAsString refuses a list of two values.
            Assert.Throws<LocksmithValueException>(() => List(ValueTypeType.String, "a", "b").ValueAsString());
            // ValueAsList refuses dictionary contents.
            Assert.Throws<LocksmithValueException>(() => Dictionary("a", "1").ValueAsList());
        }

        /// <summary>
        /// The cases give a valid port range of 1 to 65534. Hex digits may be in either case but
        /// may not carry "0x". For Pin, "NOT_SET" is accepted only in that exact case.
        /// </summary>
        [Theory]
        [InlineData(ValueTypeType.Port, "1", true)]
        [InlineData(ValueTypeType.Port, "65534", true)]
        [InlineData(ValueTypeType.Port, "0", false)]
        [InlineData(ValueTypeType.Port, "65535", false)]
        [InlineData(ValueTypeType.Hex, "aF09", true)]
        [InlineData(ValueTypeType.Hex, "0x1F", false)]
        [InlineData(ValueTypeType.Pin, "NOT_SET", true)]
        [InlineData(ValueTypeType.Pin, "not_set", false)]
        [InlineData(ValueTypeType.EmailAddress, "not an address", false)]
        public void ValidateContentsAndTypeChecksEachType(ValueTypeType type, String value, Boolean valid)
        {
            Assert.Equal(valid, new LabelValue(value, ValueContentsType.Value, type).ValidateContentsAndType());
        }

        [Fact]
        public void ValidateContentsAndTypeChecksTheContents()
        {
            // Value contents holding two items are invalid: the contents kind must fit the number
            // of values.
            Assert.False(new LabelValue(new List<String> { "a", "b" }, ValueContentsType.Value, ValueTypeType.String).ValidateContentsAndType());
            // An empty element makes an Int list invalid, yet an empty dictionary value is valid.
            // A value that is not an integer still makes the dictionary invalid.
            Assert.False(List(ValueTypeType.Int, "1", "").ValidateContentsAndType());
            Assert.True(Dictionary("a", "1", "b", "").ValidateContentsAndType());
            Assert.False(Dictionary("a", "x").ValidateContentsAndType());
        }

        [Fact]
        public void IsEmptyAndContentsAreUnique()
        {
            // A label is empty when it has no values, when every list item is empty or null, or
            // when every dictionary value is empty.
            Assert.True(new LabelValue(ValueContentsType.List, ValueTypeType.String).IsEmpty);
            Assert.True(List(ValueTypeType.String, "", null).IsEmpty);
            Assert.False(List(ValueTypeType.String, "a").IsEmpty);
            Assert.True(Dictionary("a", "").IsEmpty);
            // Uniqueness is case-sensitive: "a","a" repeats but "a","A" does not.
            Assert.False(List(ValueTypeType.String, "a", "a").ContentsAreUnique);
            Assert.True(List(ValueTypeType.String, "a", "A").ContentsAreUnique);
        }

        [Fact]
        public void CertificateListKeepsItsCertificates()
        {
            X509Certificate2 cert = new X509Certificate2(Convert.FromBase64String(CertificateBase64));

            // A null certificate keeps its place, so the list still has two entries and the second
            // is null.
            LabelValue label = new LabelValue(new List<X509Certificate2> { cert, null }, ValueContentsType.List, ValueTypeType.X509Certificate);

            List<X509Certificate2> certs = label.ValueAsCert();
            Assert.Equal(2, certs.Count);
            Assert.Equal(cert.Thumbprint, certs[0].Thumbprint);
            Assert.Null(certs[1]);
        }

        [Fact]
        public void CertificateTextIsStored()
        {
            // The Base64 text is stored as given, and ValueAsCert parses it into a one-element
            // list.
            LabelValue label = new LabelValue(CertificateBase64, ValueContentsType.Value, ValueTypeType.X509Certificate);

            Assert.Equal(CertificateBase64, label.ValueAsString());
            Assert.Equal("CN=test", label.ValueAsCert()[0].Subject);
            // Base64 that does not hold a certificate is rejected when the label is constructed,
            // not when it is read.
            Assert.Throws<LocksmithValueException>(() => new LabelValue("bm90IGEgY2VydA==", ValueContentsType.Value, ValueTypeType.X509Certificate));
        }

        #endregion

        #region Compare values

        [Fact]
        public void ListsMatchInAnyOrderCountingDuplicates()
        {
            LabelValue list = List(ValueTypeType.String, "x", "y");

            // Lists match in any order, but as counted collections: "x","x" does not match
            // "x","y". The counts, the contents kind and the value type must also agree.
            Assert.True(list.LabelsMatch(List(ValueTypeType.String, "y", "x")));
            Assert.False(list.LabelsMatch(List(ValueTypeType.String, "x", "x")));
            Assert.False(list.LabelsMatch(List(ValueTypeType.String, "x")));
            Assert.False(list.LabelsMatch(new LabelValue(new List<String> { "x", "y" }, ValueContentsType.Value, ValueTypeType.String)));
            Assert.False(list.LabelsMatch(List(ValueTypeType.Server, "x", "y")));
        }

        [Theory]
        [InlineData(ValueTypeType.Server, true)]
        [InlineData(ValueTypeType.Bool, true)]
        [InlineData(ValueTypeType.Enumeration, true)]
        [InlineData(ValueTypeType.String, false)]
        public void SomeTypesCompareWithoutCase(ValueTypeType type, Boolean match)
        {
            // Server, Bool and Enumeration values compare without case, so "True" matches "TRUE".
            // String values compare exactly, so "Host" does not match "host".
            Assert.Equal(match, List(type, "True", "Host").ValuesMatch(List(type, "host", "TRUE")));
            Assert.Equal(match, List(type, "True", "Host").ValuesContain(List(type, "host")));
        }

        [Fact]
        public void ValuesMatchIgnoreCaseComparesSingleValues()
        {
            LabelValue value = new LabelValue("ABC", ValueContentsType.Value, ValueTypeType.String);

            // ValuesMatchIgnoreCase ignores case even for String values, which otherwise compare
            // exactly.
            Assert.True(value.ValuesMatchIgnoreCase(new LabelValue("abc", ValueContentsType.Value, ValueTypeType.String)));
            Assert.False(value.ValuesMatchIgnoreCase(new LabelValue("abd", ValueContentsType.Value, ValueTypeType.String)));
        }

        [Fact]
        public void ValuesContainTakesASubset()
        {
            LabelValue list = List(ValueTypeType.String, "a", "b", "c");

            Assert.True(list.ValuesContain(List(ValueTypeType.String, "c", "a")));
            // Containment counts duplicates: two "a" are not contained in a list with one "a". A
            // longer list is never contained.
            Assert.False(list.ValuesContain(List(ValueTypeType.String, "a", "a")));
            Assert.False(list.ValuesContain(List(ValueTypeType.String, "a", "b", "c", "d")));
        }

        [Fact]
        public void DictionariesMatchOnKeysAndValues()
        {
            LabelValue dict = Dictionary("a", "1", "b", "2");

            // Dictionaries match regardless of order, but both the keys and each value must agree.
            // A dictionary never matches a list.
            Assert.True(dict.LabelsMatch(Dictionary("b", "2", "a", "1")));
            Assert.False(dict.LabelsMatch(Dictionary("a", "1", "c", "2")));
            Assert.False(dict.LabelsMatch(Dictionary("a", "1", "b", "3")));
            Assert.False(dict.ValuesMatch(List(ValueTypeType.Int, "1", "2")));
        }

        #endregion

        #region Copy values

        [Fact]
        public void CopiesKeepTheValues()
        {
            LabelValue list = List(ValueTypeType.String, "a", "b");
            LabelValue dict = Dictionary("a", "1");

            // The copy constructor gives a label that matches its source, for lists and
            // dictionaries alike.
            Assert.True(list.LabelsMatch(new LabelValue(list)));
            Assert.True(dict.LabelsMatch(new LabelValue(dict)));

            LabelValue target = new LabelValue(ValueContentsType.List, ValueTypeType.String);
            // SetValue copies the list. Adding "c" to the source afterwards leaves the target
            // holding only a and b.
            target.SetValue(list);
            list.ValueList.Add("c");
            // A SetValue that fails on the element type leaves the earlier values in place, as the
            // next assert shows.
            Assert.Throws<LocksmithValueException>(() => target.SetValue(new List<Object> { 1 }));
            Assert.Equal(new List<String> { "a", "b" }, target.ValueList);
            // A dictionary label cannot be set into a List target.
            Assert.Throws<LocksmithValueException>(() => target.SetValue(dict));
        }

        [Fact]
        public void CopiesKeepRolesAndAssignments()
        {
            RbacRole role = new RbacRole { RoleType = "admin", Permissions = new List<RolePermission>() };
            AssignRole assignment = new AssignRole { Name = "alice", RoleName = "admin" };
            LabelValue roles = new LabelValue(ValueContentsType.List, ValueTypeType.Role);
            roles.SetValue(new List<RbacRole> { role });
            LabelValue assignments = new LabelValue(ValueContentsType.List, ValueTypeType.AssignRoles);
            assignments.SetValue(new List<AssignRole> { assignment });

            // Copying a label copies the list but not its items: the copy holds the same role and
            // assignment objects.
            Assert.Same(role, new LabelValue(roles).ValueListRbac[0]);
            LabelValue assignmentCopy = new LabelValue(ValueContentsType.List, ValueTypeType.AssignRoles);
            assignmentCopy.SetValue(assignments);
            Assert.Same(assignment, assignmentCopy.ValueListAssignRole[0]);
        }

        #endregion
    }
}
