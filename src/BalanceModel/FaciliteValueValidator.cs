/*
 * Holds instalment terms whose setters recompute one another, and isValid checks the result. The
 * constructor stores its four values as given, so they agree only after a setter has run.
 */
using System;

namespace ZentaLor.Data.Models.Facilites
{
    /// <summary>
    /// Instalment terms kept as PrixVente = MontantAvance + NbEcheances x MontantEcheance: a new
    /// price, advance or count gives the instalment again; a new instalment gives the advance.
    /// </summary>
    public class FaciliteValueValidator
    {
        private decimal _prixVente;
        private decimal _montantAvance;
        private int _nbEcheances;
        private decimal _montantEcheance;

        public FaciliteValueValidator(decimal prixVente, decimal montantAvance, int nbEcheances, decimal montantEcheance)
        {
            _prixVente = prixVente;
            _montantAvance = montantAvance;
            _nbEcheances = nbEcheances;
            _montantEcheance = montantEcheance;
        }

        public decimal PrixVente { get { return _prixVente; } set { _prixVente = value; ComputeEcheance(); } }
        public decimal MontantAvance { get { return _montantAvance; } set { _montantAvance = value; ComputeEcheance(); } }
        public int NbEcheances { get { return _nbEcheances; } set { _nbEcheances = value; ComputeEcheance(); } }

        public decimal MontantEcheance
        {
            get { return _montantEcheance; }
            set
            {
                _montantEcheance = value;
                // The advance is neither rounded nor checked here. Price 1000 with 4 instalments
                // of 150 gives an advance of 400; instalments of 300 give -200, which isValid
                // rejects.
                _montantAvance = _prixVente - _nbEcheances * value;
            }
        }

        public bool isValid()
        {
            return _nbEcheances > 0 && _montantAvance >= 0 && _montantAvance <= _prixVente && _montantEcheance >= 0;
        }

        private void ComputeEcheance()
        {
            // A count of zero or less leaves the instalment as it was, so there is no division by
            // zero. Price 1000, advance 200 and count 4 give 200; price 1000, no advance and count
            // 3 give 333.33.
            if (_nbEcheances > 0)
                _montantEcheance = Math.Round((_prixVente - _montantAvance) / _nbEcheances, 2);
        }
    }
}
