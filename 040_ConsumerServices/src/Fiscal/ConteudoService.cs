/*
 * Builds a ConteudoEmissao from one stored NFINFO record so it can be sent as NF-e, NFC-e or SAT.
 * GerarConteudoEnvio calls CriarConteudo, which copies header fields from NFINFO and then runs a
 * fixed sequence of fill methods. Each fill method reads its own table (references, recipient,
 * items, payments, intermediary) keyed by the NFINFO code, after which the content runs its own
 * validation and then ValidarConteudoGerado. The config, configNfce and srvNf fields are shared by
 * these methods and are set only in Inicializar, which therefore has to run first. Failures at any
 * step come back as a failed SingleResponse.
 */
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Responses;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using CALVONO.Common;
using CALVONO.Common.Fiscal;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Consumer.Data.Context;

using MelvoLix.NFe;
using MelvoLix.Commom;
using TS.Componente.Fiscal;
using Consumer.Services.Repositories;
using CALVONO.Common.Extensions;
using Consumer.Services.Financeiro;

namespace Consumer.Services.Fiscal
{
    public partial class ConteudoService : ServiceContext
    {
        /// <summary>
        /// Set by Inicializar from the first CONFIG and CONFIGNFCE rows. They are read during
        /// content creation, and only the last check in PreencherDadosResponsavelTecnico tests
        /// configNfce for null.
        /// </summary>
        private CONFIG config;
        private CONFIGNFCE configNfce;

        /// <summary>
        /// Supplies the issuer block in PreencherDadosEmitente, and is created in Inicializar with
        /// this service's logger and context.
        /// </summary>
        private NFService srvNf;

        public ConteudoService(ILogger logger, ConsumerContext context) : base(logger, context)
        {
        }

        public override void Inicializar()
        {
            // FirstOrDefault takes a single row however many exist, and leaves the field null when
            // the table is empty.
            config = this.Db.CONFIG.FirstOrDefault();
            configNfce = this.Db.CONFIGNFCE.FirstOrDefault();

            srvNf = new NFService(Logger,this.Db);
        }

        /// <summary>
        /// A ResponseException returns its own carried response, a RuleValidationException is
        /// logged by message, and any other exception is logged whole. On success the built content
        /// is wrapped in the response.
        /// </summary>
        public SingleResponse<ConteudoEmissao> GerarConteudoEnvio(long codNFInfo, IEnvioParam param)
        {
            try
            {
                var conteudo = CriarConteudo(codNFInfo, param);

                conteudo.AutoValidar().ThrowWhenFalse();

                ValidarConteudoGerado(conteudo).ThrowWhenFalse();

                return new SingleResponse<ConteudoEmissao>(conteudo);
            }
            catch (ResponseException r)
            {
                Logger?.WriteResponse(r.Response);

                return r.Response.ToSingleResponse<ConteudoEmissao>();
            }
            catch (RuleValidationException r)
            {
                Logger?.WriteError(r.Message);

                return new SingleResponse<ConteudoEmissao>(r);
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);

                return new SingleResponse<ConteudoEmissao>(e);
            }
        }

