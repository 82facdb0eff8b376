/*
 * Turns per-item tax settings plus an item's net value and quantity into filled result objects for
 * ICMS, PIS, COFINS and a plain percentage-on-value (Iva) calculation. Every method is static and
 * works only on its arguments: it builds a new result, picks a branch by the situation code, and
 * passes rates and amounts through Truncar with 2 or 4 decimal places. CalcularIcms runs its
 * regions in a fixed order, and later regions read fields that earlier ones wrote (vBC, vICMS,
 * vFCP), so moving a region changes the results. PIS and COFINS each have an NFe/NFCe variant,
 * which keeps the rate as a percentage, and a SAT variant, which stores it already divided by 100.
 */
using System.Collections.Generic;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;
 
namespace Consumer.Services.Fiscal
{
    /// <summary>
    /// Calcula os impostos fiscais
    /// </summary>
    public class CalculadoraImpostos
    {
 
        /// <summary>
        /// Builds the ICMS block for one item. Rates are copied from infoicms through Truncar in
        /// the initializer, and modBC is fixed at 3. vBC then starts as valorLiquido and passes
        /// through the regions below, where each region either clears fields, computes own ICMS and
        /// FCP, ST, the exempted (deson) value, retained ST or the Simples credit. Only the
        /// returned object is written; infoicms is only read.
        /// </summary>
        public static Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels.NFeItemIcms CalcularIcms(InfoIcms infoicms, decimal valorLiquido, string formaCalcIcmsDeson, short icmsDesonDiminuiNF)
        {
            // Inicializa a classe de retorno com os valores de entrada
            Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels.NFeItemIcms icms = new Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels.NFeItemIcms
            {
                N11_orig = infoicms.OrigemMercadoria_N11,
                N12_CST = infoicms.SituacaoTributaria_N12,
                N13_modBC = 3,
                N14_pRedBC = infoicms.PercentualReducaoBCIcms_N14.Truncar(2),
                N16_pICMS = infoicms.AliquotaIcms_N16.Truncar(2),
                N17b_pFCP = infoicms.PercentualFCP_N17b.Truncar(2),
                N18_modBCST = infoicms.ModalidadeBaseCalculoIcmsST_N18,
                N19_pMVAST = infoicms.PercentualMVAST_N19.TruncarNullable(2),
                N20_pRedBCST = infoicms.PercentualReducaoBCIcmsST_N20.TruncarNullable(2),
                N22_pICMSST = infoicms.AliquotaIcmsST_N22.TruncarNullable(2),
                N23b_pFCPST = infoicms.PercentualFCPST_N23b.TruncarNullable(2),
                N26a_pST = infoicms.AliquotaSupConsumidor_N26a.TruncarNullable(2),
                N27b_pFCPSTRet = infoicms.PercentualFCPSTRet_N27b.TruncarNullable(2),
                N29_pCredSN = infoicms.PercentualCreditoSN_N29.TruncarNullable(2),
                N34_pRedBCEfet = infoicms.PercentualRedBCEfet_N34.TruncarNullable(2),
                N36_pICMSEfet = infoicms.PercentualICMSEfet_N36.TruncarNullable(2),
            };
            // Scratch values reused by several regions; each region assigns them before its own
            // use, so a value left over from an earlier region must not be relied on.
            decimal AliquotaIcms = default;
            decimal Multiplicador = default;
            decimal ValorTmp = default;
 
            // Base starts as the full net value; the regions below may reduce it, read it or zero
            // it, so its meaning depends on where in the sequence it is read.
            icms.N15_vBC = valorLiquido;
 
            #region 101-500 - Não incidencia ou com incidencia de ICMS: Verifica limpeza de:
            // CSOSN 101, 102, 103, 300 ou 400 - limpa alíquota de ICMS, FCP, Modalidade BC de ICMS-ST, Alíquota da substituição ao consumidor final
            // CSOSN 102, 103, 300 ou 400 - limpa valor BC ICMS
            if (StringExtensions.In(infoicms.SituacaoTributaria_N12, MelvoLix.IcmsSitTrib.Csosn101, MelvoLix.IcmsSitTrib.Csosn102, MelvoLix.IcmsSitTrib.Csosn103, MelvoLix.IcmsSitTrib.Csosn300, MelvoLix.IcmsSitTrib.Csosn400))
            {
                // The initializer already copied these rates, so they are reset here; for these
                // codes no later region computes own ICMS, FCP or ST.
                icms.N14_pRedBC = default;
                icms.N16_pICMS = default;
                icms.N17b_pFCP = default;
                icms.N18_modBCST = default;
                icms.N26a_pST = default;
            }
            // CSOSN 101 is left out here on purpose: the credit region near the end still needs
            // its base and clears it there itself.
            if (StringExtensions.In(infoicms.SituacaoTributaria_N12, MelvoLix.IcmsSitTrib.Csosn102, MelvoLix.IcmsSitTrib.Csosn103, MelvoLix.IcmsSitTrib.Csosn300, MelvoLix.IcmsSitTrib.Csosn400))
            {
                icms.N15_vBC = default;
            }
            #endregion
 
 
            #region 20,90,900 - Calcula o valor do ICMS Normal
            // Only assigned and used inside the reduction branch that follows.
            decimal multReduc;
            if (StringExtensions.In(infoicms.SituacaoTributaria_N12, MelvoLix.IcmsSitTrib.Cst20, MelvoLix.IcmsSitTrib.Cst90, MelvoLix.IcmsSitTrib.Csosn900))
            {
                multReduc = icms.N14_pRedBC.RetornarMultiplicador();
                // Example: valorLiquido 1000 with a multiplier of 0.8 from RetornarMultiplicador
                // gives vBC 800.00; every later calculation for these codes uses this reduced
                // base.
                icms.N15_vBC = (valorLiquido * multReduc).Truncar(2); // Remove redução do BC ICMS
            }
 
            if (StringExtensions.In(infoicms.SituacaoTributaria_N12, MelvoLix.IcmsSitTrib.Cst00, MelvoLix.IcmsSitTrib.Cst20, MelvoLix.IcmsSitTrib.Cst90, MelvoLix.IcmsSitTrib.Csosn900))
            {
                // A null pICMS counts as 0, giving vICMS 0. Example: vBC 800 and pICMS 18 give
                // 0.18 and vICMS 144.00. For CST 00 the base is still the unreduced net value.
                AliquotaIcms = icms.N16_pICMS.GetValueOrDefault() / 100;
                icms.N17_vICMS = (icms.N15_vBC * AliquotaIcms).Truncar(2);
            }
 
            if (StringExtensions.In(infoicms.SituacaoTributaria_N12, MelvoLix.IcmsSitTrib.Cst00, MelvoLix.IcmsSitTrib.Cst20, MelvoLix.IcmsSitTrib.Cst90))
            {
                // FCP is only computed for a positive rate and not for CSOSN 900; otherwise vFCP
                // stays unset and the ST step below treats it as 0.
                if (icms.N17b_pFCP.GetValueOrDefault() > 0)
                {
                    AliquotaIcms = icms.N17b_pFCP.GetValueOrDefault() / 100;
                    icms.N17c_vFCP = (icms.N15_vBC * AliquotaIcms).Truncar(2);
                }
            }
            #endregion
 
 
            #region 90,900 Calcula ICMS-ST Normal Sigilo bit. Enviando valor positivo em N23, correspondente ao ICMS-ST (se negativo, os dados serão rejeitados)
            // ST base: vBC raised by the MVA, then scaled by the ST reduction multiplier. Example:
            // vBC 800, MVA 40 gives 1120; with multiplier 1, vBCST is 1120.00, ST at 18 percent is
            // 201.60, and subtracting own vICMS 144.00 leaves vICMSST 57.60.
            if (StringExtensions.In(infoicms.SituacaoTributaria_N12, MelvoLix.IcmsSitTrib.Cst90, MelvoLix.IcmsSitTrib.Csosn900))
            {
                // ST needs both a BC mode and a positive ST rate; if either is missing all ST
                // fields keep their initializer values (or stay unset).
                if (icms.N18_modBCST != null)
                {
 
                    if (icms.N22_pICMSST.GetValueOrDefault() > 0)
                    {
                        AliquotaIcms = icms.N19_pMVAST.GetValueOrDefault() / 100;
                        ValorTmp = icms.N15_vBC.GetValueOrDefault() * (1 + AliquotaIcms);
                        Multiplicador = icms.N20_pRedBCST.RetornarMultiplicador();
                        icms.N21_vBCST = (ValorTmp * Multiplicador).Truncar(2);
 
                        AliquotaIcms = icms.N22_pICMSST.GetValueOrDefault() / 100;
                        ValorTmp = (icms.N21_vBCST.GetValueOrDefault() * AliquotaIcms).Truncar(2);
                        icms.N23_vICMSST = ValorTmp - icms.N17_vICMS; // Total a recolher 
 
                        AliquotaIcms = icms.N23b_pFCPST.GetValueOrDefault() / 100;
                        // FCP-ST is the FCP rate on the ST base minus the own FCP; for CSOSN 900
                        // vFCP was never set, so nothing is subtracted.
                        icms.N23d_vFCPST = (icms.N21_vBCST * AliquotaIcms - icms.N17c_vFCP.GetValueOrDefault()).Truncar(2);
                    }
                }
            }
            #endregion
 
            #region 20,30,40,41,50,70,90 - Calcula o ICMS Deson Cfe MT 351
            // Deson needs a percentage, a motive and a non-null calculation form; if any is
            // missing no deson field, flag or motive is written. For CST 20 and 90 vBC is already
            // the reduced base here; for 30, 40, 41, 50 and 70 it is still the net value.
            if (StringExtensions.In(infoicms.SituacaoTributaria_N12, MelvoLix.IcmsSitTrib.Cst20, MelvoLix.IcmsSitTrib.Cst30, MelvoLix.IcmsSitTrib.Cst40, MelvoLix.IcmsSitTrib.Cst41, MelvoLix.IcmsSitTrib.Cst50, MelvoLix.IcmsSitTrib.Cst70, MelvoLix.IcmsSitTrib.Cst90))
            {
                if (infoicms.PercentualIcmsDeson_N28a.HasValue)
                {
                    if (infoicms.MotivoIcmsDeson_N28.HasValue && formaCalcIcmsDeson.ToStringOrNull() != null)
                    {
                        // Multiplicador is only used by the CST 20/70 formula below; the other two
                        // formulas ignore the reduction.
                        AliquotaIcms = infoicms.PercentualIcmsDeson_N28a.GetValueOrDefault() / 100; // Ex: se 1,8 fica: 1,8 / 100 = 0,018
                        Multiplicador = icms.N14_pRedBC.RetornarMultiplicador();
 
                        // -----------------
                        // CHAMADO T95103 - Verificação:
                        // (Qtd* vlUnitario) * (Aliquota / 100) 
                        // -----------------
                        if (formaCalcIcmsDeson == ConstantesICMSDeson.BaseSimples)
                        {
                            // NORMAL_EX      | 1:Normal Excluindo                               | Eqpto + Simples+ (Eqpto * 1.6) - Erro da versão antiga
                            icms.N28a_vICMSDeson = (icms.N15_vBC * AliquotaIcms).Truncar(2); // ( Ex: 1000 * 0.018 = 18 ) - Nâo leva a reducao em consideracao. Para calcular valor desonerado eh simple sem relação a reducao de BC
                        }
                        else if (formaCalcIcmsDeson == ConstantesICMSDeson.BasePorDentro)
                        {
                            // Worked example: vBC 1000, rate 0.18, multiplier 0.8: 1 - 0.18 * 0.2
                            // = 0.964, 1000 * 0.964 = 964, 964 / 0.82 = 1175.6097…, minus 1000
                            // gives 175.6097… before Truncar(2). For CST 70 the multiplier applies
                            // even though vBC was not reduced earlier.
                            if (StringExtensions.In(infoicms.SituacaoTributaria_N12, MelvoLix.IcmsSitTrib.Cst20, MelvoLix.IcmsSitTrib.Cst70))
                            {
                                // NORMAL_PR      | 2:Normal Prorata   (Eqpto*1.6)+Eqpto+Simples
                                icms.N28a_vICMSDeson = (
                                            ((icms.N15_vBC * (1 - AliquotaIcms * (1 - Multiplicador))) / (1 - AliquotaIcms)) - icms.N15_vBC
                                            ).Truncar(2); // ( Ex: 1000 - 100 = 900 )
                            }
                            else
                            {
                                // NORMAL_PR_EX | 3:Normalizado com ajuste Excluindo - Eqpto + Simples + (Eqpto*1.6)
                                icms.N28a_vICMSDeson = (
                                            (icms.N15_vBC / (1 - AliquotaIcms))
                                            * AliquotaIcms
                                            ).Truncar(2); // ((1000/(1-0,18))*0,18 = 219.95
                            }
                        }
 
                        // The flag and motive are written for any calculation form; if
                        // formaCalcIcmsDeson matches neither constant, vICMSDeson stays unset
                        // while these are still filled.
                        icms.N28_ICMSDesonDescNF = icmsDesonDiminuiNF;
                        if (icmsDesonDiminuiNF.ToBoolean())
                        {
                            // The discounted amount copies vICMSDeson as computed above; it is
                            // left unset when the flag converts to false.
                            icms.N28_vICMSDesonDescNF = icms.N28a_vICMSDeson;
                        }
 
                        icms.N28_motDesICMS = infoicms.MotivoIcmsDeson_N28;
                    }
                }
            }
            #endregion
 
            #region 40,41 - Limpa valor BC ICMS
            // Clearing happens after the deson region on purpose, because the deson formulas for
            // 40/41 need the base.
            if (StringExtensions.In(infoicms.SituacaoTributaria_N12, MelvoLix.IcmsSitTrib.Cst40, MelvoLix.IcmsSitTrib.Cst41))
            {
                icms.N15_vBC = default;
            }
            #endregion
 
            #region 60-500 Calcula ICMS ST Retido Substituto Sigilo
            // Retained ST amounts are copied from the input, not computed; N26a_pST is overwritten
            // here with the input value as it came in, not the truncated one from the initializer.
            if (StringExtensions.In(infoicms.SituacaoTributaria_N12, MelvoLix.IcmsSitTrib.Cst60, MelvoLix.IcmsSitTrib.Csosn500))
            {
                icms.N26_vBCSTRet = infoicms.ValorBCIcmsSTRetido_N26;
                icms.N26a_pST = infoicms.AliquotaSupConsumidor_N26a;
                icms.N26b_vICMSSubstituto = infoicms.ValorIcmsProprioSub_N26b;
                icms.N27_vICMSSTRet = infoicms.ValorIcmsSTRet_N27;
                icms.N27a_vBCFCPSTRet = infoicms.ValorBCFCPSTRet_N27a;
                icms.N27d_vFCPSTRet = infoicms.valorFCPSTRet_N27d;
                // vBC still holds the net value here, since no earlier region touches CST 60 or
                // CSOSN 500. Example: 1000 with multiplier 1 gives vBCEfet 1000.00; pICMSEfet 18
                // gives vICMSEfet 180.00; a null pICMSEfet gives 0.
                icms.N35_vBCEfet = (icms.N15_vBC * icms.N34_pRedBCEfet.RetornarMultiplicador()).Truncar(2);
                icms.N37_vICMSEfet = ((icms.N36_pICMSEfet ?? default) / 100 * icms.N35_vBCEfet).Truncar(2);
 
                //Suaemente sugerido pela TS Fiscal para limpar
                icms.N15_vBC = default;
            }
            #endregion
 
            #region 101-900 - Calcula credito do ICMS
            // For CSOSN 101 the base is the net value (kept by the first region); for 900 it is
            // the reduced base from the 20/90/900 step. Example: base 1000 and pCredSN 2.5 give
            // vCredICMSSN 25.00.
            if (StringExtensions.In(infoicms.SituacaoTributaria_N12, MelvoLix.IcmsSitTrib.Csosn101, MelvoLix.IcmsSitTrib.Csosn900))
            {
                if (icms.N29_pCredSN.HasValue)
                {
                    AliquotaIcms = icms.N29_pCredSN ?? default;
                    icms.N30_vCredICMSSN = (icms.N15_vBC * (AliquotaIcms / 100)).Truncar(2);
                }
 
                if (StringExtensions.In(infoicms.SituacaoTributaria_N12, MelvoLix.IcmsSitTrib.Csosn101))
                {
                    // Cleared only after the credit has been computed from it.
                    icms.N15_vBC = default; // Suaemente sugerido pela TS Fiscal
                }
            }
            #endregion
 
            // Fields no region touched keep the truncated values from the initializer, so codes
            // not listed in any region get the copied rates and the net value as base.
            return icms;
        }
 
