using System;
using System.Configuration;
using ServicosExternos;

namespace Consumer.Tests.Suporte
{
    /// <summary>
    /// Os serviços externos (stubs/ServicosExternos) no processo dos testes, cada um na porta do seu setting do App.config;
    /// os endereços que o código lê do ambiente (MANAGERSAAS_ADDRESS, MANAGER_API_ADDRESS, os dos marketplaces, do
    /// cardápio online e da autenticação) são exportados daqui. O web app de
    /// tests/run aponta para as mesmas portas. Só um teste marca um Pix pago (PaymentHub.MarcarPago) ou faz o serviço
    /// fiscal recusar (Fiscal.RecusarProximo).
    /// </summary>
    public static class ServicosLocais
    {
        public static readonly ServicosExternos.PaymentHub PaymentHub = new ServicosExternos.PaymentHub(Porta("PaymentHubApi"));
        public static readonly ServicoCep Cep = new ServicoCep(Porta("CepEnderecoHost"));
        public static readonly ServicoMapas Mapas = new ServicoMapas(Porta("MapasApiUrlBase"));
        public static readonly ServicoFusoHorario FusoHorario = new ServicoFusoHorario(Porta("TimeZoneApiUrl"));
        public static readonly ServicoFiscal Fiscal = new ServicoFiscal(Exportar("MANAGERSAAS_ADDRESS"));
        public static readonly ServicoGestor Gestor = new ServicoGestor(Exportar("MANAGER_API_ADDRESS"));
        public static readonly IfoodLocal Ifood = new IfoodLocal(Exportar("IFOOD_API_ADDRESS", "IFOOD_GATEWAY_ADDRESS"));
        public static readonly NoveNoveFoodLocal NoveNoveFood = new NoveNoveFoodLocal(Exportar("ORDERINTEGRATIONHUB_ADDRESS", "DIDI_API_ADDRESS"));
        public static readonly MeldaNiaLocal MeldaNia = new MeldaNiaLocal(Exportar("MELDANIA_API_ADDRESS", "MELDANIA_POLLING_ADDRESS", "MELDANIA_LOGISTICS_ADDRESS"));
        public static readonly AutenticacaoLocal Autenticacao = new AutenticacaoLocal(Exportar("AUTH_API_ADDRESS"));

        // Sem beforefieldinit: o primeiro uso de qualquer membro, Iniciar inclusive, inicia todos.
        static ServicosLocais()
        {
        }

        public static void Iniciar()
        {
        }

        private static int Porta(string setting) => new Uri(ConfigurationManager.AppSettings[setting]).Port;

        private static int Exportar(params string[] variaveis)
        {
            foreach (var variavel in variaveis)
                Environment.SetEnvironmentVariable(variavel, ConfigurationManager.AppSettings[variavel]);
            return Porta(variaveis[0]);
        }
    }
}
