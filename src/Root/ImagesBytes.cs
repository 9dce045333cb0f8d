/*
 * Supplies icons as PNG byte arrays read once from an embedded resource and handed out as separate
 * clones. Each named icon and each list slot is therefore a distinct array, so reference identity
 * tells which icon a property returned, even though the bytes are equal. PngList keeps eight such
 * arrays reachable by index, and the two subclasses each expose one shared Default instance.
 */
using System.IO;
using System.Linq;

namespace ZentaLor.Root
{
    /// <summary>
    /// The program's icons. The art is missing: each icon is its own copy of one blank PNG, so the
    /// icon chosen can still be told apart.
    /// </summary>
    public static class ImagesBytes
    {
        /// <summary>
        /// Static initializers run in textual order, so _blank is read before the property
        /// initializers below call Blank(). Moved below them, Blank() would clone a null array and
        /// throw.
        /// </summary>
        private static readonly byte[] _blank = Read();

        public static byte[] Blank()
        {
            // Clone gives each caller its own array, which is what lets reference comparison
            // separate icons.
            return (byte[])_blank.Clone();
        }

        private static byte[] Read()
        {
            // The resource name must match exactly; GetManifestResourceStream returns null for an
            // unknown name, and the CopyTo below would then throw.
            using (var stream = typeof(ImagesBytes).Assembly.GetManifestResourceStream("blank.png"))
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }

        public static byte[] Caisse_16 { get; } = Blank();
        public static byte[] Compte_16 { get; } = Blank();
        public static byte[] Fournisseur_24 { get; } = Blank();
        public static byte[] Client_24 { get; } = Blank();
        public static byte[] Vendeur_24px { get; } = Blank();
        public static byte[] Employee_24 { get; } = Blank();
        public static byte[] Boss_24 { get; } = Blank();
        public static byte[] Actionnaire_24 { get; } = Blank();
        public static byte[] ClientIndirect_16px { get; } = Blank();
        public static byte[] Service_16 { get; } = Blank();
        public static byte[] Stock_Ok { get; } = Blank();
        public static byte[] Stock_Notif { get; } = Blank();
        public static byte[] Stock_Alert { get; } = Blank();
        public static byte[] Stock_Plat { get; } = Blank();
        public static byte[] Exclamation_Red_16 { get; } = Blank();
        public static byte[] VersementEcheance_16 { get; } = Blank();
    }

    /// <summary>
    /// A small fixed list of icons chosen by index.
    /// </summary>
    public class PngList
    {
        /// <summary>
        /// Only indexes 0 to 7 are valid; any other index throws IndexOutOfRangeException from the
        /// array access.
        /// </summary>
        private readonly byte[][] _icons = Enumerable.Range(0, 8).Select(i => ImagesBytes.Blank()).ToArray();

        public byte[] this[int index] => _icons[index];
    }

    public class BanquePng : PngList
    {
        public static BanquePng Default { get; } = new BanquePng();
    }

    public class TierPng : PngList
    {
        public static TierPng Default { get; } = new TierPng();
    }
}