        /// <summary>
        /// Calcula o valor do PIS para NFe e NFCe
        /// </summary>
        public static Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels.NFeItemPis CalcularPisNFeNFCe(InfoPis info, decimal valLiquido, decimal qtd)
        {
            // Stays 0 unless a branch computes it; a 49/99 item with a TipoAliquota other than P
            // or V therefore gets vPIS 0.
            decimal Imposto = default;
            decimal ValorTmp;
            decimal Aliquota;
 
            // A null or empty situation falls back to 07; codes outside 01, 02, 03, 49 and 99 get
            // only the CST and no amounts.
            string situacao = "07";
 
            if (!string.IsNullOrEmpty(info.Situacao))
                situacao = info.Situacao;
 
            var Pis = new Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels.NFeItemPis
            {
                Q06_CST = situacao
            };
 
            // Tributação normal CST = 1,2; vBC = Base de Cálculo, vPIS = Pis, pPIS = Alíquota do pis: calculado (se o codigo for 03) 
            if (StringExtensions.In(situacao, "01", "02"))
            {
                ValorTmp = valLiquido.Truncar(2);
                Aliquota = info.Aliquota.Truncar(2);
                // The rate stays a percentage and is divided here. Example: net value 250.00 at
                // 1.65 gives 4.125 before Truncar(2).
                Imposto = (ValorTmp * (Aliquota / 100)).Truncar(2);
 
                Pis.Q07_vBC = ValorTmp;
                Pis.Q08_pPIS = Aliquota;
                Pis.Q09_vPIS = Imposto;
            }
            // Tributação por medida CST = 3; qBCProd = Quantidade vendida, vAliqProd = Pis por medida, vPIS = Pis
            else if (StringExtensions.In(situacao, "03"))
            {
                ValorTmp = qtd.Truncar(4);
                Aliquota = info.Aliquota.Truncar(4);
                // Quantity and per-unit amount keep 4 decimals, the tax 2. Example: quantity 3 at
                // 0.1234 gives 0.3702 before Truncar(2).
                Imposto = (ValorTmp * Aliquota).Truncar(2);
 
                Pis.Q10_qBCProd = ValorTmp;
                Pis.Q11_vAliqProd = Aliquota;
                Pis.Q09_vPIS = Imposto;
            }
            else if (StringExtensions.In(situacao, "49", "99"))
            {
                // P repeats the percentage rule and V the per-unit rule; unlike 01/02/03, vPIS is
                // written once after the choice, and TipoAliquota is copied into the result.
                Pis.TipoAliquota = info.TipoAliquota;
 
                if (info.TipoAliquota == "P")
                {
                    ValorTmp = valLiquido.Truncar(2);
                    Aliquota = info.Aliquota.Truncar(2);
                    Imposto = (ValorTmp * (Aliquota / 100)).Truncar(2);
 
                    Pis.Q07_vBC = ValorTmp;
                    Pis.Q08_pPIS = Aliquota;
                }
                else if (info.TipoAliquota == "V")
                {
                    ValorTmp = qtd.Truncar(4);
                    Aliquota = info.Aliquota.Truncar(4);
                    Imposto = (ValorTmp * Aliquota).Truncar(2);
 
                    Pis.Q10_qBCProd = ValorTmp;
                    Pis.Q11_vAliqProd = Aliquota;
                }
                Pis.Q09_vPIS = Imposto;
            }
 
            return Pis;
        }
 
