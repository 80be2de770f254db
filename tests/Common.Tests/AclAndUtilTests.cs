/*
 * Tests the ACL key comparer, the date formatting, the filtering of user input for log lines, and
 * the flag helpers in Util.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// ACL entry order and the helpers.
    /// </summary>
    public class AclAndUtilTests
    {
        [Fact]
        public void AclEntriesSortByAddressThenEntryNumber()
        {
            // Keys have the form "address-entry number", and the comparer orders them by address,
            // then by entry number.
            SortedDictionary<String, String> acl = new SortedDictionary<String, String>(new ACLDictionaryCompare<String>());
            acl.Add("10.0.0.2-1", "c");
            acl.Add("10.0.0.1-10", "b");
            acl.Add("10.0.0.1-2", "a");

            // Entry 2 comes before entry 10 at the same address, so entry numbers compare as
            // numbers; plain string order would put "10" first.
            Assert.Equal(new[] { "a", "b", "c" }, acl.Values);
            // A non-numeric entry number makes the comparison throw FormatException, so the insert
            // fails.
            Assert.Throws<FormatException>(() => acl.Add("10.0.0.1-x", "d"));
        }

        [Fact]
        public void DatesAreFormatted()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Invariant culture fixes the month abbreviation and the AM/PM designator. The finally
            // block restores the thread culture for other tests.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                DateTime time = new DateTime(2026, 3, 5, 14, 7, 9);

                Assert.Equal("05 Mar 2026 | 14:07:09", Util.GetPreferredDateTime(time, PreferenceValue.TwentyFourHours));
                // In twelve-hour form, 14:07:09 becomes 02:07:09 PM.
                Assert.Equal("05 Mar 2026 | 02:07:09 PM", Util.GetPreferredDateTime(time, PreferenceValue.TweleveHours));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            // This runs after the culture is restored, and the pattern checks only the shape:
            // year-month-day, hh:mm, AM/PM and a UTC offset.
            Assert.Matches(new Regex(@"^\d{4}-[A-Z][a-z]{2}-\d{2} \d{2}:\d{2} [AP]M \(UTC[+-]\d{2}:\d{2}\)$"), Util.GetCurrentDateTime());
        }

        [Fact]
        public void UserInputCannotStartALogLine()
        {
            // Each CR and each LF becomes its own underscore, so "\r\n" gives two underscores.
            Assert.Equal("a__b_c", Util.FilterUserInputForLogging("a\r\nb\nc"));
        }

        [Fact]
        public void FlagsAreSetAndUnset()
        {
            ItemIdType flags = ItemIdType.None;

            Util.FlagsHelper.Set(ref flags, ItemIdType.Name);
            Util.FlagsHelper.Set(ref flags, ItemIdType.Usage);
            Util.FlagsHelper.Unset(ref flags, ItemIdType.Name);

            // Setting Name and Usage and then unsetting Name leaves only Usage.
            Assert.Equal(ItemIdType.Usage, flags);
            Assert.True(Util.FlagsHelper.IsSet(flags, ItemIdType.Usage));
            Assert.False(Util.FlagsHelper.IsSet(flags, ItemIdType.Name));
        }
    }
}
