/*
 * Copies one CONFIGICMS entity into a new InfoIcms in a single object initializer, filling a few
 * defaults along the way.
 */
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;

namespace Consumer.Services.Fiscal
{
    public class InfoIcmsHelper
    {
        /// <summary>
        /// A null configIcms throws NullReferenceException, and so does a null SITUACAOTRIBUTARIA,
        /// because Trim is called on it.
        /// </summary>
        public static InfoIcms CarregarConfigIcms(CONFIGICMS configIcms)
        {
            // Defaults: a missing base-calculation modality becomes 3 and the ST modality is
            // always 4. VALBCICMSSTRET, ALIQUOTASUPCONSUMIDOR, VALICMSPROPRIOSUB and VALICMSSTRET
            // turn null into 0, while the retained FCP values and the other rates keep null.
            var config = new InfoIcms()
            {
                Cfop = configIcms.CFOP,
                OrigemMercadoria_N11 = configIcms.ORIGEMMERCADORIA,
                SituacaoTributaria_N12 = configIcms.SITUACAOTRIBUTARIA.Trim(),
                ModalidadeBaseCalculoIcms_N13 = configIcms.CODIGOMODALIDADEBCICMS.GetValueOrDefault(3),
                PercentualReducaoBCIcms_N14 = configIcms.PERCENTUALREDUCAOBCICMS,
                AliquotaIcms_N16 = configIcms.ALIQUOTAICMS,
                PercentualFCP_N17b = configIcms.PERCFCP,

                ModalidadeBaseCalculoIcmsST_N18 = 4,
                PercentualMVAST_N19 = configIcms.PERCMVAST,
                PercentualReducaoBCIcmsST_N20 = configIcms.PERCREDUBCICMSST,
                AliquotaIcmsST_N22 = configIcms.ALIQUOTAICMSST,
                PercentualFCPST_N23b = configIcms.PERCFCPST,

                ValorBCIcmsSTRetido_N26 = configIcms.VALBCICMSSTRET ?? 0,
                AliquotaSupConsumidor_N26a = configIcms.ALIQUOTASUPCONSUMIDOR ?? 0,
                ValorIcmsProprioSub_N26b = configIcms.VALICMSPROPRIOSUB ?? 0,

                ValorIcmsSTRet_N27 = configIcms.VALICMSSTRET ?? 0,
                ValorBCFCPSTRet_N27a = configIcms.VALBCFCPSTRET,
                PercentualFCPSTRet_N27b = configIcms.PERCFCPSTRET,
                valorFCPSTRet_N27d = configIcms.VALFCPSTRET,

                MotivoIcmsDeson_N28 = configIcms.CODIGOMOTIVOICMSDESNONERADO,
                ValorIcmsDeson_N28a = null,
                PercentualIcmsDeson_N28a = configIcms.PERCICMSDESON,

                PercentualCreditoSN_N29 = configIcms.PERCCREDITOSN,

                PercentualRedBCEfet_N34 = configIcms.PERCREDUBCEFET,
                PercentualICMSEfet_N36 = configIcms.PERCICMSEFET,

                IcmsDesonDiminuiValorNF = configIcms.ICMSDESONDIMINUIVALORNF
            };
            // Codigo and Nome are left unset on the returned object.
            return config;
        }

    }
}