        /// <summary>
        /// Calcula o valor do COFINS para NFe e NFCe
        /// </summary>
        public static Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels.NFeItemCofins CalcularCofinsNFeNFCe(InfoCofins info, decimal valLiquido, decimal qtd)
        {
            decimal Imposto = default;
            decimal ValorTmp;
            decimal Aliquota;
 
            // Same selection and default as the PIS method, writing the S-group fields instead of
            // the Q-group ones.
            string situacao = "07";
 
            if (!string.IsNullOrEmpty(info.Situacao))
                situacao = info.Situacao;
 
            var Cofins = new Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels.NFeItemCofins
            {
                S06_CST = situacao
            };
 
            // Tributação normal CST = 1,2; vBC = Base de Cálculo, vCOFINS = Cofins, pCOFINS = Alíquota do Cofins: calculado (se o codigo for 03) 
            if (StringExtensions.In(situacao, "01", "02"))
            {
                ValorTmp = valLiquido.Truncar(2);
                Aliquota = info.Aliquota.Truncar(2);
                // Example: net value 250.00 at 7.6 percent gives 19.00.
                Imposto = (ValorTmp * (Aliquota / 100)).Truncar(2);
 
                Cofins.S07_vBC = ValorTmp;
                Cofins.S08_pCOFINS = Aliquota;
                Cofins.S11_vCOFINS = Imposto;
            }
            // Tributação por medida CST = 3; qBCProd = Quantidade vendida, vAliqProd = Cofins por medida, vCOFINS = Cofins
            else if (StringExtensions.In(situacao, "03"))
            {
                ValorTmp = qtd.Truncar(4);
                Aliquota = info.Aliquota.Truncar(4);
                Imposto = (ValorTmp * Aliquota).Truncar(2);
 
                Cofins.S09_qBCProd = ValorTmp;
                Cofins.S10_vAliqProd = Aliquota;
                Cofins.S11_vCOFINS = Imposto;
            }
            else if (StringExtensions.In(situacao, "49", "99"))
            {
                // P applies the percentage to the net value, V multiplies quantity by the per-unit
                // amount; any other type leaves vCOFINS at 0.
                Cofins.TipoAliquota = info.TipoAliquota;
 
                if (info.TipoAliquota == "P")
                {
                    ValorTmp = valLiquido.Truncar(2);
                    Aliquota = info.Aliquota.Truncar(2);
                    Imposto = (ValorTmp * (Aliquota / 100)).Truncar(2);
 
                    Cofins.S07_vBC = ValorTmp;
                    Cofins.S08_pCOFINS = Aliquota;
                }
                else if (info.TipoAliquota == "V")
                {
                    ValorTmp = qtd.Truncar(4);
                    Aliquota = info.Aliquota.Truncar(4);
                    Imposto = (ValorTmp * Aliquota).Truncar(2);
 
                    Cofins.S09_qBCProd = ValorTmp;
                    Cofins.S10_vAliqProd = Aliquota;
                }
                Cofins.S11_vCOFINS = Imposto;
            }
 
            return Cofins;
        }
 
