/*
 * Repository contract for WIZARDOPCOES; all its members come from IBaseRepositorio.
 */
using DeliveryIntegration.Domain.Entities;

namespace DeliveryIntegration.Domain.Interfaces.Repositories
{
    public interface IWizardOpcoesRepositorio : IBaseRepositorio<WIZARDOPCOES>
    {
    }
}
