/*
 * Gives two explicit values, 2 and 1, the same numbers AmbienteKindNFCe uses.
 */
using System;
using System.Runtime.InteropServices;

namespace NFeX
{
    [Guid("1CDDC866-4DEB-420C-8020-2A612574C6B3")]
    public enum Ambiente
    {
        akHomologacao = 2,
        akProducao = 1
    }
}
