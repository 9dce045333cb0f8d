/*
 * Lists the price types and hands out one TypeDocumentItem for each document type and sub-type,
 * created on first request and shared after that.
 */
using System.Collections.Concurrent;
using ZentaLor.Root;

namespace ZentaLor.Documents
{
    public enum TypePrix : byte
    {
        Defaut = 0,
        TypePrix1 = 1,
        TypePrix2 = 2,
        TypePrixU = 3,
        TypePrixGros = 4,
        TypePrix3 = 5,
        TypePrixMontant = 6,
        TypePrixMontantU = 7
    }

    public class TypeDocumentItem
    {
        public byte[] Image { get; } = ImagesBytes.Blank();
    }

    /// <summary>
    /// The description of each document type and sub-type, with its icon.
    /// </summary>
    public class TypeDocumentProvider
    {
        private readonly ConcurrentDictionary<int, TypeDocumentItem> _items = new ConcurrentDictionary<int, TypeDocumentItem>();

        public static TypeDocumentProvider Instance { get; } = new TypeDocumentProvider();

        /// <summary>
        /// The type fills the high byte and the sub-type the low byte, so each pair gets its own
        /// key: 3 and 7 give 3 x 256 + 7 = 775.
        /// </summary>
        public TypeDocumentItem this[byte typeDocument, byte subTypeDocument] => _items.GetOrAdd(typeDocument << 8 | subTypeDocument, _ => new TypeDocumentItem());
    }
}
