/*
 * Carries the values a printed document needs as one flat object: codes and dates, amounts,
 * payment mode and cash box, old and new balance, the Cout amounts, the DateDebutEcheance and
 * NombreEcheances schedule, the article list, and the tier's identity, bank and vehicle details.
 * It has no behaviour; every member is a plain settable auto-property, so whatever builds it must
 * fill each field the report uses.
 */
using System;

namespace ZentaLor.Data.Models.Reporting
{
    public class DocumentReport
    {
        public int ID { set; get; }
        public Byte TypeDocument { set; get; }
        public string CodeDocument { set; get; }
        public string CodeBar { set; get; }
        /// <summary>
        /// DateTime properties have no initializer and read DateTime.MinValue when not set.
        /// </summary>
        public DateTime DateDocument { set; get; }
        /// <summary>
        /// The = 0 initializers repeat decimal's default, so an amount left unset reads 0 either
        /// way.
        /// </summary>
        public decimal MontantHT { set; get; } = 0;
        public decimal MontantTTC { set; get; } = 0;
        public decimal MontantTimbre { set; get; } = 0;
        public decimal MontantTotal { set; get; } = 0;
        public decimal Versement { set; get; } = 0;
        public decimal MontantCharges { set; get; } = 0;
        public decimal MontantRetour { set; get; } = 0;
        public decimal MontantRemiseGlobale { set; get; } = 0;
        public decimal MontantRemiseFidelite { set; get; } = 0;
        public string ModePaiement { set; get; }
        /// <summary>
        /// Each Ar property sits beside the property with the same base name and is filled on its
        /// own; nothing in this class links the two.
        /// </summary>
        public string ModePaiementAr { set; get; }
        public string Caisse { set; get; }
        public string CaisseAr { set; get; }
        public decimal AncienSolde { set; get; } = 0;
        public decimal NouveauSolde { set; get; } = 0;
        public decimal CaisseVerement { set; get; } = 0;
        public decimal CaisseRendu { set; get; } = 0;
        public string MontantEnLettre { set; get; }
        public string MontantEnLettreAr { set; get; }
        public decimal Tonage { set; get; } = 0;
        public decimal Volume { set; get; } = 0;
        public string CodeBonCommande { set; get; }
        public DateTime DateBonCommande { set; get; }
        public string Agent { set; get; }
        public decimal CoutCarburant { set; get; } = 0;
        public decimal CoutChargement { set; get; } = 0;
        public decimal CoutDechargement { set; get; } = 0;
        public decimal CoutFraisMission { set; get; } = 0;
        public decimal CoutTransportMarge { set; get; } = 0;
        public string Magasin { set; get; }
        public string MagasinAr { set; get; }
        public string MagasinAdresse { set; get; }
        public string Article { set; get; }
        public string ArticleAr { set; get; }
        public DateTime DateDebutEcheance { set; get; }
        /// <summary>
        /// NombreCheques is text while NombreEcheances is an int, so only the latter reads 0 when
        /// unset; unset strings read null.
        /// </summary>
        public string NombreCheques { set; get; }
        public int NombreEcheances { set; get; } = 0;
        public decimal MontantAvance { set; get; } = 0;
        public decimal MontantParEcheance { set; get; } = 0;
        public string ListeArticles { set; get; }
        public string TierMatricule { set; get; }
        public string RaisonSociale { set; get; }
        public string RaisonSocialeAr { set; get; }
        public DateTime DateDernOperation { set; get; }
        public string Nom { set; get; }
        public string Prenom { set; get; }
        public string NomAr { set; get; }
        public string PrenomAr { set; get; }
        public string NomPere { set; get; }
        public string NomMere { set; get; }
        /// <summary>
        /// DateNaiss is a string here, so it holds whatever text the filler supplies and no date
        /// default applies.
        /// </summary>
        public string DateNaiss { set; get; }
        public string LieuNaiss { set; get; }
        public string IdentificationNationnal { set; get; }
        public string Fonction { set; get; }
        public string FonctionAr { set; get; }
        public string Etablissement { set; get; }
        public string EtablissementAr { set; get; }
        public string JourPaiement { set; get; }
        public string Capital { set; get; }
        public string Tel { set; get; }
        public string Mobile { set; get; }
        public string Email { set; get; }
        public string RC { set; get; }
        public string NIS { set; get; }
        public string NIF { set; get; }
        public string NumArticle { set; get; }
        public string NumCompte { set; get; }
        public string Banque { set; get; }
        public string BanqueAr { set; get; }
        public string Chauffeur { set; get; }
        public string ChauffeurAr { set; get; }
        public string Matricule { set; get; }
        public string Vehicule { set; get; }
        public string VehiculeAr { set; get; }
    }
}
