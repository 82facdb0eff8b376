/*
 * Reads and writes system settings identified by ParametrosEnum. Salvar has overloads for string,
 * bool, int and long values. Selecionar<T> returns a single setting in a type chosen by the
 * caller. The RetornarConfig methods return grouped settings objects, one per area such as fiscal,
 * printing, orders or payment. Every read is wrapped in SingleResponse and every write returns
 * IExecutionResponse, so outcomes come back as response objects.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;
using CALVONO.Common;

namespace Consumer.ServiceAbstractions.Services.Configuracoes;

public interface IConfiguracaoService
{
    IExecutionResponse CriarParametros();

    IExecutionResponse Salvar(ParametrosEnum config, string valor);
    IExecutionResponse Salvar(ParametrosEnum config, bool valor);
    IExecutionResponse Salvar(ParametrosEnum config, int valor);
    IExecutionResponse Salvar(ParametrosEnum config, long valor);

    /// <summary>
    /// T has no constraint, so the caller must ask for a type that matches the Salvar overload used
    /// to store the setting, for example bool for a value saved with the bool overload.
    /// </summary>
    SingleResponse<T> Selecionar<T>(ParametrosEnum config);

    /// <summary>
    /// RetornarConfigImpressaoLocal is the only grouped read that takes an argument: it returns
    /// printing settings for the machine given by maquinaID. All other RetornarConfig methods take
    /// none.
    /// </summary>
    SingleResponse<SistemaConfig> RetornarConfigSistema();
    SingleResponse<AppEntregadorConfig> RetornarConfigAppEntregador();
    SingleResponse<BackupConfig> RetornarConfigBackup();
    SingleResponse<ChatConfig> RetornarConfigChat();
    SingleResponse<ChatBotConfig> RetornarConfigChatBot();
    SingleResponse<ConnectConfig> RetornarConfigConnect();
    SingleResponse<CrmConfig> RetornarConfigCrm();
    SingleResponse<CupomConfig> RetornarConfigCupom();
    SingleResponse<EstabelecimentoConfig> RetornarConfigEstabelecimento();
    SingleResponse<EstoqueConfig> RetornarConfigEstoque();
    SingleResponse<FiscalConfig> RetornarConfigFiscal();
    SingleResponse<FiscalSyncConfig> RetornarConfigFiscalSync();
    SingleResponse<GorjetaConfig> RetornarConfigGorjeta();
    SingleResponse<ImpressaoConfig> RetornarConfigImpressao();
    SingleResponse<ImpressaoLocalConfig> RetornarConfigImpressaoLocal(string maquinaID);
    SingleResponse<IntegracaoConfig> RetornarConfigIntegracao();
    SingleResponse<IvaConfig> RetornarConfigIva();
    SingleResponse<LicencaConfig> RetornarConfigLicenca();
    SingleResponse<MeldaNiaConfig> RetornarConfigMeldaNia();
    SingleResponse<MonitorPreparoConfig> RetornarConfigMonitorPreparo();
    SingleResponse<PedidoConfig> RetornarConfigPedido();
    SingleResponse<PedidoSenhaConfig> RetornarConfigPedidoSenha();
    SingleResponse<ProdutoConfig> RetornarConfigProduto();
    SingleResponse<PagamentoConfig> RetornarConfigPagamento();
    SingleResponse<SmartDeliveryConfig> RetornarConfigSmartDelivery();
    SingleResponse<MapaConfig> RetornarConfigMapa();
    SingleResponse<TotemConfig> RetornarConfigTotem();
}