        /// <summary>
        /// Throws RuleValidationException when no NFINFO has the code. The fill calls below depend
        /// on their order. PreencherDadosEmitente replaces BlocoC, which the SAT, CRT and transport
        /// steps then write or read. PreencherDetalhamentoProdutos reads BlocoC.CRT_C21, so it must
        /// come after that value is set.
        /// </summary>
        private ConteudoEmissao CriarConteudo(long codNFInfo, IEnvioParam param)
        {
            NFInfoRepository nfInfoRepository = new NFInfoRepository(Db);

            NFINFO nfInfo = this.Db.NFINFO.Where(r => r.CODIGO == codNFInfo).FirstOrDefault();
            this.Db.RefreshEntity(nfInfo);

            if (nfInfo == null)
            {
                throw new RuleValidationException($"NFInfo não localizada {codNFInfo}");
            }

            // One timestamp feeds both the emission and exit/entry dates, so they match exactly.
            DateTimeOffset dt = DateTimeOffset.Now;

            ConteudoEmissao conteudo = new ConteudoEmissao
            {
                Reenvio = false,
                ModeloFiscal = param.ModeloFiscal,
                CodNFTipo = nfInfo.CODNFTIPO,
                CodigoNFInfo = nfInfo.CODIGO,
                CodigoPedido = nfInfo.CODPEDIDO,
                CodigoProfudoNFReclas = nfInfo.CODPRODUTONFRECLAS,
                versao_A02 = nfInfo.A02_VERSAO,
                Id_A03 = 0,
                cUF_B02 = nfInfo.B02_CUF,
                cNF_B03 = nfInfo.B03_CNF,
                natOp_B04 = nfInfo.B04_NATOP,
                mod_B06 = nfInfo.B06_MOD,
                serie_B07 = nfInfo.B07_SERIE
            };

            // A number is reserved only when configNfce enables the component path, the emission
            // type is Normal and the call is not a resend. Without a resend and outside this path,
            // nNF_B08 is not set here.
            if (configNfce.EMITENFVIACOMPONENTE == ((int)SimNao.Sim) && param.TipoEmissao == TiposEmissaoNF.Normal)
            {
                // NFe maps to model 55 and any other model to 65 for the per-station numbering
                // lookup.
                short modeloNota;
                if (param.ModeloFiscal == ModelosDocumentoFiscal.NFe)
                {
                    modeloNota = 55;
                }
                else
                {
                    modeloNota = 65;
                }

                if (!param.Reenvio)
                {
                    SerieNFService srvNFSerie = new SerieNFService(Logger, Db);


                    var NFSerieResponse = srvNFSerie.RetornarNumeroNFPorEstacao(modeloNota, param.CodigoEstacao);

                    NFSerieResponse.ThrowWhenFalse();

                    conteudo.nNF_B08 = NFSerieResponse.Model.NUMERO;
                }
            }
            // A resend always reuses the number from InfoReenvio, whatever the component setting
            // and emission type.
            if (param.Reenvio)
            {
                conteudo.Reenvio = true;
                conteudo.nNF_B08 = param.InfoReenvio.NumNF;                
            }

            conteudo.dhEmi_B09 = dt;
            conteudo.dhSaiEnt_B10 = dt;
            conteudo.tpNF_B11 = (TiposOperacao)nfInfo.B11_TPNF;
            conteudo.idDest_B11a = (IdentificadoresLocalDestinoOperacao)nfInfo.B11A_IDDEST;
            conteudo.cMunFG_B12 = nfInfo.B12_CMUNFG;
            // Model 65 prints in the NFC-e format, and every other model prints in portrait.
            if (conteudo.mod_B06 == 65)
            {
                conteudo.tpImp_B21 = FormatosImpressaoDanfe.NFCe;
            }
            else
            {
                conteudo.tpImp_B21 = FormatosImpressaoDanfe.Retrato;
            }
            conteudo.tpEmis_B22 = (int)param.TipoEmissao;
            conteudo.cDV_B23 = 0;
            conteudo.tpAmb_B24 = (TiposAmbiente)nfInfo.B24_TPAMB;
            conteudo.finNFe_B25 = (FinalidadesEmissao)nfInfo.B25_FINNFE;
            conteudo.indFinal_B25a = (IndicaresOperacaoConsumidor)nfInfo.B25A_INDFINAL;
            conteudo.indPres_B25b = (MelvoLix.Commom.NFeNFCe.IndicadoresPresenca)nfInfo.B25B_INDPRES;
            conteudo.indIntermed_B25c = (MelvoLix.Commom.NFeNFCe.IndicadoresIntermediacao)nfInfo.B25C_INDINTERMED;
            conteudo.procEmi_B26 = nfInfo.B26_PROCEMI;
            conteudo.verProc_B27 = nfInfo.B27_VERPROC;

            PreencherDocumentoReferenciado(conteudo);

            PreencherDadosEmitente(conteudo);

            // Sat is cleared first, so it ends up set only for model 65 when the configured
            // document model passes VerificarSat.
            conteudo.Sat = null;
            if (conteudo.mod_B06 == 65 && configNfce.MODELODOCUMENTOFISCAL.VerificarSat())
            {
                PreencherDadosSat(conteudo, param);
            }

            // Must come after PreencherDadosEmitente, which replaces BlocoC, and before
            // PreencherDetalhamentoProdutos, which picks CST or CSOSN from this value.
            conteudo.BlocoC.CRT_C21 = (RegimesTributarios)nfInfo.C21_CRT;

            PreencherDadosIdentificacaoDestinatario(conteudo);

            conteudo.CNPJ_GA02 = configNfce.CNPJESCRITORIOCONTABIL;

            PreencherDetalhamentoProdutos(conteudo);

            PreencherDadosTotalizacao(conteudo, nfInfo);

            PreencherDadosTransporte(conteudo);

            PreencherPagamentos(conteudo);

            PreencherDadosIntermediador(conteudo);

            conteudo.infAdFisco_Z02 = nfInfo.Z02_INFADFISCO;
            conteudo.infCpl_Z03 = nfInfo.Z03_INFCPL;

            PreencherDadosResponsavelTecnico(conteudo);

            return conteudo;
        }

