/*
 * Checks Helper's identifier, description and author rules. Each rule returns null when the text
 * passes, or a message whose Message is the resource text of the rule that was broken. The
 * assembly attribute turns off parallel test runs for the whole assembly, so its tests run one at
 * a time.
 */
using torneTec.SystemDesk.Components.TestPointMappingEditor.Internal;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Tests
{
    /// <summary>The name, description and author rules of Internal/Helper that renames and dialogs rest on.</summary>
    public class NameRulesTests
    {
        /// <summary>
        /// Builds a string of count 'a' characters, used to probe length limits at and just past
        /// each bound.
        /// </summary>
        private static string Letters(int count)
        {
            return new string('a', count);
        }

        [Fact]
        public void AutosarIdentifier()
        {
            // AUTOSAR identifiers: empty is refused, 128 characters pass and 129 exceed the limit.
            // The first character must be a letter, so underscore and digit are refused there.
            // Later characters may be letters, digits or underscores. A hyphen and a non-ASCII
            // letter such as ä are refused.
            Assert.Equal(Resources.StringEmptyMessageText, Helper.CheckForAutosarIdentifier(string.Empty).Message);
            Assert.Null(Helper.CheckForAutosarIdentifier(Letters(128)));
            Assert.Equal(Resources.NameCIdentifierExceedMaximumLengthsMessageText, Helper.CheckForAutosarIdentifier(Letters(129)).Message);
            Assert.Equal(Resources.NameARIdentifierFirstCharacterInvalidMessageText, Helper.CheckForAutosarIdentifier("_a").Message);
            Assert.Equal(Resources.NameARIdentifierFirstCharacterInvalidMessageText, Helper.CheckForAutosarIdentifier("1a").Message);
            Assert.Null(Helper.CheckForAutosarIdentifier("a_1"));
            Assert.Equal(Resources.NameCIdentifierNotAllowedCharactersMessageText, Helper.CheckForAutosarIdentifier("a-b").Message);
            Assert.NotNull(Helper.CheckForAutosarIdentifier("a\u00e4"));
        }

        [Fact]
        public void CIdentifier()
        {
            // C identifiers: null passes when the second argument is true, and empty is refused
            // when it is false. Unlike the AUTOSAR rule, a leading underscore passes. An
            // underscore plus 127 letters (128 characters) passes and 129 exceed the limit. A
            // leading digit or a space is refused.
            Assert.Null(Helper.CheckForCIdentifier(null, true));
            Assert.Equal(Resources.StringEmptyMessageText, Helper.CheckForCIdentifier(string.Empty, false).Message);
            Assert.Null(Helper.CheckForCIdentifier("_x", false));
            Assert.Null(Helper.CheckForCIdentifier("_" + Letters(127), false));
            Assert.Equal(Resources.NameCIdentifierExceedMaximumLengthsMessageText, Helper.CheckForCIdentifier(Letters(129), false).Message);
            Assert.Equal(Resources.NameCIdentifierFirstCharacterInvalidMessageText, Helper.CheckForCIdentifier("1x", false).Message);
            Assert.Equal(Resources.NameCIdentifierNotAllowedCharactersMessageText, Helper.CheckForCIdentifier("x y", false).Message);
        }

        [Fact]
        public void DescriptionAndAuthorLength()
        {
            // Descriptions accept null and allow up to 32000 characters. Authors accept empty and
            // allow up to 128. Both report StringTooLongMessageText one character past the limit.
            Assert.Null(Helper.CheckDescription(null));
            Assert.Null(Helper.CheckDescription(Letters(32000)));
            Assert.Equal(Resources.StringTooLongMessageText, Helper.CheckDescription(Letters(32001)).Message);
            Assert.Null(Helper.CheckAuthor(string.Empty));
            Assert.Null(Helper.CheckAuthor(Letters(128)));
            Assert.Equal(Resources.StringTooLongMessageText, Helper.CheckAuthor(Letters(129)).Message);
        }
    }
}
