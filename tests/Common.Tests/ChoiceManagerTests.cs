/*
 * Tests lookups through the shared ChoiceManager.Instance over the two shipped choice documents:
 * listing a set by id, finding one choice by id, by value or by both, and rejecting unknown ones.
 */
using System;
using System.Linq;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// Choice lists over the shipped choice documents.
    /// </summary>
    public class ChoiceManagerTests
    {
        [Fact]
        public void ChoicesAreFoundByIdAndByValue()
        {
            ChoiceManager choices = ChoiceManager.Instance;

            var set = choices.GetChoicesById("SnmpV3PrivacyProtocol");

            // The choices come back in the same order as the enum's names.
            Assert.Equal(Enum.GetNames(typeof(LSSnmpV3PrivacyProtocolType)), set.Select(c => c.ChoiceLabelValue.ValueAsString()));
            Assert.All(set, c => Assert.True(c.IsEnabledChoice));
            // The test expects the second privacy choice to be the AES entry, and each lookup
            // below must return that same object.
            ChoiceValue aes = set[1];
            Assert.Same(aes, choices.ChoiceById(aes.ChoiceId));
            Assert.Same(aes, choices.ChoiceByValue("AES"));
            Assert.Equal(aes.ChoiceId, choices.ChoiceIdByValue("AES"));
            Assert.Same(aes, choices.GetChoiceByIdValue("SnmpV3PrivacyProtocol", "AES"));
            Assert.Equal(Enum.GetNames(typeof(LSSnmpV3AuthenticationProtocolType)), choices.GetChoicesById("SnmpV3AuthenticationProtocol").Select(c => c.ChoiceLabelValue.ValueAsString()));
        }

        [Fact]
        public void UnknownChoicesAreRefused()
        {
            ChoiceManager choices = ChoiceManager.Instance;

            // Unknown ids and values throw LocksmithValueException, as does a value looked up
            // under a choice set that does not hold it.
            Assert.Throws<LocksmithValueException>(() => choices.GetChoicesById("Colour"));
            Assert.Throws<LocksmithValueException>(() => choices.ChoiceById("ChoiceColour"));
            Assert.Throws<LocksmithValueException>(() => choices.ChoiceByValue("RC4"));
            Assert.Throws<LocksmithValueException>(() => choices.ChoiceIdByValue("RC4"));
            Assert.Throws<LocksmithValueException>(() => choices.GetChoiceByIdValue("SnmpV3PrivacyProtocol", "MD5"));
            // This id gives null instead of throwing, so callers of ChoiceById must handle both
            // outcomes.
            Assert.Null(choices.ChoiceById("ChoiceSymantec"));
        }
    }
}