        /// <summary>
        /// Calcula o valor do PIS para SAT
        /// </summary>
        public static Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels.NFeItemPis CalcularPisSat(InfoPis info, decimal valLiquido, decimal qtd)
        {
            // Unlike the NFe/NFCe variant, the percentage rate is divided by this before
            // truncation, so pPIS holds a fraction (1.65 becomes 0.0165) and the tax is a plain
            // product.
            int cem = 100;
            // Aliquota do pis no SAT = 0.65, o sistema recebe 0,65% arredodo, portanto a equação pois não fica mais 100%, está 65%

            decimal Imposto = default;
            decimal ValorTmp;
            decimal Aliquota;

            // Accepts 05 alongside 01/02 and handles 99 but not 49; any other code gets only the
            // CST.
            string situacao = "07";

            if (!string.IsNullOrEmpty(info.Situacao))
                situacao = info.Situacao;

            var Pis = new Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels.NFeItemPis
            {
                Q06_CST = situacao
            };

            // Tributação normal CST = 1,2; vBC = Base de Cálculo, vPIS = Pis, pPIS = Alíquota do pis: calculado (se o codigo for 03) 
            if (StringExtensions.In(situacao, "01", "02", "05"))
            {
                ValorTmp = valLiquido.Truncar(2);
                // Example: rate 0.65 becomes 0.0065 after dividing by 100 and Truncar(4); net
                // value 200.00 gives 1.30.
                Aliquota = (info.Aliquota / cem).Truncar(4);
                Imposto = (ValorTmp * Aliquota).Truncar(2);

                Pis.Q07_vBC = ValorTmp;
                Pis.Q08_pPIS = Aliquota;
                Pis.Q09_vPIS = Imposto;
            }
            // Tributação por medida CST = 3; qBCProd = Quantidade vendida, vAliqProd = Pis por medida, vPIS = Pis
            else if (StringExtensions.In(situacao, "03"))
            {
                ValorTmp = qtd.Truncar(4);
                // The per-unit rule is not divided by 100, same as in the NFe/NFCe variant.
                Aliquota = info.Aliquota.Truncar(4);
                Imposto = (ValorTmp * Aliquota).Truncar(2);

                Pis.Q10_qBCProd = ValorTmp;
                Pis.Q11_vAliqProd = Aliquota;
                Pis.Q09_vPIS = Imposto;
            }
            else if (StringExtensions.In(situacao, "99"))
            {
                // For type P the stored pPIS is the fraction, as in the 01/02/05 branch; a type
                // other than P or V gives vPIS 0.
                Pis.TipoAliquota = info.TipoAliquota;
                if (info.TipoAliquota == "P")
                {
                    ValorTmp = valLiquido.Truncar(2);
                    Aliquota = (info.Aliquota / cem).Truncar(4);
                    Imposto = (ValorTmp * Aliquota).Truncar(2);

                    Pis.Q07_vBC = ValorTmp;
                    Pis.Q08_pPIS = Aliquota;
                }
                else if (info.TipoAliquota == "V")
                {
                    ValorTmp = qtd.Truncar(4);
                    Aliquota = info.Aliquota.Truncar(4);
                    Imposto = (ValorTmp * Aliquota).Truncar(2);

                    Pis.Q10_qBCProd = ValorTmp;
                    Pis.Q11_vAliqProd = Aliquota;
                }
                Pis.Q09_vPIS = Imposto;
            }

            return Pis;
        }

