using System;
using System.Configuration;
using ServicosExternos;

namespace Consumer.Tests.Suporte
{
    /// <summary>
    /// Os serviços externos (stubs/ServicosExternos) no processo dos testes, cada um na porta do seu setting do App.config;
    /// MANAGERSAAS_ADDRESS e MANAGER_API_ADDRESS, que o código lê do ambiente, são exportados daqui. O web app de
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

        // Sem beforefieldinit: o primeiro uso de qualquer membro, Iniciar inclusive, inicia todos.
        static ServicosLocais()
        {
        }

        public static void Iniciar()
        {
        }

        private static int Porta(string setting) => new Uri(ConfigurationManager.AppSettings[setting]).Port;

        private static int Exportar(string variavel)
        {
            Environment.SetEnvironmentVariable(variavel, ConfigurationManager.AppSettings[variavel]);
            return Porta(variavel);
        }
    }
}