        private void PreencherDocumentoReferenciado(ConteudoEmissao conteudo)
        {
            // References are appended in ascending CODIGO order, and with none, ListaReferencias
            // is left untouched.
            var NFINFOREFERENCIA = this.Db.NFREFERENCIA.Where(r => r.CODNFINFO == conteudo.CodigoNFInfo).OrderBy(r => r.CODIGO).ToList();

            foreach (NFREFERENCIA nfReferencia in NFINFOREFERENCIA)
            {
                ConteudoEmissaoDocReferenciado itemRef = new ConteudoEmissaoDocReferenciado
                {
                    BA02_refNFe = nfReferencia.BA02_REFNFE,
                };
                conteudo.ListaReferencias.Add(itemRef);
            }
        }

        private void PreencherDadosEmitente(ConteudoEmissao conteudo)
        {
            // A failed lookup is rethrown as ResponseException, so GerarConteudoEnvio returns that
            // response unchanged. On success, BlocoC is replaced by the returned model.
            var emitenteResponse = srvNf.SelecionarDadosEmitente();
            if (!emitenteResponse.Success)
            {
                throw new ResponseException(emitenteResponse);
            }
            conteudo.BlocoC = emitenteResponse.Model;
        }

        private void PreencherDadosIdentificacaoDestinatario(ConteudoEmissao conteudo)
        {
            // The recipient row is matched by its CODIGO equal to the NFINFO code. With no row,
            // BlocoE is null, which ValidarConteudoGerado rejects only for model 55.
            var nfInfoDest = this.Db.NFINFODEST.Where(r => r.CODIGO == conteudo.CodigoNFInfo).OrderBy(r => r.CODIGO).FirstOrDefault();

            if (nfInfoDest == null)
            {
                conteudo.BlocoE = null;
            }
            else
            {
                conteudo.BlocoE = new NFeBlocoEDestinatario
                {
                    TipoDocumentoDestinatario = TiposDocumentoDestinatario.Nenhum,
                    CodigoContato = nfInfoDest.CODCONTATO,
                    CNPJ_E02 = nfInfoDest.E02_CNPJ,
                    CPF_E03 = nfInfoDest.E03_CPF,
                    idEstrangeiro_E03a = nfInfoDest.E03A_IDESTRANGEIRO,
                    xNome_E04 = nfInfoDest.E04_XNOME,
                    indIEDest_E16a = nfInfoDest.E16A_INDIEDEST ?? 0,
                    IE_E17 = nfInfoDest.E17_IE,
                    email_E19 = nfInfoDest.E19_EMAIL
                };

                // The address block is built only when a street is present, and a null country
                // code or name falls back to ConstantesFiscal.
                if (nfInfoDest.E06_XLGR != null)
                {
                    conteudo.BlocoE.EnderecoDestinatario = new NFeBlocoEEnderDest
                    {
                        xLgr_E06 = nfInfoDest.E06_XLGR,
                        nro_E07 = nfInfoDest.E07_NRO,
                        xCpl_E08 = nfInfoDest.E08_XCPL,
                        xBairro_E09 = nfInfoDest.E09_XBAIRRO,
                        cMun_E10 = nfInfoDest.E10_CMUN,
                        xMun_E11 = nfInfoDest.E11_XMUN,
                        UF_E12 = nfInfoDest.E12_UF,
                        CEP_E13 = nfInfoDest.E13_CEP,
                        cPais_E14 = nfInfoDest.E14_CPAIS ?? ConstantesFiscal.CodigoPais,
                        xPais_E15 = nfInfoDest.E15_XPAIS ?? ConstantesFiscal.NomePais,
                        fone_E16 = nfInfoDest.E16_FONE
                    };
                }

                // Document type priority is CNPJ, then CPF, then foreign id. A recipient with none
                // of them keeps Nenhum, which ValidarConteudoGerado reports as invalid.
                if (!string.IsNullOrEmpty(conteudo.BlocoE.CNPJ_E02))
                {
                    conteudo.BlocoE.TipoDocumentoDestinatario = TiposDocumentoDestinatario.CNPJ;
                }
                else if (!string.IsNullOrEmpty(conteudo.BlocoE.CPF_E03))
                {
                    conteudo.BlocoE.TipoDocumentoDestinatario = TiposDocumentoDestinatario.CPF;
                }
                else if (!string.IsNullOrEmpty(conteudo.BlocoE.idEstrangeiro_E03a))
                {
                    conteudo.BlocoE.TipoDocumentoDestinatario = TiposDocumentoDestinatario.IdEstrangeiro;
                }
            }
        }

