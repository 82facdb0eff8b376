/*
 * Holds the helper services and configuration that Inicializar creates, plus the steps shared by
 * sale and reclassification note building. CriarNFBase starts a new note with fixed constants and
 * a random code. AtualizarNF refreshes date, UF, municipality, environment, version and CRT on
 * every build. PreencherDadosTotalizacao sums item values into the W totals once the items exist.
 * ValidarNota gathers validation results from the note and its parts into one response.
 * Inicializar has to run before the building methods, since they all read the fields it sets.
 */
using Consumer.CommonObjects.Responses;
using Consumer.Services.Fiscal.Info.Modelos;
using Consumer.Services.Produto;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Consumer.Services.Fiscal.Info
{
    /// <summary>
    /// Classe responsável por gerar as informações da nota fiscal.
    /// </summary>
    public partial class GeradorFiscalService : ServiceContext
    {
        /// <summary>
        /// Holds the first CONFIG row, read once in Inicializar.
        /// </summary>
        private CONFIG config;
        private Config.ConfigService srvConfig;
        private ConfigIcmsService srvConfigIcms;
        private ProdutoService srvProduto;
        private Config.ConfigNFCeService srvConfigNfce;
        private NFService srvNf;
        private NFe.NFeService srvNfe;
        private NFe.SerieNFeService srvSerie;
        private SerieNFService srvSerieNF;
        private NFCe.SerieNFCeService srvSerieNfce;
        private CodigoAleatorioService srvCodigoAleatorio;
        private ConsultaFiscalService srvConsultaFiscal;
        private TributoService srvTributo;
        private InfoService srvInfo;

        private Tef.TefConfigService srvTefConfig;
        private Config.ConfiguracaoService srvConfiguracao;
        /// <summary>
        /// Read once in Inicializar, configNF supplies UF, municipality, environment, CRT, ICMS
        /// desoneration mode, default credenciadora and complementary text to every note built
        /// afterwards.
        /// </summary>
        private Config.ConfigNFViewModel configNF;
        private Tef.ConfigTefPayGoViewModel configTefPayGo;

        public GeradorFiscalService()
        {

        }

        /// <summary>
        /// Every helper service is created over the same Logger and Db, and the TEF configuration
        /// service comes from SrvCreator. configNF, config and configTefPayGo are read once here,
        /// so configuration changes only show after the next call.
        /// </summary>
        public override void Inicializar()
        {
            srvConfig = new Config.ConfigService(Logger, Db);
            srvConfigIcms = new ConfigIcmsService(Logger, Db);
            srvProduto = new ProdutoService(Logger, Db);
            srvConfigNfce = new Config.ConfigNFCeService(Logger, Db);
            srvNf = new NFService(Logger, Db);
            srvNfe = new NFe.NFeService(Logger, Db);
            srvSerie = new NFe.SerieNFeService(Logger, Db);
            srvSerieNF = new SerieNFService(Logger, Db);
            srvSerieNfce = new NFCe.SerieNFCeService(Logger, Db);
            srvCodigoAleatorio = new CodigoAleatorioService(Logger, Db);
            srvConsultaFiscal = new ConsultaFiscalService(Logger, Db);
            srvTributo = new TributoService(Logger, Db);
            srvInfo = new InfoService(Logger, Db);

            srvTefConfig = SrvCreator.CriarTefConfigService();
            srvConfiguracao = new Config.ConfiguracaoService(Logger, Db);

            configNF = srvConfigNfce.ObterConfigNF();

            config = Db.CONFIG.FirstOrDefault();

            var resultConfigTefPayGo = srvTefConfig.RetornarConfigPayGo();
            configTefPayGo = resultConfigTefPayGo.Model;
        }

        /// <summary>
        /// Cleans the name, keeps its first 120 characters and trims it; item 1 of a note whose
        /// tpAmb is not 1 gets ConstantesNF.NotaFiscalAmbienteHomologacao instead, while item 2
        /// keeps its own name.
        /// </summary>
        private string RetornarNomeProduto(int numItem, short tpAmb, string nomeProduto)
        {
            var nomeProdutoFormated = nomeProduto.TratarCaracteresEspeciais().LadoEsquerdo(120).Trim();
            if (numItem == 1 && tpAmb != 1)
            {
                // PRIMEIRO ITEM DE UMA NFE-HOMOLOGACAO 
                nomeProdutoFormated = ConstantesNF.NotaFiscalAmbienteHomologacao;
            }

            return nomeProdutoFormated;
        }
        /// <summary>
        /// Only NFeNFCe produces the NFe model with an 8-character random code. Every other model
        /// becomes NFCe, and Sat or SatCFe shorten the code to 6. The code is seeded by
        /// param.CodigoSemente, with the third Gerar argument false for NFe and true otherwise.
        /// </summary>
        private NFeInfo CriarNFBase(IDadosNotaParam param, ModelosDocumentoFiscal modeloDoc)
        {
            int caracteresCodAleatorio = 8;

            ModelosDocFiscal tipoModelo = CALVONO.Common.Fiscal.ModelosDocFiscal.NFe;
            if (modeloDoc != ModelosDocumentoFiscal.NFeNFCe)
            {
                tipoModelo = CALVONO.Common.Fiscal.ModelosDocFiscal.NFCe;
                if (modeloDoc == ModelosDocumentoFiscal.Sat || modeloDoc == ModelosDocumentoFiscal.SatCFe)
                {
                    caracteresCodAleatorio = 6;
                }
            }

            NFeInfo nfinfo = new NFeInfo()
            {
                InseridoEm = DateTime.Now,
                A02_versao = ConstantesNF.Versao4,
                A03_Id = "0",
                B06_mod = (byte)tipoModelo,
            };

            if (nfinfo.B06_mod == (byte)ModelosDocFiscal.NFe)
            {
                nfinfo.B03_cNF = srvCodigoAleatorio.Gerar(caracteresCodAleatorio, param.CodigoSemente, false);
            }
            else
            {
                nfinfo.B03_cNF = srvCodigoAleatorio.Gerar(caracteresCodAleatorio, param.CodigoSemente, true);
            }

            // The remaining fields take their normal-operation constants; the builders override
            // finality, final-consumer and presence indicators where they need to.
            nfinfo.B11a_idDest = ConstantesNF.IdDestinatario_OperacaoInterna;
            nfinfo.B22_tpEmis = ConstantesNF.TipoEmissao_1Normal;
            nfinfo.B23_cDV = 0;
            nfinfo.B25_finNFe = ConstantesNF.FinalidadeNFe_Normal;
            nfinfo.B25a_indFinal = ConstantesNF.IndFinalNormal;
            nfinfo.B25b_indPres = ConstantesNF.IndPresenca_Presencial;
            nfinfo.B25c_indIntermed = ConstantesNF.IndIntermed_OperacaoSemIntermediador;
            nfinfo.B26_procEmi = ConstantesNF.ProcEmi_AplicativodoContribuinte;

            return nfinfo;
        }
        /// <summary>
        /// Runs on every build, new or reloaded, so UF, municipality, environment, version and CRT
        /// always follow the current configuration.
        /// </summary>
        private void AtualizarNF(NFeInfo info, IDadosNotaParam param)
        {
            var dataAtual = DateTime.Now;
            info.AtualizadoEm = dataAtual;
            info.B02_cUF = (byte)configNF.CodUF;
            info.B12_cMunFG = configNF.CodMunicipio;
            // The environment starts at the homologation constant and is replaced by AmbienteNFe
            // for the NFe model or by Ambiente for the others, but only when that setting is not
            // NaoDefinido.
            info.B24_tpAmb = ConstantesNF.TipoAmbiente_Homologacao;

            if (info.B06_mod == (byte)ModelosDocFiscal.NFe)
            {
                if (configNF.AmbienteNFe != TiposAmbiente.NaoDefinido)
                    info.B24_tpAmb = (short)configNF.AmbienteNFe;
            }
            else if (configNF.Ambiente != TiposAmbiente.NaoDefinido)
            {
                info.B24_tpAmb = (short)configNF.Ambiente;
            }

            info.B27_verProc = param.VersaoSistema.ToString();

            info.C21_CRT = (byte)configNF.RegimeTributario;

            Logger?.WriteInfo("Executou");
        }

        /// <summary>
        /// Collects DataAnnotations results from the note, its recipient and intermediary when
        /// present, and each reference, payment and item, including each item's ICMS, PIS and
        /// COFINS. Any result yields a failed response with "Existem pendências." and one message
        /// per result, and an exception becomes a failed response.
        /// </summary>
        public IExecutionResponse ValidarNota(NFeInfo nfe)
        {
            IExecutionResponse resultado;

            try
            {
                List<System.ComponentModel.DataAnnotations.ValidationResult> lista = new List<System.ComponentModel.DataAnnotations.ValidationResult>();

                lista.AddRange(nfe.Validate());
                if (nfe.Destinatario != null)
                    lista.AddRange(nfe.Destinatario.Validate());

                if (nfe.Intermediador != null)
                    lista.AddRange(nfe.Intermediador.Validate());

                nfe.Referencias.ForEach(r => { lista.AddRange(r.Validate()); });
                nfe.Pagamentos.ForEach(r => { lista.AddRange(r.Validate()); });
                nfe.Itens.ForEach(r =>
                {
                    lista.AddRange(r.Validate());
                    lista.AddRange(r.Icms.Validate());
                    lista.AddRange(r.Pis.Validate());
                    lista.AddRange(r.Cofins.Validate());
                });

                // An empty item list adds its own message, since no item results exist to report
                // it.
                if (nfe.Itens.Count == 0)
                    lista.Add(new System.ComponentModel.DataAnnotations.ValidationResult($"Quantidade de itens igual a 0."));

                if (lista.Count == 0)
                {
                    resultado = new ExecutionResponse();
                }
                else
                {
                    resultado = new ExecutionResponse(false, "Existem pendências.");
                    lista.ForEach(r => { resultado.ErrorMessages.Add(r.ToString()); });
                }
            }
            catch (Exception exception)
            {
                Logger?.WriteException(exception);
                resultado = new ExecutionResponse(exception);
            }

            return resultado;
        }

        /// <summary>
        /// GroupBy(r =&gt; true) puts every item in one group so all sums come from one pass; with
        /// no items the method returns before touching the totals.
        /// </summary>
        private void PreencherDadosTotalizacao(NFeInfo info)
        {
            if (info.Itens?.Count == 0)
                return;

            // decCompra stays null, so the II, IPI and returned IPI totals are always null.
            decimal? decCompra = null;

            // Sum over nullable decimals skips nulls and gives 0 when every value is null, so the
            // RetornarNuloSe(0) calls below store such totals as null.
            var tt = info.Itens
                .GroupBy(r => true)
                .Select(r => new
                {
                    W03_vBC = r.Sum(x => x.Icms.N15_vBC),
                    W04_vICMS = r.Sum(x => x.Icms.N17_vICMS),
                    W04a_vICMSDeson = r.Sum(x => x.Icms.N28a_vICMSDeson),
                    W04_vICMSDesonDescNF = r.Sum(x => x.Icms.N28_vICMSDesonDescNF),
                    W04h_vFCP = r.Sum(x => x.Icms.N17c_vFCP),
                    W05_vBCST = r.Sum(x => x.Icms.N21_vBCST),
                    W06_vST = r.Sum(x => x.Icms.N23_vICMSST),
                    W06a_vFCPST = r.Sum(x => x.Icms.N23d_vFCPST),
                    W06b_vFCPSTRet = r.Sum(x => x.Icms.N27d_vFCPSTRet),
                    W07_vProd = r.Sum(x => x.I11_vProd),
                    W08_vFrete = r.Sum(x => x.I15_vFrete),
                    W09_vSeg = r.Sum(x => x.I16_vSeg),
                    W10_vDesc = r.Sum(x => x.I17_vDesc),
                    W11_vII = decCompra,
                    W12_vIPI = decCompra,
                    W12a_vIPIDevol = decCompra,
                    W13_vPIS = r.Sum(x => x.Pis.Q09_vPIS),
                    W14_vCOFINS = r.Sum(x => x.Cofins.S11_vCOFINS),
                    W15_vOutro = r.Sum(x => x.I17a_vOutro),
                    W16a_vTotTrib = r.Sum(x => x.M02_vTotTrib)
                })
                .FirstOrDefault();

            info.W03_vBC = tt.W03_vBC.RetornarNuloSe(0);
            info.W04_vICMS = tt.W04_vICMS.RetornarNuloSe(0);
            info.W04a_vICMSDeson = tt.W04a_vICMSDeson.RetornarNuloSe(0);
            info.W04h_vFCP = tt.W04h_vFCP.RetornarNuloSe(0);
            info.W05_vBCST = tt.W05_vBCST.RetornarNuloSe(0);
            info.W06_vST = tt.W06_vST.RetornarNuloSe(0);
            info.W06a_vFCPST = tt.W06a_vFCPST.RetornarNuloSe(0);
            info.W06b_vFCPSTRet = tt.W06b_vFCPSTRet.RetornarNuloSe(0);
            // The product total is kept even when it is zero.
            info.W07_vProd = tt.W07_vProd;
            info.W08_vFrete = tt.W08_vFrete.RetornarNuloSe(0);
            info.W09_vSeg = tt.W09_vSeg.RetornarNuloSe(0);
            info.W10_vDesc = tt.W10_vDesc.RetornarNuloSe(0);
            info.W11_vII = tt.W11_vII.RetornarNuloSe(0);
            info.W12_vIPI = tt.W12_vIPI.RetornarNuloSe(0);
            info.W12a_vIPIDevol = tt.W12a_vIPIDevol.RetornarNuloSe(0);
            info.W13_vPIS = tt.W13_vPIS.RetornarNuloSe(0);
            info.W14_vCOFINS = tt.W14_vCOFINS.RetornarNuloSe(0);
            info.W15_vOutro = tt.W15_vOutro.RetornarNuloSe(0);
            // Invoice total = products + ST + FCP-ST + freight + insurance + other − (discount + ICMS deson
            // deducted). For example 100 + 0 + 0 + 0 + 0 + 2 − (10 + 0) = 92.
            info.W16_vNF =
                tt.W07_vProd
                + tt.W06_vST.GetValueOrDefault()
                + tt.W06a_vFCPST.GetValueOrDefault()
                + tt.W08_vFrete.GetValueOrDefault()
                + tt.W09_vSeg.GetValueOrDefault()
                + tt.W15_vOutro.GetValueOrDefault()
                - (tt.W10_vDesc.GetValueOrDefault() + tt.W04_vICMSDesonDescNF.GetValueOrDefault());
            // The deducted desoneration sum only reduces vNF above; it is not kept as a total of
            // its own.
            info.W16a_vTotTrib = tt.W16a_vTotTrib.RetornarNuloSe(0);

            Logger?.WriteInfo("Executou");
        }
    }
}
