/*
 * Flat record of one tier for reports, with no behaviour: identity, region and relation names with
 * their Ar pairs, contacts, registration numbers, capital, balance and details of the last
 * operation. Every member is a settable auto-property with no validation, so values arrive exactly
 * as the filler sets them.
 */
using System;

namespace ZentaLor.Data.Models.Reporting
{
    public class TierReport
    {
        public int ID { set; get; }
        public string Matricule { set; get; }
        public string RaisonSociale{set;get;}
        public string RaisonSocialeAr{set;get;}
        public string Nom{set;get;}
        public string Prenom{set;get;}
        public string NomAr{set;get;}
        public string PrenomAr{set;get;}
        public DateTime DateNaissance{set;get;}
        public string LieuNaissance{set;get;}
        public string IdentificationNational{set;get;}
        public string Fonction{set;get;}
        public string FonctionAr{set;get;}
        public string Etablissement{set;get;}
        public string EtablissementAr{set;get;}
        public string RegionID{set;get;}
        public string Region{set;get;}
        public string RegionAr{set;get;}
        public string Relation{set;get;}
        public string RelationAr{set;get;}
        public string BaseRelation{set;get;}
        public string BaseRelationAr{set;get;}
        public string NomPere{set;get;}
        public string NomMere{set;get;}
        public string Adresse{set;get;}
        public string Tel{set;get;}
        public string Mobile{set;get;}
        public string Email{set;get;}
        public string SiteWeb{set;get;}
        public string ReseauxSociaux{set;get;}
        public string RC{set;get;}
        public string NIS{set;get;}
        public string NIF{set;get;}
        public string NumArticle{set;get;}
        /// <summary>
        /// Only the decimal members carry = 0, which equals their default anyway; string members
        /// read null and DateNaissance reads DateTime.MinValue when not set.
        /// </summary>
        public decimal Capital { set; get; } = 0;
        public decimal Solde {set;get;} = 0;
        public decimal DateDernOperation{set;get;} = 0;
        public decimal TypeDernOperation{set;get;} = 0;
        public decimal MontantDernOperation{set;get;} = 0;
        public decimal VersementDernOperation{set;get;} = 0;
    }
}
