/*
 * Converts quantities in both directions between a piece count, a palette-unit-piece split and the
 * text form of that split; the factors uniteParPalette and pieceParUnite drive each conversion.
 * The class holds no fields, so its shared instance can serve any caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ZentaLor.Qte
{
    public interface IQte
    {
        decimal Qte { get; set; }
    }

    public enum StockControlMode
    {
        None = 0,
        Signaler,
        Bloquer,
        Ajuster,
        SelonArticle,
        Global
    }

    public enum QteMode
    {
        Piece,
        Unite,
        Palette
    }

    /// <summary>
    /// Unit of measure passed with a quantity; the expressions are written the same without it.
    /// </summary>
    public class UniteMesureItem { }

    /// <summary>
    /// Quantities kept as palettes, units (cartons) and pieces, and their text form "1P+2U+5".
    /// </summary>
    public class QteHelper
    {
        public static QteHelper Default { get; } = new QteHelper();

        /// <summary>
        /// The count of pieces.
        /// </summary>
        public decimal GetQte(decimal palette, decimal uniteParPalette, decimal unite, decimal pieceParUnite, decimal piece)
        {
            // Each product is rounded to three decimals, but the pieces are not: 1 palette of 10
            // units, plus 2 units and 5 pieces, at 12 pieces a unit, gives 120 + 24 + 5 = 149.
            return Math.Round(palette * uniteParPalette * pieceParUnite, 3) + Math.Round(unite * pieceParUnite, 3) + piece;
        }

        /// <summary>
        /// Splits a count of pieces into whole palettes, whole units and the pieces left; a level
        /// whose factor is 1 holds nothing.
        /// </summary>
        public bool TryDetectCoulissageFormQte(decimal qte, decimal uniteParPalette, decimal pieceParUnite, out decimal palette, out decimal unite, out decimal piece)
        {
            // With factors 10 and 12, 149 pieces give 1 palette (149 / 120 truncated) with 29
            // left, then 2 units and 5 pieces, which GetQte folds back to 149. When
            // uniteParPalette is 1, no palettes are taken and everything goes to units.
            // pieceParUnite must not be 0 when uniteParPalette is above 1, or the division throws.
            palette = uniteParPalette > 1 ? Math.Truncate(qte / (uniteParPalette * pieceParUnite)) : 0m;
            piece = qte - palette * uniteParPalette * pieceParUnite;
            unite = pieceParUnite > 1 ? Math.Truncate(piece / pieceParUnite) : 0m;
            piece -= unite * pieceParUnite;
            return true;
        }

        public bool CheckEditedQte(decimal stock, decimal palette, decimal uniteParPalette, decimal unite, decimal pieceParUnite, decimal piece)
        {
            // A quantity equal to the stock passes.
            return GetQte(palette, uniteParPalette, unite, pieceParUnite, piece) <= stock;
        }

        public string GetQteExpression(decimal palette, decimal uniteParPalette, decimal unite, decimal pieceParUnite, decimal piece)
        {
            // Zero parts are left out, so 1, 0 and 5 give "1P+5", and all zeros give an empty
            // string.
            var parts = new List<string>();
            if (palette != 0m)
                parts.Add(Text(palette) + "P");
            if (unite != 0m)
                parts.Add(Text(unite) + "U");
            if (piece != 0m)
                parts.Add(Text(piece));
            return string.Join("+", parts);
        }

        public string GetQteExpression(decimal palette, decimal uniteParPalette, decimal unite, decimal pieceParUnite, decimal piece, UniteMesureItem uniteMesure, bool isArabic)
        {
            return GetQteExpression(palette, uniteParPalette, unite, pieceParUnite, piece);
        }

        public string GetQteExpression(decimal qte, decimal uniteParPalette, decimal pieceParUnite, UniteMesureItem uniteMesure, bool isArabic)
        {
            TryDetectCoulissageFormQte(qte, uniteParPalette, pieceParUnite, out var palette, out var unite, out var piece);
            return GetQteExpression(palette, uniteParPalette, unite, pieceParUnite, piece);
        }

        /// <summary>
        /// Reads "1P+2U+5" back: case and spaces ignored, "." or "," as decimal mark, each part at
        /// most once, a bare number is pieces.
        /// </summary>
        public bool TryScanQteExpression(string text, out decimal palette, out decimal unite, out decimal piece)
        {
            palette = unite = piece = 0m;
            var seen = new HashSet<char>();
            // "1p + 2u + 5" becomes the tokens "1P", "2U" and "5" here. A null text throws. An
            // empty text or a trailing plus leaves an empty token, which then fails to parse.
            foreach (var token in string.Concat(text.Split(' ', '\t')).ToUpperInvariant().Split('+'))
            {
                var kind = token.Length > 0 && (token[token.Length - 1] == 'P' || token[token.Length - 1] == 'U') ? token[token.Length - 1] : ' ';
                var number = kind == ' ' ? token : token.Substring(0, token.Length - 1);
                // Only a decimal point is allowed, so a sign, a thousands separator or an exponent
                // fails; "1,5U" reads as 1.5 units. A second bare number also fails, because its
                // kind ' ' is already in the set.
                if (!seen.Add(kind) || !decimal.TryParse(number.Replace(',', '.'), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var value))
                {
                    palette = unite = piece = 0m;
                    return false;
                }
                if (kind == 'P')
                    palette = value;
                else if (kind == 'U')
                    unite = value;
                else
                    piece = value;
            }
            return true;
        }

        private static string Text(decimal value)
        {
            // Prints up to twelve decimals with a dot and no trailing zeros: 2.50 prints as 2.5
            // and 3.000 prints as 3.
            return value.ToString("0.############", CultureInfo.InvariantCulture);
        }
    }
}