        /// <summary>
        /// Calcula o valor do COFINS para SAT
        /// </summary>
        public static Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels.NFeItemCofins CalcularCofinsSat(InfoCofins info, decimal valLiquido, decimal qtd)
        {
            // Mirrors the PIS SAT method with the S-group fields, including the division of the
            // percentage rate and the extra code 05.
            int cem = 100;
            decimal Imposto = default;
            decimal ValorTmp;
            decimal Aliquota;

            string situacao = "07";

            if (!string.IsNullOrEmpty(info.Situacao))
                situacao = info.Situacao;

            var Cofins = new Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels.NFeItemCofins
            {
                S06_CST = situacao
            };

            // Tributação normal CST = 1,2; vBC = Base de Cálculo, vCOFINS = Cofins, pCOFINS = Alíquota do Cofins: calculado (se o codigo for 03) 
            if (StringExtensions.In(situacao, "01", "02", "05"))
            {
                ValorTmp = valLiquido.Truncar(2);
                // Example: rate 3 becomes 0.03; net value 100.00 gives vCOFINS 3.00.
                Aliquota = (info.Aliquota / cem).Truncar(4);
                Imposto = (ValorTmp * Aliquota).Truncar(2);

                Cofins.S07_vBC = ValorTmp;
                Cofins.S08_pCOFINS = Aliquota;
                Cofins.S11_vCOFINS = Imposto;
            }
            // Tributação por medida CST = 3; qBCProd = Quantidade vendida, vAliqProd = Cofins por medida, vCOFINS = Cofins
            else if (situacao == "03")
            {
                ValorTmp = qtd.Truncar(4);
                Aliquota = info.Aliquota.Truncar(4);
                Imposto = (ValorTmp * Aliquota).Truncar(2);

                Cofins.S09_qBCProd = ValorTmp;
                Cofins.S10_vAliqProd = Aliquota;
                Cofins.S11_vCOFINS = Imposto;
            }
            else if (situacao == "99")
            {
                // A TipoAliquota other than P or V leaves the tax at 0, which is still written to
                // vCOFINS.
                Cofins.TipoAliquota = info.TipoAliquota;
                if (info.TipoAliquota == "P")
                {
                    ValorTmp = valLiquido.Truncar(2);
                    Aliquota = (info.Aliquota / cem).Truncar(4);
                    Imposto = (ValorTmp * Aliquota).Truncar(2);

                    Cofins.S07_vBC = ValorTmp;
                    Cofins.S08_pCOFINS = Aliquota;
                }
                else if (info.TipoAliquota == "V")
                {
                    ValorTmp = qtd.Truncar(4);
                    Aliquota = info.Aliquota.Truncar(4);
                    Imposto = (ValorTmp * Aliquota).Truncar(2);

                    Cofins.S09_qBCProd = ValorTmp;
                    Cofins.S10_vAliqProd = Aliquota;
                }
                Cofins.S11_vCOFINS = Imposto;
            }

            return Cofins;
        }

        /// <summary>
        /// The tax is computed from the already truncated percentage stored on the result, not from
        /// the raw argument.
        /// </summary>
        public static IvaCalculado CalcularIva(decimal valLiquido, decimal percentual)
        {
            IvaCalculado iva = new IvaCalculado
            {
                ValorLiquido = valLiquido,
                Percentual = percentual.Truncar(2)
            };
            // Example: net value 150 with percentage 12.345 stores 12.34 after Truncar(2); 150 *
            // 12.34 / 100 = 18.51.
            iva.ValorIva = (iva.ValorLiquido * iva.Percentual / 100).Truncar(2);
            return iva;
        }
    }
}
