/*
 * A plain data holder with no logic, one instance per document line, combining document, article,
 * store, pricing, tax, quantity, family, accounting, delivery, expiry and tier fields. Nothing
 * here computes or checks values, so amounts, quantity splits and formula strings are only as
 * consistent as the code that fills them.
 */
using System;

namespace ZentaLor.Data.Models.Reporting
{
    public class DocumentDetailReport
    {
        public int DocumentID { get; set; }
        public string CodeDocument { get; set; }
        public DateTime DateDocument { get; set; }

        public int NumOrdre { get; set; }

        public int ArticleID { get; set; }
        public string CodeArticle { get; set; }
        public string CodeBar { get; set; }
        public string Designation { get; set; }
        public string DesignationAr { get; set; }

        public byte TypeArticle { get; set; }

        public int MagasinID { get; set; }
        public string Magasin { get; set; }
        public string MagasinAr { get; set; }

        /// <summary>
        /// Prix, PrixNet, the two discount fields, TauxTVA and the three amounts are independent
        /// decimals; no property here derives one from another.
        /// </summary>
        public decimal Prix { get; set; }
        public decimal PrixNet { get; set; }

        public decimal Remise { get; set; }
        public decimal Remise_P { get; set; }
        public decimal TauxTVA { get; set; }
        public decimal MontantNet { get; set; }
        public decimal MontantTVA { get; set; }
        public decimal MontantTTC { get; set; }


        /// <summary>
        /// The quantity text comes in pairs, one plain and one with the Ar suffix, as do the unit
        /// and piece signs below it.
        /// </summary>
        public string QteExpression { get; set; }
        public string QteExpressionAr { get; set; }
        public string SigneUniteFr { get; set; }
        public string SigneUniteAr { get; set; }
        public string SignePieceFr { get; set; }
        public string SignePieceAr { get; set; }

        
        /// <summary>
        /// Each quantity block has the same shape: a total, its palette, unit and piece parts, the
        /// piece-per-unit and unit-per-palette factors, then a formula string pair. The Reste,
        /// Chargement, Dechargement and Declaration blocks below repeat this layout field for
        /// field.
        /// </summary>
        public decimal Qte { get; set; }
        public decimal QtePalette { get; set; }
        public decimal QteUnite { get; set; }
        public decimal QtePiece { get; set; }
        public decimal QtePieceParUnite { get; set; }
        public decimal QteUniteParPalette { get; set; }

        public string QteFormule { get; set; }
        public string QteFormuleAr { get; set; }


        public decimal QteReste { get; set; }
        public decimal QteRestePalette { get; set; }
        public decimal QteResteUnite { get; set; }
        public decimal QteRestePiece { get; set; }
        public decimal QteRestePieceParUnite { get; set; }
        public decimal QteResteUniteParPalette { get; set; }

        public string QteResteFormule { get; set; }
        public string QteResteFormuleAr { get; set; }


        public decimal QteChargement { get; set; }
        public decimal QteChargementPalette { get; set; }
        public decimal QteChargementUnite { get; set; }
        public decimal QteChargementPiece { get; set; }
        public decimal QteChargementPieceParUnite { get; set; }
        public decimal QteChargementUniteParPalette { get; set; }

        public string QteChargementFormule { get; set; }
        public string QteChargementFormuleAr { get; set; }


        public decimal QteDechargement { get; set; }
        public decimal QteDechargementPalette { get; set; }
        public decimal QteDechargementUnite { get; set; }
        public decimal QteDechargementPiece { get; set; }
        public decimal QteDechargementPieceParUnite { get; set; }
        public decimal QteDechargementUniteParPalette { get; set; }

        public string QteDechargementFormule { get; set; }
        public string QteDechargementFormuleAr { get; set; }

        public decimal QteDeclaration { get; set; }
        public decimal QteDeclarationPalette { get; set; }
        public decimal QteDeclarationUnite { get; set; }
        public decimal QteDeclarationPiece { get; set; }
        public decimal QteDeclarationPieceParUnite { get; set; }
        public decimal QteDeclarationUniteParPalette { get; set; }

        public string QteDeclarationFormule { get; set; }
        public string QteDeclarationFormuleAr { get; set; }


        /// <summary>
        /// Three independent flags, so a line may carry any combination of them.
        /// </summary>
        public bool Retour { get; set; }
        public bool Consigne { get; set; }
        public bool Service { get; set; }

        public string Famille { get; set; }
        public string FamilleAr { get; set; }
        public string SousFamille { get; set; }
        public string SousFamilleAr { get; set; }

        public string CodeBonCommande { get; set; }
        public DateTime DateBonCommande { get; set; }

        /// <summary>
        /// Precision is a byte stored next to Tonage and Mesure; how it is applied is left to the
        /// code that reads this row.
        /// </summary>
        public decimal Tonage { get; set; }
        public decimal Mesure { get; set; }
        public byte Precision { get; set; }

        /// <summary>
        /// The accounting chapter and article identifiers are strings, unlike the int IDs elsewhere
        /// in this class.
        /// </summary>
        public string ComptabChapitreID { get; set; }
        public string ComptabChapitre { get; set; }
        public string ComptabCahpitreAr { get; set; }

        public string ComptabArticleID { get; set; }
        public string ComptabArticle { get; set; }
        public string ComptabArticleAr { get; set; }

        /// <summary>
        /// DateTime fields are non-nullable, so an unfilled date reads as DateTime.MinValue rather
        /// than null.
        /// </summary>
        public DateTime DateLivraison { get; set; }

        public DateTime DatePeremption { get; set; }
        public decimal Garantie { get; set; }
        public decimal NombreJoursGarantie { get; set; }

        public int TierID { get; set; }
        public string RaisonSociale { get; set; }
        public string RaisonSocialeAr { get; set; }
    }
}
