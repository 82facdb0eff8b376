/*
 * Result separators whose Description holds the literal character, so reading the description
 * gives the delimiter, including tab and newline.
 */
namespace MelvoLix
{
    using System.ComponentModel;

    public enum SeparadoresResultado
    {
        [Description("|")]
        Pipe,

        [Description(";")]
        PontoVirgula,

        [Description(",")]
        Virgula,
        [Description("\t")]
        TABULACAO,
        [Description("\n")]
        Linha
    }
}
