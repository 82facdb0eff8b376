/*
 * A fixed string property and a generic NaoLocalizado that returns text for an id of any type.
 */
namespace Consumer.ServiceAbstractions.Services.Geral
{
    public interface IMensagemService
    {
        string RemoverItemFicha { get; }

        string NaoLocalizado<T>(T id, string origem);
    }
}