        private void PreencherDetalhamentoProdutos(ConteudoEmissao conteudo)
        {
            string listaProdutos = "";
            string codBarra = null;
            string CST = "";

            ConteudoEmissaoItem conteudoEmissaoItem;

            PRODUTOS produto = null;
            PRODUTODETALHE detalhe = null;

            // Items are appended in CODIGO order, and nItem_H02 comes from the stored row, not
            // from the loop position.
            var listaNFItem = this.Db.NFITEM.Where(r => r.CODNFINFO == conteudo.CodigoNFInfo).OrderBy(r => r.CODIGO).ToList();

            foreach (NFITEM item in listaNFItem)
            {
                // Each item runs its own PRODUTODETALHE query and reaches the product through the
                // detail's PRODUTOS navigation.
                detalhe = this.Db.PRODUTODETALHE.FirstOrDefault(r => r.CODIGO == item.CODPRDUTODETALHE);
                produto = detalhe.PRODUTOS;
                // The extended detail name takes precedence over the product name, and either one
                // goes through TratarCaracteresEspeciais and LadoEsquerdo(120).
                if (detalhe.NomeExtendido != null)
                {
                    listaProdutos = detalhe.NomeExtendido.TratarCaracteresEspeciais().LadoEsquerdo(120);
                }
                else
                {
                    listaProdutos = produto.NOME.TratarCaracteresEspeciais().LadoEsquerdo(120);
                }

                // Outside production, the item whose nItem is 1 gets
                // ConstantesNF.NotaFiscalAmbienteHomologacao as its description instead.
                if (item.H02_NITEM == 1 && conteudo.tpAmb_B24 != TiposAmbiente.Producao)
                {
                    listaProdutos = ConstantesNF.NotaFiscalAmbienteHomologacao;
                }

                // The same result fills both the commercial and the taxable EAN fields.
                codBarra = this.ObterCodigoBarras(conteudo.ModeloFiscal, detalhe.CODIGOBARRA);
                conteudoEmissaoItem = new ConteudoEmissaoItem
                {
                    nItem_H02 = item.H02_NITEM,
                    cProd_I02 = item.I02_CPROD,
                    cEAN_I03 = codBarra,
                    xProd_I04 = listaProdutos,
                    NCM_I05 = produto.NCM?.Trim(),
                    CEST_I05c = produto.CEST,
                    cBenef_I05f = produto.CODBENEFISCAL ?? "",
                    CFOP_I08 = (int)item.I08_CFOP,
                    uCom_I09 = produto.UNIDADECOMERCIALIZACAO1.SIGLA,
                    qCom_I10 = item.I10_QCOM,
                    vUnCom_I10a = item.I10A_VUNCOM,
                    vProd_I11 = item.I11_VPROD,
                    cEANTrib_I12 = codBarra,
                    uTrib_I13 = produto.UNIDADECOMERCIALIZACAO1.SIGLA,
                    qTrib_I14 = item.I14_QTRIB,
                    vUnTrib_I14a = item.I14A_VUNTRIB,
                    vDesc_I17 = item.I17_VDESC.GetValueOrDefault(0m),
                    vOutro_I17a = item.I17A_VOUTRO.GetValueOrDefault(0m),
                    indTot_I17b = item.I17B_INDTOT,
                };

                if (!string.IsNullOrEmpty(produto.EXTIPI))
                {
                    conteudoEmissaoItem.EXTIPI_I06 = produto.EXTIPI;
                }

                conteudoEmissaoItem.vTotTrib_M02 = item.M02_VTOTTRIB.GetValueOrDefault();

                #region tag N01
                conteudoEmissaoItem.orig_N11 = item.NFITEMICMS.N11_ORIG;

                CST = item.NFITEMICMS.N12_CST;

                // Only the regular regime stores N12_CST as CST, and every other CRT puts the same
                // code into CSOSN. This way exactly one of the two reaches ValidarConteudoGerado.
                if (conteudo.BlocoC.CRT_C21 == RegimesTributarios.RegimeNormal)
                {
                    conteudoEmissaoItem.CST_N12 = CST;
                }
                else
                {
                    conteudoEmissaoItem.CSOSN_N12a = CST;
                }

                conteudoEmissaoItem.modBC_N13 = item.NFITEMICMS.N13_MODBC;
                conteudoEmissaoItem.pRedBC_N14 = item.NFITEMICMS.N14_PREDBC;
                conteudoEmissaoItem.vBC_N15 = item.NFITEMICMS.N15_VBC;
                conteudoEmissaoItem.pICMS_N16 = item.NFITEMICMS.N16_PICMS;
                conteudoEmissaoItem.vICMS_N17 = item.NFITEMICMS.N17_VICMS;

                conteudoEmissaoItem.pFCP_N17b = item.NFITEMICMS.N17B_PFCP;
                conteudoEmissaoItem.vFCP_N17c = item.NFITEMICMS.N17C_VFCP;

                conteudoEmissaoItem.modBCST_N18 = item.NFITEMICMS.N18_MODBCST;

                conteudoEmissaoItem.pMVAST_N19 = item.NFITEMICMS.N19_PMVAST;
                conteudoEmissaoItem.pRedBCST_N20 = item.NFITEMICMS.N20_PREDBCST;
                conteudoEmissaoItem.vBCST_N21 = item.NFITEMICMS.N21_VBCST;
                conteudoEmissaoItem.pICMSST_N22 = item.NFITEMICMS.N22_PICMSST;
                conteudoEmissaoItem.vICMSST_N23 = item.NFITEMICMS.N23_VICMSST;

                conteudoEmissaoItem.pFCPST_N23b = item.NFITEMICMS.N23B_PFCPST;
                conteudoEmissaoItem.vFCPST_N23d = item.NFITEMICMS.N23D_VFCPST;

                conteudoEmissaoItem.vBCSTRet_N26 = item.NFITEMICMS.N26_VBCSTRET;
                conteudoEmissaoItem.pST_N26a = item.NFITEMICMS.N26A_PST;
                conteudoEmissaoItem.vICMSSubstituto_N26b = item.NFITEMICMS.N26B_VICMSSUBSTITUTO;
                conteudoEmissaoItem.vICMSSTRet_N27 = item.NFITEMICMS.N27_VICMSSTRET;

                conteudoEmissaoItem.vBCFCPSTRet_N27a = item.NFITEMICMS.N27A_VBCFCPSTRET;
                conteudoEmissaoItem.pFCPSTRet_N27b = item.NFITEMICMS.N27B_PFCPSTRET;
                conteudoEmissaoItem.vFCPSTRet_N27d = item.NFITEMICMS.N27D_VFCPSTRET;

                conteudoEmissaoItem.motDesICMS_N28 = item.NFITEMICMS.N28_MOTDESICMS;
                conteudoEmissaoItem.vICMSDeson_N28a = item.NFITEMICMS.N28A_VICMSDESON;
                conteudoEmissaoItem.vICMSDesonDescNF_N28 = item.NFITEMICMS.N28_VICMSDESONDESCNF;

                conteudoEmissaoItem.pCredSN_N29 = item.NFITEMICMS.N29_PCREDSN;
                conteudoEmissaoItem.vCredICMSSN_N30 = item.NFITEMICMS.N30_VCREDICMSSN;

                conteudoEmissaoItem.pRedBCEfet_N34 = item.NFITEMICMS.N34_PREDBCEFET;
                conteudoEmissaoItem.vBCEfet_N35 = item.NFITEMICMS.N35_VBCEFET;
                conteudoEmissaoItem.pICMSEfet_N36 = item.NFITEMICMS.N36_PICMSEFET;
                conteudoEmissaoItem.vICMSEfet_N37 = item.NFITEMICMS.N37_VICMSEFET;
                #endregion

                #region Gerar TAGS de PIS/COFINS

                // Nullable PIS and COFINS amounts are converted with ToDecimal, while CST and rate
                // type are copied as stored.
                conteudoEmissaoItem.CST_Q06 = item.NFITEMPIS.Q06_CST;
                conteudoEmissaoItem.TipoAliquotaPis = item.NFITEMPIS.TIPOALIQUOTA;
                conteudoEmissaoItem.vBC_Q07 = item.NFITEMPIS.Q07_VBC.ToDecimal();
                conteudoEmissaoItem.pPIS_Q08 = item.NFITEMPIS.Q08_PPIS.ToDecimal();
                conteudoEmissaoItem.vPIS_Q09 = item.NFITEMPIS.Q09_VPIS.ToDecimal();
                conteudoEmissaoItem.qBCProd_Q10 = item.NFITEMPIS.Q10_QBCPROD.ToDecimal();
                conteudoEmissaoItem.vAliqProd_Q11 = item.NFITEMPIS.Q11_VALIQPROD.ToDecimal();

                conteudoEmissaoItem.CST_S06 = item.NFITEMCOFINS.S06_CST;
                conteudoEmissaoItem.TipoAliquotaCofins = item.NFITEMCOFINS.TIPOALIQUOTA;
                conteudoEmissaoItem.vBC_S07 = item.NFITEMCOFINS.S07_VBC.ToDecimal();
                conteudoEmissaoItem.pCOFINS_S08 = item.NFITEMCOFINS.S08_PCOFINS.ToDecimal();
                conteudoEmissaoItem.qBCProd_S09 = item.NFITEMCOFINS.S09_QBCPROD.ToDecimal();
                conteudoEmissaoItem.vAliqProd_S10 = item.NFITEMCOFINS.S10_VALIQPROD.ToDecimal();
                conteudoEmissaoItem.vCOFINS_S11 = item.NFITEMCOFINS.S11_VCOFINS.ToDecimal();
                #endregion

                conteudoEmissaoItem.infAdProd_V01 = item.V01_INFADPROD;

                conteudo.ListaItens.Add(conteudoEmissaoItem);
            }
        }

