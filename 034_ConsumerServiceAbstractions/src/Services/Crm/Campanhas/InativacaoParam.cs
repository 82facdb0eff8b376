
/*
 * Declares an empty parameter type that has no members.
 */
namespace Consumer.ServiceAbstractions.Services.Crm.Campanhas;

public class InativacaoParam
{
}
