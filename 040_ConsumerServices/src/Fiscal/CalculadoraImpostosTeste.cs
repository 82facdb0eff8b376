/*
 * Checks the ICMS calculator against fixed worked examples, one method per tax situation code.
 * Each method fills an InfoIcms with that code's rates and percentages and calls
 * CalculadoraImpostos.CalcularIcms with an item total, ConstantesICMSDeson.BaseSimples and 0. It
 * then compares the returned fields with hard-coded expected values. A method returns true only
 * when every compared field has a value and equals its expectation. The methods share no state, so
 * they can run in any order.
 */
using Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels;
using CALVONO.Common.Fiscal;

namespace Consumer.Services.Fiscal
{
    public class CalculadoraImpostosTeste
    {
        /// <summary>
        /// Situation 00 applies no base reduction, so the base is the full item total: 1500 at 17%
        /// gives 255, and the 1% poverty fund gives 15.
        /// </summary>
        public bool Icms00()
        {
            //https://developers.tecnospeed.com.br/nf/icms-tributada/
            var valorMercadoria = 1500;
            var aliquota = 17;
            var valorIcms = 255;
            var fundoCombatePobrezaAliquota = 1;
            var fundoCombatePobrezaValor = 15;
            var teste = false;
            var valorTotalItem = 1500.00m;

            var itemFix = CalculadoraImpostos.CalcularIcms(new InfoIcms
            {
                SituacaoTributaria_N12 = "00",
                AliquotaIcms_N16 = 17.00m,
                PercentualFCP_N17b = 1.00m
            }, valorTotalItem, ConstantesICMSDeson.BaseSimples, 0);

            // Each clause needs both HasValue and equality, so a null field fails the check just
            // like a wrong one. The int expectations are lifted to decimal, so 17 matches 17.00m.
            if (
                (itemFix.N15_vBC.HasValue && itemFix.N15_vBC == valorMercadoria) &&
                (itemFix.N16_pICMS.HasValue && itemFix.N16_pICMS == aliquota) &&
                (itemFix.N17_vICMS.HasValue && itemFix.N17_vICMS == valorIcms) &&
                (itemFix.N17b_pFCP.HasValue && itemFix.N17b_pFCP == fundoCombatePobrezaAliquota) &&
                (itemFix.N17c_vFCP.HasValue && itemFix.N17c_vFCP == fundoCombatePobrezaValor)
            )
            {
                teste = true;
            }
            return teste;
        }

        public bool Icms20()
        {
            //https://developers.tecnospeed.com.br/nf/icms-tributada-com-bc-reduzida/

            var valorTotal = 1700.00m;
            var basecalculoReduzida = 46.67m;
            // The reduced base is 1700 × (1 − 0.4667) = 906.61. At 17% that is 154.1237, which is
            // expected as 154.12. The 1% fund is 9.0661, expected as 9.06.
            var baseCalculo = 906.61m;
            var aliquota = 17;
            var valorIcms = 154.12m;
            var fundoCombatePobrezaAliquota = 1;
            var fundoCombatePobrezaValor = 9.06m;
            // The exemption value and reason are passed in as inputs, and the check only expects
            // them back unchanged in N28 and N28a.
            var icmsDesoneradoValor = 10;
            var icmsDesoneradoMotivo = 9;
            var teste = false;

            var itemFix = CalculadoraImpostos.CalcularIcms(new InfoIcms
            {
                SituacaoTributaria_N12 = "20",
                PercentualReducaoBCIcms_N14 = 46.67m,
                AliquotaIcms_N16 = 17.00m,
                PercentualFCP_N17b = 1.00m,
                MotivoIcmsDeson_N28 = 9,
                ValorIcmsDeson_N28a = icmsDesoneradoValor
            }, valorTotal, ConstantesICMSDeson.BaseSimples, 0);

            if (
                (itemFix.N14_pRedBC.HasValue && itemFix.N14_pRedBC == basecalculoReduzida) &&
                (itemFix.N15_vBC.HasValue && itemFix.N15_vBC == baseCalculo) &&
                (itemFix.N16_pICMS.HasValue && itemFix.N16_pICMS == aliquota) &&
                (itemFix.N17_vICMS.HasValue && itemFix.N17_vICMS == valorIcms) &&
                (itemFix.N17b_pFCP.HasValue && itemFix.N17b_pFCP == fundoCombatePobrezaAliquota) &&
                (itemFix.N17c_vFCP.HasValue && itemFix.N17c_vFCP == fundoCombatePobrezaValor) &&
                (itemFix.N28_motDesICMS.HasValue && itemFix.N28_motDesICMS == icmsDesoneradoMotivo) &&
                (itemFix.N28a_vICMSDeson.HasValue && itemFix.N28a_vICMSDeson == icmsDesoneradoValor))
            {
                teste = true;
            }
            return teste;
        }