        private void PreencherDadosTotalizacao(ConteudoEmissao conteudo, NFINFO nfinfo)
        {
            // Nullable totals become 0 through GetValueOrDefault, and vProd and vNF are copied
            // directly. The vST and vFCPST set here are subtracted from vNF in the payment check
            // of ValidarConteudoGerado.
            conteudo.vBC_W03 = nfinfo.W03_VBC.GetValueOrDefault();
            conteudo.vICMS_W04 = nfinfo.W04_VICMS.GetValueOrDefault();
            conteudo.vICMSDeson_W04a = nfinfo.W04A_VICMSDESON.GetValueOrDefault();
            conteudo.vFCP_W04h = nfinfo.W04H_VFCP.GetValueOrDefault();
            conteudo.vBCST_W05 = nfinfo.W05_VBCST.GetValueOrDefault();
            conteudo.vST_W06 = nfinfo.W06_VST.GetValueOrDefault();
            conteudo.vFCPST_W06a = nfinfo.W06A_VFCPST.GetValueOrDefault();
            conteudo.vFCPSTRet_W06b = nfinfo.W06B_VFCPSTRET.GetValueOrDefault();
            conteudo.vProd_W07 = nfinfo.W07_VPROD;
            conteudo.vFrete_W08 = nfinfo.W08_VFRETE.GetValueOrDefault();
            conteudo.vSeg_W09 = nfinfo.W09_VSEG.GetValueOrDefault();
            conteudo.vDesc_W10 = nfinfo.W10_VDESC.GetValueOrDefault();
            conteudo.vII_W11 = nfinfo.W11_VII.GetValueOrDefault();
            conteudo.vIPI_W12 = nfinfo.W12_VIPI.GetValueOrDefault();
            conteudo.vIPIDevol_W12a = nfinfo.W12A_VIPIDEVOL.GetValueOrDefault();
            conteudo.vPIS_W13 = nfinfo.W13_VPIS.GetValueOrDefault();
            conteudo.vCOFINS_W14 = nfinfo.W14_VCOFINS.GetValueOrDefault();
            conteudo.vOutro_W15 = nfinfo.W15_VOUTRO.GetValueOrDefault();
            conteudo.vNF_W16 = nfinfo.W16_VNF;
            conteudo.vTotTrib_W16a = nfinfo.W16A_VTOTTRIB.GetValueOrDefault();
        }

