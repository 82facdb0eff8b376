using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Fiscal.ConfigIcmsModels;

namespace Consumer.ServiceAbstractions.Services.Fiscal
{
    /// <summary>
    /// Interface de serviços para manipulação de configuração de ICMS
    /// </summary>
    public interface IConfigIcmsService
    {
        /// <summary>
        ///  Cria uma nova instância na configuração do ICMS padrão para geração
        /// </summary>
        ConfigIcmsDto CriarPadrao();

        /// <summary>
        /// Realiza a cópia da configuração base e vincula ao produto. 
        ///      1. Se o produto não possuir nenhuma configuração então é criado a partir da padrão do sistema.
        ///      2. Se nfScope for adotado o da configuração base.
        ///      3. Se jaExistir a configuração existente é retornada.
        /// </summary>
        /// <param name="configBase">Configuração que será copiada para o produto</param>
        SingleResponse<ConfigIcmsDto> CopiarConfiguracaoProduto(int codProduto, ConfigIcmsDto configBase);

        /// <summary>
        /// Seleciona a configuração de ICMS pelo código indicado
        /// </summary>  
        SingleResponse<ConfigIcmsDto> Selecionar(int codigo);

        /// <summary>
        /// Pesquisa a configuração de ICMS de um determinado produto
        /// </summary>  
        SingleResponse<ConfigIcmsDto> SelecionarProduto(int codProduto);

        /// <summary>
        /// Salva a configuração informada, se o código for 0 então realiza a inclusão
        /// caso contrário faz a edição.
        /// </summary>
        /// <param name="dto">ConfigIcmsl a ser salvo</param>
        /// <returns>O Código do Icms salvo</returns>
        SingleResponse<int?> Salvar(ConfigIcmsDto dto);

        /// <summary>
        /// Verifica se a configuração pode ser salva/editada. Esse método deve 
        /// ser usado antes de chamar o método salva, para verificar se existe 
        /// alguma restrição 
        /// </summary>
        IExecutionResponse Validar(ConfigIcmsDto dto);

        /// <summary>
        /// Excluí a configuração indicada
        /// </summary>
        IExecutionResponse Excluir(short codigo);
    }
}