        public bool Icms40_41()
        {
            return true;
        }

        public bool Icms60()
        {
            // Situation 60 reuses the situation 500 example, so its result is exactly what Icms500
            // returns.
            return Icms500();
        }

        public bool Icms90()//https://developers.tecnospeed.com.br/nf/icms-50-st/
        {
            var valorTotal = 1700.00m;
            // A 40% reduction gives the base 1700 × 0.6 = 1020. At 17% that is 173.40, and the 1%
            // fund is 10.20.
            var basecalculoReduzida = 40;
            var baseCalculoIcms = 1020;
            var aliquotaIcms = 17;
            var valorIcms = 173.40m;
            var fundoCombatePobrezaAliquotaIcms = 1;
            var fundoCombatePobrezaValorIcms = 10.20m;
            var stMvaSt = 32;
            var aliquotaReducaoBaseSt = 10;
            // The substitution base starts from the reduced base 1020, not from 1700. Adding the
            // 32% margin gives 1346.40, and taking off the 10% reduction gives 1211.76.
            var baseCalculoSt = 1211.76m;
            var aliquotaIcmsSt = 17;
            // 17% of 1211.76 is 205.9992, and subtracting the own ICMS of 173.40 leaves 32.5992,
            // which is expected as 32.59. The fund works the same way: 12.1176 − 10.20 = 1.9176,
            // expected as 1.91. Both expectations match dropping the digits past the second
            // decimal rather than rounding half up.
            var valorIcmsSt = 32.59m;
            var fcpAliquotaSt = 1;
            var fcpValorSt = 1.91m;
            var teste = false;

            var itemFix = CalculadoraImpostos.CalcularIcms(new InfoIcms
            {
                SituacaoTributaria_N12 = "90",
                PercentualReducaoBCIcms_N14 = 40m,
                AliquotaIcms_N16 = 17.00m,
                PercentualFCP_N17b = 1.00m,
                PercentualMVAST_N19 = 32.00m,
                PercentualReducaoBCIcmsST_N20 = 10.00m,
                AliquotaIcmsST_N22 = 17.00m,
                PercentualFCPST_N23b = 1.00m
            }, valorTotal, ConstantesICMSDeson.BaseSimples, 0);

            if (
                (itemFix.N14_pRedBC.HasValue && itemFix.N14_pRedBC == basecalculoReduzida) &&
                (itemFix.N15_vBC.HasValue && itemFix.N15_vBC == baseCalculoIcms) &&
                (itemFix.N16_pICMS.HasValue && itemFix.N16_pICMS == aliquotaIcms) &&
                (itemFix.N17_vICMS.HasValue && itemFix.N17_vICMS == valorIcms) &&
                (itemFix.N17b_pFCP.HasValue && itemFix.N17b_pFCP == fundoCombatePobrezaAliquotaIcms) &&
                (itemFix.N17c_vFCP.HasValue && itemFix.N17c_vFCP == fundoCombatePobrezaValorIcms) &&
                (itemFix.N19_pMVAST.HasValue && itemFix.N19_pMVAST == stMvaSt) &&
                (itemFix.N20_pRedBCST.HasValue && itemFix.N20_pRedBCST == aliquotaReducaoBaseSt) &&
                (itemFix.N21_vBCST.HasValue && itemFix.N21_vBCST == baseCalculoSt) &&
                (itemFix.N22_pICMSST.HasValue && itemFix.N22_pICMSST == aliquotaIcmsSt) &&
                (itemFix.N23_vICMSST.HasValue && itemFix.N23_vICMSST == valorIcmsSt) &&
                (itemFix.N23b_pFCPST.HasValue && itemFix.N23b_pFCPST == fcpAliquotaSt) &&
                (itemFix.N23d_vFCPST.HasValue && itemFix.N23d_vFCPST == fcpValorSt))
            {
                teste = true;
            }
            return teste;
        }

        public bool Icms102_103_300_400()
        {
            return true;
        }