        private void PreencherDadosTransporte(ConteudoEmissao conteudo)
        {
            // Freight modality is always no transport. When the sale is not presential, the
            // carrier fields are still copied from BlocoC, so this must run after the issuer and
            // any SAT override of CNPJ and IE.
            conteudo.modFrete_X02 = ModalidadesFrete.SemTransporte;

            if (conteudo.indPres_B25b != MelvoLix.Commom.NFeNFCe.IndicadoresPresenca.Presencial)
            {
                conteudo.CNPJ_X04 = conteudo.BlocoC.CNPJ_C02;
                conteudo.xNome_X06 = conteudo.BlocoC.xNome_C03;
                conteudo.IE_X07 = conteudo.BlocoC.IE_C17;
                conteudo.xEnder_X08 = conteudo.BlocoC.xLgr_C06;
                conteudo.xMun_X09 = conteudo.BlocoC.xMun_C11;
                conteudo.UF_X10 = conteudo.BlocoC.UF_C12;
            }
        }

        private void PreencherPagamentos(ConteudoEmissao conteudo)
        {
            ConteudoEmissaoPagamento itemPagamento = null;
            PagamentoService srvPagamento = new PagamentoService(Logger, Db);
            // Payments keep CODIGO order, and their vPag values are summed in
            // ValidarConteudoGerado.
            var NFINFOPAGAMENTOS = this.Db.NFPAGAMENTO.Where(r => r.CODNFINFO == conteudo.CodigoNFInfo).OrderBy(r => r.CODIGO).ToList();
            foreach (NFPAGAMENTO nfPagamento in NFINFOPAGAMENTOS)
            {
                itemPagamento = new ConteudoEmissaoPagamento
                {
                    indPag_YA01b = nfPagamento.YA01B_INDPAG,
                    tPag_YA02 = nfPagamento.YA02_TPAG,
                    xPag_YA02a = nfPagamento.YA02A_XPAG,
                    vPag_YA03 = nfPagamento.YA03_VPAG
                };

                // A payment counts as card when it has a card CNPJ or a SAT card administrator
                // code. Only then are integration type, CNPJ, brand and authorization copied, with
                // a missing tpIntegra taking its default value.
                if (!string.IsNullOrEmpty(nfPagamento.YA05_CNPJ) || nfPagamento.WA05_CADMCSAT.HasValue)
                {
                    itemPagamento.ComCartao = true;
                    itemPagamento.tpIntegra_YA04a = nfPagamento.YA04A_TPINTEGRA.GetValueOrDefault();
                    itemPagamento.CNPJ_YA05 = nfPagamento.YA05_CNPJ;
                    itemPagamento.tBand_YA06 = nfPagamento.YA06_TBAND;
                    itemPagamento.cAut_YA07 = nfPagamento.YA07_CAUT;
                    itemPagamento.WA05_cAdmCSat = nfPagamento.WA05_CADMCSAT;
                }

                conteudo.ListaPagamentos.Add(itemPagamento);
            }
        }

