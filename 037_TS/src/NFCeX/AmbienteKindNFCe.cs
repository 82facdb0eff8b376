/*
 * Defines two explicit values, 1 and 2, which cross COM as integers.
 */
using System;
using System.Runtime.InteropServices;

namespace NFCeX
{
    [Guid("1BA73C22-735E-44E7-8E46-2611F0464EB7")]
    public enum AmbienteKindNFCe
    {
        akProducao = 1,
        akHomologacao = 2
    }
}
