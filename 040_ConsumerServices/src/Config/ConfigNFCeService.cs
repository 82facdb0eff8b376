/*
 * Loads the general CONFIG row and the fiscal CONFIGNFCE row once, in Inicializar, and answers
 * fiscal questions from those cached entities. Every query method reads the two fields set there,
 * so Inicializar has to run before any of them; until it does, both fields are null. Only
 * ObterConfigNFCe and ObterConfigNF check for a missing CONFIGNFCE row and return an inactive
 * result; the others read configNfce directly. Integer flag columns become booleans by comparing
 * with 1 or through Helper.ToBoolean, and integer codes are cast to the fiscal enums.
 */
using Consumer.CommonObjects.Logging;
using CALVONO.Common;
using CALVONO.Consumer.Data.Context;
using System.Data.Entity;
using System.Linq;

namespace Consumer.Services.Config
{
    public class ConfigNFCeService : ServiceContext
    {
        /// <summary>
        /// Cached first CONFIG row; supplies UF, time zone, city and state codes.
        /// </summary>
        private CALVONO.Consumer.Data.Entities.CONFIG config;
        /// <summary>
        /// Cached first CONFIGNFCE row; null when the table is empty.
        /// </summary>
        private CALVONO.Consumer.Data.Entities.CONFIGNFCE configNfce;

        public ConfigNFCeService()
        {
        }
        

        public ConfigNFCeService(CommonObjects.Logging.ILogger logger, string connectionString) : base(logger, connectionString)
        {
        }

        public ConfigNFCeService(CommonObjects.Logging.ILogger logger, ConsumerContext context) : base(logger, context)
        {
        }

        public override void Inicializar()
        {
            // FirstOrDefault reads only the first row of each table, and each field stays null
            // when its table is empty.
            config = Db.CONFIG.FirstOrDefault();
            configNfce = Db.CONFIGNFCE.FirstOrDefault();
        }

        public string ObterFusoHorario(System.DateTime valor)
        {
            // Starts from the stored zone and replaces it only when automatic time zone is
            // switched on, computing it from the given moment and the state.
            string fuso = config.FUSOHORARIO;

            if (Helper.ToBoolean(configNfce.FUSOHORARIOAUTOMATICO))
            {
                fuso = new FusoHorarioHelper().ObterFuso(valor, config.UF);
            }

            return fuso;
        }

        public ConfigNFCeViewModel ObterConfigNFCe()
        {
            var retorno = new ConfigNFCeViewModel();
            if (configNfce == null)
            {
                retorno.Ativo = false;
                return retorno;
            }

            // Only the value 1 enables a flag; 0, 2 or any other number reads as false.
            retorno.Ativo = (configNfce.UTILIZANFCE == 1);
            retorno.NFeAtivo = (configNfce.UTILIZANFE == 1);
            retorno.ModeloDocumentoFiscal = (CALVONO.Common.Fiscal.ModelosDocumentoFiscal)configNfce.MODELODOCUMENTOFISCAL;

            // UF is read from the CONFIG row, so this method and ObterConfigNF also need
            // Inicializar to have found that row, which is not null-checked.
            retorno.UF = config.UF;

            retorno.FormaCalcIcmsDeson = configNfce.FORMACALCICMSDESON;

            retorno.InformacaoComplementarNF = configNfce.INFORMACAOCOMPLEMENTARNF;
            retorno.EmiteNFViaComponente = configNfce.EMITENFVIACOMPONENTE == 1;
            retorno.CscId = configNfce.CSCID;
            retorno.CscToken = configNfce.CSCTOKEN;

            return retorno;
        }

        public ConfigNFViewModel ObterConfigNF()
        {
            var retorno = new ConfigNFViewModel();
            if (configNfce == null)
            {
                retorno.Ativo = false;
                return retorno;
            }

            retorno.Ativo = (configNfce.UTILIZANFCE == 1);
            retorno.Ambiente = (CALVONO.Common.Fiscal.TiposAmbiente)configNfce.AMBIENTE;
            retorno.NFeAtivo = (configNfce.UTILIZANFE == 1);
            retorno.AmbienteNFe = (CALVONO.Common.Fiscal.TiposAmbiente)configNfce.AMBIENTENFE;
            retorno.RegimeTributario = (CALVONO.Common.Fiscal.RegimesTributarios)configNfce.REGIMETRIBUTARIO;
            retorno.ModeloDocumentoFiscal = (CALVONO.Common.Fiscal.ModelosDocumentoFiscal)configNfce.MODELODOCUMENTOFISCAL;

            retorno.UF = config.UF;
            retorno.CodUF = Helper.ToInt32(config.CODIGOUF);
            retorno.Municipio = config.CIDADE;
            retorno.CodMunicipio = Helper.ToInt32(config.CODIGOMUNICIPIO);

            retorno.CodCredenciadoraCartao = configNfce.CREDENCIADORACARTAO;

            // MensagemCupom and InformacaoComplementarNF both come from INFORMACAOCOMPLEMENTARNF,
            // so they always hold the same text.
            retorno.MensagemCupom = configNfce.INFORMACAOCOMPLEMENTARNF;

            retorno.FormaCalcIcmsDeson = configNfce.FORMACALCICMSDESON;

            retorno.InformacaoComplementarNF = configNfce.INFORMACAOCOMPLEMENTARNF;
            retorno.EmiteNFViaComponente = configNfce.EMITENFVIACOMPONENTE == 1;
            
            return retorno;
        }

        public GorjetaViewModel ObterConfigGorjeta()
        {
            var retorno = new GorjetaViewModel();

            retorno.HabilitaItemGorjeta = Helper.ToBoolean(configNfce.HABILITAITEMGORJETA);
            retorno.CodigoProdutoGorjeta = configNfce.PRODUTOGORJETA;
            retorno.CodigoProdutoGorjetaExcedente = configNfce.PRODUTOGORJETAEXCEDENTE;
            retorno.LimitePercentualGorjeta = configNfce.LIMITEPERCENTUALGORJETA;


            return retorno;
        }

        public bool ObterGravaCpfCnpjPedido()
        {
            return Helper.ToBoolean(configNfce.GRAVACPFCNPJPEDIDO);
        }

        public CALVONO.Common.Fiscal.ModelosDocumentoFiscal ObterModeloDocumentoFiscal()
        {
            return (CALVONO.Common.Fiscal.ModelosDocumentoFiscal)configNfce.MODELODOCUMENTOFISCAL;
        }
    }
}
