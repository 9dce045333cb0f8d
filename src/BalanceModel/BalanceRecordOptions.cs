/*
 * Bit flags for a balance record, one power of two each, so several options combine into one
 * value.
 */
using System;

namespace ZentaLor.Data.Models.BalanceModel
{
    [Flags]
    public enum BalanceRecordOptions
    {
        RemiseEnPourcentage = 1,
        UniteGratuit = 2,
        Retour = 4,
        QteChanged = 8,
        PrixChanged = 16,
        RemiseAppliquee = 32,
        QteCanSplited = 64
    }
}
