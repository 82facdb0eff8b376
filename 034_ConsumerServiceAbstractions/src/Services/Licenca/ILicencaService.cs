/*
 * License contract: returns a MeldaniaAuthDto, reads and saves an SPackage, and clears keys, with
 * each result wrapped in a response object.
 */
using Consumer.CommonObjects.Responses;
using CALVONO.Gestor.Dto;
using Consumer.ServiceAbstractions.Services.Licenca.LicencaModels;

namespace Consumer.ServiceAbstractions.Services.Licenca
{
    public interface ILicencaService
    {
        SingleResponse<MeldaniaAuthDto> RetornarMeldaNiaAuth();

        SingleResponse<SPackage> RetornaPacoteLocal();

        IExecutionResponse SalvarPacote(SPackage pkg);

        IExecutionResponse LimparChaves();
    }
}
