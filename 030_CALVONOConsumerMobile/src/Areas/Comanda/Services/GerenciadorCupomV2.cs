/*
 * Builds the printing objects for the Comanda area: cupom settings, printer parameters, content
 * managers, initialized receipt objects for conta, entregador and operação, and summary parameters
 * stamped with the system version. One service factory is created from AppFacade in the
 * constructor. The settings and every cupom this instance creates share that factory. Each creator
 * hands back an object that has already been initialized or run.
 */
using Consumer.Impressao;
using Consumer.Impressao.Services;
using Consumer.ImpressaoConteudo.Textos;
using Consumer.Services.V20;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Resumos.CupomModels;

namespace CALVONO.Consumer.Mobile.Areas.Comanda.Services
{
    public class GerenciadorCupomV2 : IGerenciadorCupomV2
    {
        readonly IServiceFactory srvFactory;

        public GerenciadorCupomV2()
        {
            srvFactory = App_Code.AppFacade.CriarServiceFactory();
        }

        public CupomSettings CriarCupomSettings()
        {
            // The settings and the local print config in CriarParam are both keyed by the same
            // LocalFlyweigth.SerialHDeCPUeMAC value.
            return ImpressaoServiceFactory.CriarCupomSettings(srvFactory, App_Code.LocalFlyweigth.SerialHDeCPUeMAC);
        }

        public ImpressaoParam CriarParam()
        {
            var cfg = ConfiguracaoFlyweight.GetImpressaoLocalConfig(App_Code.LocalFlyweigth.SerialHDeCPUeMAC);
            var param = ImpressaoFactory.CriarParam(cfg);
            // This is set after the factory call, so it replaces any value the factory may have
            // put there.
            param.AppDataFolder = global::Consumer.Common.PathHelper.AppDataFolder;
            return param;
        }

        public GerenciadorConteudo CriarGerenciadorConteudo(ICupom cupom)
        {
            var gc = new GerenciadorConteudo(cupom);
            gc.ConteudoTexto = new ConteudoImpressaoTexto();
            // ConteudoTexto is assigned before Executar, and the returned manager has already run.
            // This method leaves QuebrarLinha at the class default, while
            // CriarGerenciadorConteudoTexto sets it from its argument.
            gc.Executar();
            return gc;
        }

        public GerenciadorConteudo CriarGerenciadorConteudoTexto(ICupom cupom, bool quebrarLinha)
        {
            var gc = new GerenciadorConteudo(cupom);
            gc.ConteudoTexto = new ConteudoImpressaoTexto() { QuebrarLinha = quebrarLinha };
            gc.Executar();
            return gc;
        }

        public CupomContaV2 CriarCupomConta(CupomSettings settings)
        {
            // A null settings argument falls back to fresh settings from CriarCupomSettings.
            // Iniciar runs before the object is returned, and the entregador and operação creators
            // follow the same pattern.
            var cupomSettings = settings ?? this.CriarCupomSettings();
            CupomContaV2 conta = new CupomContaV2(this.srvFactory, cupomSettings);
            conta.Iniciar();
            return conta;
        }

        public CupomEntregadorV2 CriarCupomEntregador(CupomSettings settings)
        {
            var cupomSettings = settings ?? this.CriarCupomSettings();
            CupomEntregadorV2 cupom = new CupomEntregadorV2(this.srvFactory, cupomSettings);
            cupom.Iniciar();
            return cupom;
        }

        public CupomOperacaoV2 CriarCupomOperacao(CupomSettings settings)
        {
            var cupomSettings = settings ?? CriarCupomSettings();
            CupomOperacaoV2 cupom = new CupomOperacaoV2(this.srvFactory, cupomSettings);
            cupom.Iniciar();
            return cupom;
        }

        public ResumoContaParam CriarResumoContaParam()
        {
            var p = ImpressaoServiceFactory.CriarContaParam();
            // Both summary params take the factory defaults and then have VersaoSistema set to the
            // running system version.
            p.VersaoSistema = App_Code.AppFacade.VersaoSistema;
            return p;
        }

        public ResumoOperacaoCaixaParam CriarResumoOperacaoCaixaParam()
        {
            var p = ImpressaoServiceFactory.CriarOperacaoCaixaParam();
            p.VersaoSistema = App_Code.AppFacade.VersaoSistema;
            return p;
        }
    }
}
