/*
 * Saves four separate settings: a token string, optional client and computer codes, and a
 * product-import flag.
 */
using Consumer.CommonObjects.Responses;

namespace Consumer.ServiceAbstractions.Services.Configuracoes;

public interface IConfigService
{
    IExecutionResponse SalvarToken65(string valor);
    IExecutionResponse SalvarClienteGestor(int? codClienteGestor);
    IExecutionResponse SalvarComputadorGestor(int? codCompGestor);
    IExecutionResponse SalvarImportarProduto(bool valor);
}
