using System.Collections.Generic;
using System.IO;

namespace HideIt.Models
{
    public class IntentFileMetaData
    {
        public IntentFileMetaData(string path, Dictionary<string, string> metaData)
        {
            // A content URI's path need not end in the file's name; its provider's display name does.
            DocumentName = metaData.TryGetValue("_display_name", out var displayName) ? displayName : Path.GetFileName(path);
        }

        public string DocumentName { get; }
    }
}
