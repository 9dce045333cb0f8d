/*
 * Holds shared blank images for the two user kinds, one static instance of them, and the two-digit
 * rounding constant.
 */
using ZentaLor.Root;

namespace ZentaLor.Common
{
    public class Images
    {
        public static Images Instance { get; } = new Images();

        public byte[] AdminUser { get; } = ImagesBytes.Blank();
        public byte[] SimpleUser { get; } = ImagesBytes.Blank();
    }

    public static class BaseUtils
    {
        public const int NbrDigitRound = 2;
    }
}