        private void PreencherDadosIntermediador(ConteudoEmissao conteudo)
        {
            // Matched by CODIGO equal to the NFINFO code, and with no row BlocoYB stays null.
            var NFINFOINTERMED = this.Db.NFINFOINTERMED.Where(r => r.CODIGO == conteudo.CodigoNFInfo).OrderBy(r => r.CODIGO).FirstOrDefault();

            if (NFINFOINTERMED == null)
            {
                conteudo.BlocoYB = null;
            }
            else
            {
                conteudo.BlocoYB = new NFeBlocoYBIntermediador
                {
                    YB02_CNPJ = NFINFOINTERMED.YB02_CNPJ,
                    YB03_idCadIntTran = NFINFOINTERMED.YB03_IDCADINTTRAN
                };
            }
        }

        /// <summary>
        /// Starts with the group off and enables it only after two checks. First, the issuer's UF
        /// must require group ZD per VerificarObrigatoriedadeResponsavel. Second, a UF flagged
        /// SomenteHomologacao is skipped in production. Example: with RequerGrupoZD and
        /// SomenteHomologacao both true, homologation gets the group and production does not.
        /// </summary>
        private void PreencherDadosResponsavelTecnico(ConteudoEmissao conteudo)
        {
            conteudo.AdicionarResponsavelTecnico = false;

            UFResponsavelTecnico dadosUF = TS.Componente.Fiscal.ResponsavelTecnicoService.VerificarObrigatoriedadeResponsavel(config.UF);

            if (dadosUF == null || !dadosUF.RequerGrupoZD)
            {
                return;
            }

            if (conteudo.tpAmb_B24 == TiposAmbiente.Producao && dadosUF.SomenteHomologacao)
            {
                return;
            }

            ResponsavelTecnico grupoRTec = ResponsavelTecnicoService.ObterResponsavelTecnico();

            // For UF PR, idCSRT is "02" in production and "01" in any other environment.
            if (config.UF.ToUpper() == "PR")
            {
                grupoRTec.idCSRT = conteudo.tpAmb_B24 == TiposAmbiente.Producao ? "02" : "01";
            }

            // With a debugger attached, the whole group comes from ObterResponsavelTecnicoTS
            // instead, so the PR idCSRT set above does not carry over.
            if (Debugger.IsAttached)
            {
                grupoRTec = ResponsavelTecnicoService.ObterResponsavelTecnicoTS();
            }

            conteudo.AdicionarResponsavelTecnico = true;

            conteudo.CNPJ_ZD02 = grupoRTec.Cnpj;
            conteudo.xContato_ZD04 = grupoRTec.NomeContato;
            conteudo.email_ZD05 = grupoRTec.Email;
            conteudo.fone_ZD06 = grupoRTec.Fone;

            // idCSRT goes into the content only for model 55 sent through the component path, and
            // only when the group carries one.
            if (configNfce != null &&
                configNfce.EMITENFVIACOMPONENTE == (int)SimNao.Sim &&
                conteudo.mod_B06 == 55)
            {
                if (grupoRTec.idCSRT != null)
                {
                    conteudo.idCSRT_ZD08 = grupoRTec.idCSRT;
                }
            }
        }
    }
}
