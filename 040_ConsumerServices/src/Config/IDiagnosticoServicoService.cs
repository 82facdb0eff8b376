/*
 * Declares one asynchronous diagnostic test returning DiagnosticoServicoModel, plus an enum of
 * three members valued 0 to 2.
 */
using Consumer.Services.Infra.Diagnostico;
using System.Threading.Tasks;

namespace Consumer.Services.Config
{
    public interface IDiagnosticoServicoService
    {
        Task<DiagnosticoServicoModel> RodarTesteAsync();
    }

    public enum DiagnosticoServicoEnum
    {
        Auth = 0,
        Manager = 1,
        MeldaNiaPolling = 2
    }
}
