/*
 * Declares two settable string properties, Mensagem and Detalhe, with no behaviour.
 */
namespace Consumer.Abstractions.Operations
{
    public interface IInfoDetalhe
    {
        string Mensagem { get; set; }

        string Detalhe { get; set; }
    }
}
