/*
 * Creates the inputs that coupon builders need. CriarCupomSettings reads the general print
 * configuration and the machine-specific one, and throws if either lookup fails. It combines them:
 * the width in columns comes from the local configuration, raised to CupomInfos.LarguraMinima when
 * smaller. Summarized item totals cut the table from three columns to two. The other two methods
 * return fixed default parameter objects for account and cash-operation summaries.
 */
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;
using Consumer.ServiceAbstractions.Services.Resumos.CupomModels;
using Consumer.Utils.Extensions.Responses;

namespace Consumer.Impressao.Services
{
    public static class ImpressaoServiceFactory
    {
        public static CupomSettings CriarCupomSettings(
            IServiceFactory factory,
            string maquinaID)
        {
            var service = factory.CriarConfiguracaoService();

            var resImpConf = service.RetornarConfigImpressao();
            resImpConf.ThrowWhenFalse();

            var resImpLocal = service.RetornarConfigImpressaoLocal(maquinaID);
            resImpLocal.ThrowWhenFalse();

            ImpressaoConfig config = resImpConf.Model;

            ImpressaoLocalConfig confLocal = resImpLocal.Model;

            var largura = CupomInfos.LarguraPadrao;

            // If the minimum were 32, a configured 48 would be kept and a configured 20 would
            // become 32.
            if (confLocal.ColunasImpressao >= CupomInfos.LarguraMinima)
            {
                largura = confLocal.ColunasImpressao;
            }
            else if (confLocal.ColunasImpressao < CupomInfos.LarguraMinima)
            {
                largura = CupomInfos.LarguraMinima;
            }

            var settings = new CupomSettings
            {
                MaquinaID = confLocal.MaquinaID,
                ResumirTotal = config.ResumirTotalItens,
                MaxColunasTabela = 3,
                Largura = largura,
                ImpressaoLocal = confLocal,
            };

            // Two columns match the formatter, which leaves unit prices blank when ResumirTotal is
            // set.
            if (config.ResumirTotalItens)
            {
                settings.MaxColunasTabela = 2;
            }

            return settings;
        }

        public static ResumoContaParam CriarContaParam()
        {
            // Defaults include the header, do not force grouping, and leave both contact codes
            // null.
            return new ResumoContaParam
            {
                ForcarAgrupamento = false,
                IncluirCabecalho = true,
                CodigoContatoLogado = null,
                CodigoContatoFiado = null
            };
        }

        public static ResumoOperacaoCaixaParam CriarOperacaoCaixaParam()
        {
            return new ResumoOperacaoCaixaParam();
        }
    }
}
