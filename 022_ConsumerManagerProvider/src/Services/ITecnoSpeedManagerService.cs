/*
 * Declares the asynchronous contract for company, group, license, certificate, city and state
 * operations, each taking one request model from the imported models namespace and returning a
 * task of a response. Every method accepts an optional CancellationToken that defaults to
 * CancellationToken.None.
 */
using Consumer.Manager.Provider.Models.TecnoSpeedManager;
using System.Threading;
using System.Threading.Tasks;

namespace Consumer.Manager.Provider.Services
{
	public interface ITecnoSpeedManagerService
	{
		/// <summary>
		/// Six of the ten operations (activate, deactivate, register company, register group,
		/// update certificate, update company) return the same general response type, so callers
		/// can handle them alike.
		/// </summary>
		Task<TecnoSpeedResponse> ActivateCompanyFiscalModuleTecnoSpeedAsync(ActivateCompanyTecnoSpeedRequest request, CancellationToken cancellationToken = default);
		Task<TecnoSpeedResponse> DeactivateCompanyTecnoSpeedAsync(DeactivateCompanyTecnoSpeedRequest request, CancellationToken cancellationToken = default);
		/// <summary>
		/// Group-with-companies, license activation, cities and states each return their own
		/// response type, so only these carry operation-specific results.
		/// </summary>
		Task<GetGroupWithCompaniesTecnoSpeedResponse> GetGroupWithCompaniesTecnoSpeedAsync(GetGroupWithCompaniesTecnoSpeedRequest request, CancellationToken cancellationToken = default);
		Task<ActivateLicenseTecnoSpeedResponse> ActivateLicenseTecnoSpeedAsync(ActivateLicenseTecnoSpeedRequest request, CancellationToken cancellationToken = default);
		Task<GetCitiesTecnoSpeedResponse> GetCitiesTecnoSpeedAsync(GetCitiesTecnoSpeedRequest request, CancellationToken cancellationToken = default);
		Task<GetStatesTecnoSpeedResponse> GetStatesTecnoSpeedAsync(GetStatesTecnoSpeedRequest request, CancellationToken cancellationToken = default);

		Task<TecnoSpeedResponse> RegisterCompanyTecnoSpeedAsync(RegisterCompanyTecnoSpeedRequest request, CancellationToken cancellationToken = default);

		Task<TecnoSpeedResponse> RegisterGroupTecnoSpeedAsync(RegisterGroupTecnoSpeedRequest request, CancellationToken cancellationToken = default);
		Task<TecnoSpeedResponse> UpdateCertificateNFCeTecnoSpeedAsync(UpdateCertificateNFCeTecnoSpeedRequest request, CancellationToken cancellationToken = default);
		Task<TecnoSpeedResponse> UpdateCompanyTecnoSpeedAsync(UpdateCompanyTecnoSpeedRequest request, CancellationToken cancellationToken = default);
	}
}
