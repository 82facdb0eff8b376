
/*
 * Carries the unit-of-work pair and database settings passed to the factory, plus calls to
 * prepare, disconnect and refresh the connection.
 */
namespace Consumer.ServiceAbstractions.Services;

public interface IUnitOptions
{
    IConsumerUnitOfWork? Unit { get; set; }
    IConsumerCmdUnitOfWork? CmdUnit { get; set; }
    bool AllowDisconnect { get; }
    DbAccessSettings DbSettings { get; }

    void Prepare();
    bool Disconnect();
    bool RefreshConnecion();
}
