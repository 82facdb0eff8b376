/*
 * Caches each configuration section in a static field so that all callers in the process share one
 * loaded copy. Initialize stores a logger and database settings. Every load then builds a fresh
 * ServiceFactory from those values through CreateConfiguracaoService and asks the resulting
 * service for one section. Each Get method loads its section on the first call, after its field
 * has been cleared, or when force is true; otherwise it returns the stored instance without
 * calling the service. Refresh clears every section at once, while RefreshAppEntregador,
 * RefreshChatBot and ClearIntegracaoConfig each clear one. Loads depend on Initialize having run
 * first, because the factory receives whatever logger and settings are stored, which are null
 * until then.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Configuracoes;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;
using Consumer.Utils.Extensions.Responses;

namespace Consumer.Services.V20;

/// <summary>
/// All state here is static, so a section that one caller clears or forces to reload is seen the
/// same way by every other caller.
/// </summary>
public static class ConfiguracaoFlyweight
{
    /// <summary>
    /// Set only by Initialize, and passed unchanged to each ServiceFactory that
    /// CreateConfiguracaoService builds.
    /// </summary>
    private static ILogger logger;
    /// <summary>
    /// Also passed to each factory. Its null check is all that IsInitialized reports, so calling
    /// Initialize with null settings leaves the class reported as uninitialized.
    /// </summary>
    private static DbAccessSettings dbSettings;
    
    /// <summary>
    /// Each field from here down caches one section. Null means the section is not yet loaded or
    /// has been cleared, and the matching Get method reloads it on its next call.
    /// </summary>
    private static SistemaConfig configSistema;
    private static AppEntregadorConfig configAppEntregador;
    private static BackupConfig configBackup;
    private static ChatConfig configChat;
    private static ChatBotConfig configChatBot;
    private static ConnectConfig configConnect;
    private static CrmConfig configCrm;
    private static CupomConfig configCupom;
    /// <summary>
    /// Holds the EstabelecimentoConfig section; only GetEstabelecimentoConfig reads and fills it,
    /// and Refresh clears it.
    /// </summary>
    private static EstabelecimentoConfig configEndereco;
    private static EstoqueConfig configEstoque;
    private static FiscalConfig configFiscal;
    private static FiscalSyncConfig configFiscalSync;
    private static GorjetaConfig configGorjeta;
    private static ImpressaoConfig configImpressao;
    private static IntegracaoConfig configIntegracao;
    private static IvaConfig configIva;
    private static LicencaConfig configLicenca;
    private static MapaConfig configMapa;
    private static MeldaNiaConfig configMeldaNia;
    private static MonitorPreparoConfig configMonitorPreparo;
    private static PagamentoConfig configPagamento;
    private static PedidoConfig configPedido;
    private static PedidoSenhaConfig configPedidoSenha;
    private static ProdutoConfig configProduto;
    private static SmartDeliveryConfig configSmartDelivery;
    private static TotemConfig configTotem;

    /// <summary>
    /// Checks only the settings, so this can be true while the stored logger is still null.
    /// </summary>
    public static bool IsInitialized => dbSettings is not null;

    /// <summary>
    /// A new factory and service are built on every call, so no service object is kept between
    /// loads; only the returned models are cached.
    /// </summary>
    public static IConfiguracaoService CreateConfiguracaoService()
    {
        return ((IServiceFactory)new ServiceFactory(logger, dbSettings)).CriarConfiguracaoService();
    }

    /// <summary>
    /// Replaces both values but leaves cached sections in place, so sections loaded under earlier
    /// settings stay until Refresh or a forced Get reloads them.
    /// </summary>
    public static void Initialize(ILogger log, DbAccessSettings settings)
    {
        logger = log;
        dbSettings = settings;
    }

    /// <summary>
    /// Clears the sections listed here so the next Get reloads them. Every cached section is in
    /// this list.
    /// </summary>
    public static void Refresh()
    {
        configSistema = null;
        configAppEntregador = null;
        configBackup = null;
        configChat = null;
        configChatBot = null;
        configConnect = null;
        configCrm = null;
        configCupom = null;
        configEndereco = null;
        configEstoque = null;
        configFiscal = null;
        configFiscalSync = null;
        configGorjeta = null;
        configImpressao = null;
        configIntegracao = null;
        configIva = null;
        configLicenca = null;
        configMapa = null;
        configMeldaNia = null;
        configMonitorPreparo = null;
        configPagamento = null;
        configPedido = null;
        configPedidoSenha = null;
        configProduto = null;
        configSmartDelivery = null;
        configTotem = null;
    }

    /// <summary>
    /// Clears only the AppEntregador section; every other cached section keeps its current
    /// instance.
    /// </summary>
    public static void RefreshAppEntregador()
    {
        configAppEntregador = null;
    }

    /// <summary>
    /// Clears only the ChatBot section, so the next GetChatBotConfig call queries the service
    /// again.
    /// </summary>
    public static void RefreshChatBot()
    {
        configChatBot = null;
    }

    /// <summary>
    /// Clears only the Integracao section, leaving the other sections cached.
    /// </summary>
    public static void ClearIntegracaoConfig()
    {
        configIntegracao = null;
    }

    /// <summary>
    /// Example of the pattern every cached Get follows: with an empty field, GetSistemaConfig()
    /// calls RetornarConfigSistema once and stores the model. A second call returns that same
    /// instance with no service call, and GetSistemaConfig(true) queries again and replaces it.
    /// </summary>
    public static SistemaConfig GetSistemaConfig(bool force = false)
    {
        if (configSistema is null || force)
        {
            var config = CreateConfiguracaoService().RetornarConfigSistema();
            // The field is assigned only after this call returns, so if it throws, the previously
            // cached value (or null) is kept and the exception reaches the caller.
            config.ThrowWhenFalse();
            // The model is stored as returned. If it is null, the next call treats the section as
            // unloaded and queries the service again.
            configSistema = config.Model;
        }

        return configSistema;
    }
    
    /// <summary>
    /// Besides Refresh, RefreshAppEntregador also empties this cache.
    /// </summary>
    public static AppEntregadorConfig GetAppEntregadorConfig(bool force = false)
    {
        if (configAppEntregador is null || force)
        {
            var config = CreateConfiguracaoService().RetornarConfigAppEntregador();
            config.ThrowWhenFalse();
            configAppEntregador = config.Model;
        }

        return configAppEntregador;
    }

    public static BackupConfig GetBackupConfig(bool force = false)
    {
        if (configBackup is null || force)
        {
            var config = CreateConfiguracaoService().RetornarConfigBackup();
            config.ThrowWhenFalse();
            configBackup = config.Model;
        }

        return configBackup;
    }

    public static ChatConfig GetChatConfig(bool force = false)
    {
        if (configChat is null || force)
        {
            var config = CreateConfiguracaoService().RetornarConfigChat();
            config.ThrowWhenFalse();
            configChat = config.Model;
        }

        return configChat;
    }

    /// <summary>
    /// RefreshChatBot also empties this cache, so the following call reloads it.
    /// </summary>
    public static ChatBotConfig GetChatBotConfig(bool force = false)
    {
        if (configChatBot is null || force)
        {
            var config = CreateConfiguracaoService().RetornarConfigChatBot();
            config.ThrowWhenFalse();
            configChatBot = config.Model;
        }

        return configChatBot;
    }

    public static ConnectConfig GetConnectConfig(bool force = false)
    {
        if (configConnect is null || force)
        {
            var config = CreateConfiguracaoService().RetornarConfigConnect();
            config.ThrowWhenFalse();
            configConnect = config.Model;
        }

        return configConnect;
    }

    /// <summary>
    /// Reset by Refresh, or reloaded at once by force=true.
    /// </summary>
    public static CrmConfig GetCrmConfig(bool force = false)
    {
        if (configCrm is null || force)
        {
            var config = CreateConfiguracaoService().RetornarConfigCrm();
            config.ThrowWhenFalse();
            configCrm = config.Model;
        }

        return configCrm;
    }

    public static CupomConfig GetCupomConfig(bool force = false)
    {
        if (configCupom is null || force)
        {
            var config = CreateConfiguracaoService().RetornarConfigCupom();
            config.ThrowWhenFalse();
            configCupom = config.Model;
        }

        return configCupom;
    }

    public static EstabelecimentoConfig GetEstabelecimentoConfig(bool force = false)
    {
        // Checks and fills configEndereco, the field that backs the Estabelecimento section.
        if (configEndereco is null || force)
        {
            var config = CreateConfiguracaoService().RetornarConfigEstabelecimento();
            config.ThrowWhenFalse();
            configEndereco = config.Model;
        }

        return configEndereco;
    }

    public static EstoqueConfig GetEstoqueConfig(bool force = false)
    {
        if (configEstoque is null || force)
        {
            var config = CreateConfiguracaoService().RetornarConfigEstoque();
            config.ThrowWhenFalse();
            configEstoque = config.Model;
        }

        return configEstoque;
    }

    public static FiscalConfig GetFiscalConfig(bool force = false)
    {
        if (configFiscal is null || force)
        {
            var config = CreateConfiguracaoService().RetornarConfigFiscal();
            config.ThrowWhenFalse();
            configFiscal = config.Model;
        }

        return configFiscal;
    }

    /// <summary>
    /// Reset by Refresh, or reloaded at once by force=true.
    /// </summary>
    public static FiscalSyncConfig GetFiscalSyncConfig(bool force = false)
    {
        if (configFiscalSync is null || force)
        {
            var config = CreateConfiguracaoService().RetornarConfigFiscalSync();
            config.ThrowWhenFalse();
            configFiscalSync = config.Model;
        }

        return configFiscalSync;
    }

    public static GorjetaConfig GetGorjetaConfig(bool force = false)
    {
        if (configGorjeta is null || force)
        {
            var config = CreateConfiguracaoService().RetornarConfigGorjeta();
            config.ThrowWhenFalse();
            configGorjeta = config.Model;
        }

        return configGorjeta;
    }

    public static ImpressaoConfig GetImpressaoConfig(bool force = false)
    {
        if (configImpressao is null || force)
        {
            var config = CreateConfiguracaoService().RetornarConfigImpressao();
            config.ThrowWhenFalse();
            configImpressao = config.Model;
        }

        return configImpressao;
    }

    /// <summary>
    /// Nothing is cached here: each call queries the service for the given maquinaID and returns
    /// the model directly, so Refresh has no effect on what it returns.
    /// </summary>
    public static ImpressaoLocalConfig GetImpressaoLocalConfig(string maquinaID, bool force = false)
    {
        var config = CreateConfiguracaoService().RetornarConfigImpressaoLocal(maquinaID);
        config.ThrowWhenFalse();
        return config.Model;
    }

    /// <summary>
    /// ClearIntegracaoConfig empties this cache, as Refresh does.
    /// </summary>
    public static IntegracaoConfig GetIntegracaoConfig(bool force = false)
    {
        if (configIntegracao is null || force)
        {
            var config = CreateConfiguracaoService().RetornarConfigIntegracao();
            config.ThrowWhenFalse();
            configIntegracao = config.Model;
        }

        return configIntegracao;
    }

    public static IvaConfig GetIvaConfig(bool force = false)
    {
        if (configIva is null || force)
        {
            var config = CreateConfiguracaoService().RetornarConfigIva();
            config.ThrowWhenFalse();
            configIva = config.Model;
        }

        return configIva;
    }

    public static LicencaConfig GetLicencaConfig(bool force = false)
    {
        if (configLicenca is null || force)
        {
            var config = CreateConfiguracaoService().RetornarConfigLicenca();
            config.ThrowWhenFalse();
            configLicenca = config.Model;
        }

        return configLicenca;
    }

    public static MapaConfig GetMapaConfig(bool force = false)
    {
        if (configMapa is null || force)
        {
            var config = CreateConfiguracaoService().RetornarConfigMapa();
            config.ThrowWhenFalse();
            configMapa = config.Model;
        }

        return configMapa;
    }

    public static MeldaNiaConfig GetMeldaNiaConfig(bool force = false)
    {
        if (configMeldaNia is null || force)
        {
            var config = CreateConfiguracaoService().RetornarConfigMeldaNia();
            config.ThrowWhenFalse();
            configMeldaNia = config.Model;
        }

        return configMeldaNia;
    }

    public static MonitorPreparoConfig GetMonitorPreparoConfig(bool force = false)
    {
        if (configMonitorPreparo is null || force)
        {
            var config = CreateConfiguracaoService().RetornarConfigMonitorPreparo();
            config.ThrowWhenFalse();
            configMonitorPreparo = config.Model;
        }

        return configMonitorPreparo;
    }

    /// <summary>
    /// Cleared by Refresh, as is the PedidoSenha section below.
    /// </summary>
    public static PedidoConfig GetPedidoConfig(bool force = false)
    {
        if (configPedido is null || force)
        {
            var config = CreateConfiguracaoService().RetornarConfigPedido();
            config.ThrowWhenFalse();
            configPedido = config.Model;
        }

        return configPedido;
    }

    /// <summary>
    /// Reset by Refresh, or reloaded at once by force=true.
    /// </summary>
    public static PedidoSenhaConfig GetPedidoSenhaConfig(bool force = false)
    {
        if (configPedidoSenha is null || force)
        {
            var config = CreateConfiguracaoService().RetornarConfigPedidoSenha();
            config.ThrowWhenFalse();
            configPedidoSenha = config.Model;
        }

        return configPedidoSenha;
    }

    public static ProdutoConfig GetProdutoConfig(bool force = false)
    {
        if (configProduto is null || force)
        {
            var config = CreateConfiguracaoService().RetornarConfigProduto();
            config.ThrowWhenFalse();
            configProduto = config.Model;
        }

        return configProduto;
    }

    /// <summary>
    /// Backed by configPagamento, which Refresh clears along with the other sections.
    /// </summary>
    public static PagamentoConfig GetPagamentoConfig(bool force = false)
    {
        if (configPagamento is null || force)
        {
            var config = CreateConfiguracaoService().RetornarConfigPagamento();
            config.ThrowWhenFalse();
            configPagamento = config.Model;
        }

        return configPagamento;
    }

    public static SmartDeliveryConfig GetSmartDeliveryConfig(bool force = false)
    {
        if (configSmartDelivery is null || force)
        {
            var config = CreateConfiguracaoService().RetornarConfigSmartDelivery();
            config.ThrowWhenFalse();
            configSmartDelivery = config.Model;
        }

        return configSmartDelivery;
    }

    public static TotemConfig GetTotemConfig(bool force = false)
    {
        if (configTotem is null || force)
        {
            var config = CreateConfiguracaoService().RetornarConfigTotem();
            // As in the other loaders, if this throws, configTotem keeps its previous value.
            config.ThrowWhenFalse();
            configTotem = config.Model;
        }

        return configTotem;
    }
    
}