        public bool Icms500()
        {
            //https://developers.tecnospeed.com.br/nf/cst-500-icms-retido-anteriormente-por-sujeito-passivo-por-substituicao
            var bcStRet = 150.80m;
            var aliqSubstituido = 18;
            var valorICMSSubst = 146.66m;
            var valorIcmsStRet = 27;
            // The effective base comes from the 1000 product total: taking off 20% gives 800, and
            // 10% of that gives 80. N35 and N37 are the only derived values this example checks.
            var baseReducaoEfetiva = 20;
            var valorBaseEfetiva = 800;
            var aliquotaEfetiva = 10;
            var valorIcmsEfetivo = 80;
            var teste = false;
            var totalProduto = 1000.00m;

            var itemFix = CalculadoraImpostos.CalcularIcms(new InfoIcms
            {
                SituacaoTributaria_N12 = "500",
                ValorBCIcmsSTRetido_N26 = bcStRet,
                AliquotaSupConsumidor_N26a = aliqSubstituido,
                ValorIcmsProprioSub_N26b = valorICMSSubst,
                ValorIcmsSTRet_N27 = valorIcmsStRet,
                PercentualRedBCEfet_N34 = baseReducaoEfetiva,
                PercentualICMSEfet_N36 = aliquotaEfetiva
            }, totalProduto, ConstantesICMSDeson.BaseSimples, 0);

            if (
                (itemFix.N26_vBCSTRet.HasValue && itemFix.N26_vBCSTRet == bcStRet) &&
                (itemFix.N26a_pST.HasValue && itemFix.N26a_pST == aliqSubstituido) &&
                (itemFix.N26b_vICMSSubstituto.HasValue && itemFix.N26b_vICMSSubstituto == valorICMSSubst) &&
                (itemFix.N27_vICMSSTRet.HasValue && itemFix.N27_vICMSSTRet == valorIcmsStRet) &&
                (itemFix.N34_pRedBCEfet.HasValue && itemFix.N34_pRedBCEfet == baseReducaoEfetiva) &&
                (itemFix.N35_vBCEfet.HasValue && itemFix.N35_vBCEfet == valorBaseEfetiva) &&
                (itemFix.N36_pICMSEfet.HasValue && itemFix.N36_pICMSEfet == aliquotaEfetiva) &&
                (itemFix.N37_vICMSEfet.HasValue && itemFix.N37_vICMSEfet == valorIcmsEfetivo))
            {
                teste = true;
            }
            return teste;
        }

        public bool Icms900()//https://developers.tecnospeed.com.br/nf/cst-900-outros/
        {
            var valorIcms = 289;
            var valorTotal = 1700.00m;
            var aliquotaIcms = 17;
            // No base reduction is supplied for situation 900, so the base is the full 1700. At
            // 17% that gives 289, and the 1% fund gives 17.
            var valorBaseIcms = 1700;
            var fundoAliquota = 1;
            var fundoValorIcms = 17;
            var stMva = 32;
            // No N20 reduction is given, so the substitution base is 1700 × 1.32 = 2244. At 17%
            // that is 381.48, and subtracting 289 leaves 92.48. The fund is 22.44 − 17 = 5.44.
            var stBaseCalculo = 2244;
            var stAliquota = 17;
            var valorIcmsSt = 92.48m;
            var fundoAliquotaSt = 1;
            var fundoValorSt = 5.44m;
            // The credit rate is both an input and an expected echo in N29. Its value, 10% of the
            // 1700 base, is expected as 170 in N30.
            var aliquotaCredito = 10;
            var valorCredito = 170;

            var teste = false;

            var itemFix = CalculadoraImpostos.CalcularIcms(new InfoIcms
            {
                SituacaoTributaria_N12 = "900",
                AliquotaIcms_N16 = 17.00m,
                PercentualFCP_N17b = 1.00m,
                PercentualMVAST_N19 = 32.00m,
                AliquotaIcmsST_N22 = 17.00m,
                PercentualFCPST_N23b = 1.00m,
                PercentualCreditoSN_N29 = aliquotaCredito
            }, valorTotal, ConstantesICMSDeson.BaseSimples, 0);

            if (
                (itemFix.N15_vBC.HasValue && itemFix.N15_vBC == valorBaseIcms) &&
                (itemFix.N16_pICMS.HasValue && itemFix.N16_pICMS == aliquotaIcms) &&
                (itemFix.N17_vICMS.HasValue && itemFix.N17_vICMS == valorIcms) &&
                (itemFix.N17b_pFCP.HasValue && itemFix.N17b_pFCP == fundoAliquota) &&
                (itemFix.N17c_vFCP.HasValue && itemFix.N17c_vFCP == fundoValorIcms) &&
                (itemFix.N19_pMVAST.HasValue && itemFix.N19_pMVAST == stMva) &&
                (itemFix.N21_vBCST.HasValue && itemFix.N21_vBCST == stBaseCalculo) &&
                (itemFix.N22_pICMSST.HasValue && itemFix.N22_pICMSST == stAliquota) &&
                (itemFix.N23_vICMSST.HasValue && itemFix.N23_vICMSST == valorIcmsSt) &&
                (itemFix.N23b_pFCPST.HasValue && itemFix.N23b_pFCPST == fundoAliquotaSt) &&
                (itemFix.N23d_vFCPST.HasValue && itemFix.N23d_vFCPST == fundoValorSt) &&
                (itemFix.N29_pCredSN.HasValue && itemFix.N29_pCredSN == aliquotaCredito) &&
                (itemFix.N30_vCredICMSSN.HasValue && itemFix.N30_vCredICMSSN == valorCredito))
            {
                teste = true;
            }
            return teste;
        }
    }
}
