/*
 * Contract for any result that carries its original message as a read-write string.
 */
namespace MelvoLix
{
    public interface IRetorno
    {
        string MensagemOriginal { get; set; }
    }
}
