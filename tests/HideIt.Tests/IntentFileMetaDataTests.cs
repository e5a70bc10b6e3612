/*
 * Checks that the document name comes from the provider's _display_name entry when present, and
 * otherwise from the path's last segment.
 */
using System.Collections.Generic;
using HideIt.Models;
using Xunit;

namespace HideIt.Tests
{
    public class IntentFileMetaDataTests
    {
        [Fact]
        public void DocumentNameIsProvidersDisplayNameElsePathsFileName()
        {
            // The path alone would give "42", so "a.sal" can only come from the metadata. The
            // constructor never reads "_size".
            var content = new IntentFileMetaData("/document/42", new Dictionary<string, string> { ["_display_name"] = "a.sal", ["_size"] = "3" });
            var file = new IntentFileMetaData("/sdcard/notes.sal", new Dictionary<string, string>());

            Assert.Equal("a.sal", content.DocumentName);
            Assert.Equal("notes.sal", file.DocumentName);
        }
    }
}
