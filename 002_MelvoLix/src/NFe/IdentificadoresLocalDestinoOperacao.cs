/*
 * Destination location identifiers; only the internal operation code, one, is defined.
 */
namespace MelvoLix.NFe
{
    public enum IdentificadoresLocalDestinoOperacao : byte
    {
        OperacaoInterna = 1
    }
}
