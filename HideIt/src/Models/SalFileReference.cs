/*
 * Holds a file's IntentFileMetaData together with its content bytes in CryptedContent.
 */
namespace HideIt.Models
{
    public class SalFileReference
    {
        public IntentFileMetaData MetaData { get; set; }

        public byte[] CryptedContent { get; set; }
    }
}
