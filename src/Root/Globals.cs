/*
 * Holds process-wide static state that the model code reads: a price-rounding switch, the quantity
 * ceiling, a language flag, the signed-in agent, a split-quantity override and byte-coded enums
 * for document and operation types, plus one bit helper. Every member is static, and all but the
 * constant and the config instance can be reassigned, so any change made by one caller is seen by
 * every later caller in the process.
 */
using ZentaLor.Data.Models.AgentModel;

namespace ZentaLor.Root
{
    public class GlobalConfig
    {
        public bool Round2DigitPrix { get; set; }
    }

    public static class Globals
    {
        public const int MAX_QTE = 999999;

        public static GlobalConfig GlobalConfigs { get; } = new GlobalConfig();

        public static bool isArabic { get; set; }
    }

    public static class Settings
    {
        /// <summary>
        /// The signed-in agent, set by the calling program after its own sign-in.
        /// </summary>
        public static Agent CurrentAgent { get; set; }
    }

    public static class Document
    {
        public enum TypeDocument : byte
        {
            Comptable = 20
        }
    }

    public static class Compta
    {
        public enum TypeOperation : byte
        {
            Versement = 1,
            Depense = 2
        }
    }
}

namespace ZentaLor.Root.Properties.Settings
{
    public static class MachineSettings
    {
        public static bool IgnoreQtePieceCanSplited { get; set; }
    }
}

namespace ZentaLor.Root.Helper
{
    public static class BitwiseHelper
    {
        /// <summary>
        /// The value with the flag's bits set or cleared.
        /// </summary>
        public static byte GetValue(byte value, byte flag, bool on)
        {
            // Example: value 255 with flag 4 and on false gives 255 & ~4 = 251, and turning the
            // same flag on again gives 251 | 4 = 255.
            return on ? (byte)(value | flag) : (byte)(value & ~flag);
        }
    }
}
