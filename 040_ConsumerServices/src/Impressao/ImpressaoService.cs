/*
 * Decides which notices the closing coupon shows, based on the NFC-e configuration. Inicializar
 * builds the configuration services on the shared Logger and Db. ObterConfigucacaoCupomFechamento
 * then reads the NFC-e settings through them and returns a CupomImpressaoParam wrapped in a
 * SingleResponse. Any exception is carried in the response instead of being thrown.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Services.Config;
using CALVONO.Common;
using CALVONO.Common.Data;
using CALVONO.Common.Fiscal;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using Consumer.Services.Cliente;

namespace Consumer.Services.Impressao
{
    public class ImpressaoService : ServiceContext
    {
        private ConfigNFCeService srvConfigNfce;
        private ConfiguracaoService srvConfiguracao;

        public ImpressaoService(ILogger logger, string connectionString)
            : base(logger, connectionString)
        {

        }

        public ImpressaoService(ILogger logger, ConsumerContext context)
            : base(logger, context)
        {

        }

        /// <summary>
        /// Must run before ObterConfigucacaoCupomFechamento, which reads srvConfigNfce; if it has
        /// not run, the null access throws and comes back as a failed response.
        /// </summary>
        public override void Inicializar()
        {
            srvConfigNfce = new ConfigNFCeService(Logger, Db);
            srvConfiguracao = new ConfiguracaoService(Logger, Db);
        }

        public SingleResponse<CupomImpressaoParam> ObterConfigucacaoCupomFechamento()
        {
            SingleResponse<CupomImpressaoParam> resp = null;

            try
            {
                var nf = srvConfigNfce.ObterConfigNF();
                var param = new CupomImpressaoParam();

                //Validações do Cupom
                if (nf.Ativo)
                {
                    // All four flags are set together when the state is Santa Catarina or the
                    // environment is the enum's default value. An inactive configuration leaves
                    // every flag false.
                    if (nf.UF == UFSiglasBr.SantaCatarina || nf.Ambiente == default(TiposAmbiente))
                    {
                        param.ExibeNaoValidoComoRecibo = true;
                        param.ExibeNaoComprovaPagamento = true;
                        param.ForcaExibicaoCnpj = true;
                        param.ExibeCpfCliente = true;
                    }
                }
                resp = new SingleResponse<CupomImpressaoParam>(param);
            }
            catch (Exception ex)
            {
                resp = new SingleResponse<CupomImpressaoParam>(ex);
            }

            return resp;
        }
    }
}
