/*
 * Contract for content that reports which fiscal document model it belongs to.
 */
namespace MelvoLix.NFe
{
    using CALVONO.Common.Fiscal;

    public interface IConteudoModelo
    {
        ModelosDocumentoFiscal Modelo { get; }
    }
}
