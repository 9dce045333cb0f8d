/*
 * Shared model types: DossierRefVariable numbers three variable kinds, two delegates each take an
 * Entity, and ClasseurEnum names the eight Classeur bits, 1 through 128, that Agent's Classeur1 to
 * Classeur8 test.
 */
using ZentaLor.Data.Schema;
using ZentaLor.Root;
using System;
using System.ComponentModel.DataAnnotations;

namespace ZentaLor.Data.Models
{
    public enum DossierRefVariable
    {
        CodebarAutoValue = 0,
        DossierName = 1,
        DossierUndetachable = 2
    }
    public delegate void CreateObjectEvent(Entity entity);
    public delegate void CreateEntityEvent(Entity entity);

    [Flags]
    public enum ClasseurEnum
    {
        Classeur_1 = 1,
        Classeur_2 = 2,
        Classeur_3 = 4,
        Classeur_4 = 8,
        Classeur_5 = 16,
        Classeur_6 = 32,
        Classeur_7 = 64,
        Classeur_8 = 128,
    }
}
