using CALVONO.Common.Extensions;

namespace MelvoLix.NFe
{
    /// <summary>
    /// Writes one invoice or consumer receipt as TX2 lines through the inherited Add overloads.
    /// Groups are emitted in a fixed order, A, B, BA, C, E, GA, I, W, X, YA, YB, Z, ZD, so a new
    /// group must be placed at its position in that sequence.
    /// </summary>
    public class GeradorTx2NFeNFCe : GeradorTx2
    {
        /// <summary>
        /// When emiteNFViaComponente is true, the header lines are skipped: no Grupo, Cnpj,
        /// numLote, formato or IgnorarModo. Output then starts directly with INCLUIR.
        /// </summary>
        public override void PrepararItens(bool emiteNFViaComponente)
        {
            // Header lines for the non-component path. They are written before INCLUIR so they sit
            // outside the document body.
            if (!emiteNFViaComponente)
            {
                // Model 65 is the consumer receipt (NFC-e). Only that model gets the resend group
                // lines and the numLote=0 line.
                if (Conteudo.mod_B06 == 65)
                {
                    // On resend, the SaaS group and the issuer CNPJ go ahead of the body so the
                    // group's automation can be chosen before sending. A null ConteudoModelo stops
                    // the whole build with a RuleValidationException.
                    if (Conteudo.Reenvio)
                    {
                        // NFC-e em reenvio - Preciso obter o grupo do SaaS antes de enviar para pegar a automação referente a esse grupo
                        if (Conteudo.ConteudoModelo == null)
                            throw new Consumer.CommonObjects.RuleValidationException("Conteúdo do modelo requerido para esta operação.");
                        // A model content of another type yields null here. Grupo and Cnpj are
                        // then silently left out rather than raising an error.
                        ConteudoModeloNFCe conteudoModeloNFCe = Conteudo.ConteudoModelo as ConteudoModeloNFCe;
                        if (conteudoModeloNFCe != null)
                        {
                            Add("Grupo", conteudoModeloNFCe.GrupoSaaS);
                            Add("Cnpj", Conteudo.BlocoC.CNPJ_C02);
                        }
                    }
                    // numLote=0 is written for every model 65 document, with or without resend.
                    Add("numLote=0");
                }
                // formato=tx2 is written on every non-component path, for both models.
                Add("formato=tx2");

                // Aplicando ignorar modo de operação no componente caso seja necessário, está variável será utilizada na comunicação com o SaaS (Libera o comunicador de utilizar o modo de operação escolhido na chamada)
                if (Conteudo.mod_B06 == 65 && Conteudo.Reenvio && Conteudo.tpEmis_B22 == 9)
                    Add("IgnorarModo=True");
            }
            // INCLUIR opens the document and SALVAR below closes it. Everything from group A to ZD
            // must stay between the two.
            Add("INCLUIR");
            // The groups are filled in the same order as the fixed sequence listed above.
            PreencherGrupoADadosNotaFiscal();
            PreencherGrupoBIdentificacaoNotaFiscal();
            PreencherGrupoBADocumentoFiscalReferenciado();
            PreencherGrupoCIdentificacaoEmitente();
            PreencherGrupoEIdentificacaoDestinatario();
            PreencherGrupoGAAutorizacao();
            PreencherGrupoIProdutos();
            PreencherGrupoWTotal();
            PreencherGrupoXInfoTransporte();
            PreencherGrupoYAPagamentos();
            PreencherGrupoYBIntermediador();
            PreencherGrupoZInfoAdicional();
            PreencherGrupoZDResponsavelTecnico();
            // SALVAR closes the document opened by INCLUIR and must remain the last line.
            Add("SALVAR");
        }

        /// <summary>
        /// GRUPO A - DADOS DA NF-e
        /// </summary>
        private void PreencherGrupoADadosNotaFiscal()
        {
            // Versão do leiaute - A02
            Add("versao_A02", Conteudo.versao_A02);

            // Id - A03
            Add("Id_A03", Conteudo.Id_A03);
        }

        /// <summary>
        /// Each Add here writes one tag=value line. dhSaiEnt_B10 is written only for model 55.
        /// </summary>
        private void PreencherGrupoBIdentificacaoNotaFiscal()
        {
            // versão 4.00
            // código do estado – B02
            Add("cUF_B02", Conteudo.cUF_B02);
            // Código numérico – B03
            Add("cNF_B03", Conteudo.cNF_B03);
            // Natureza da operação – B04
            Add("natOp_B04", Conteudo.natOp_B04);
            // Modelo do documento – B06
            Add("mod_B06", Conteudo.mod_B06);
            // Série – B07
            Add("serie_B07", Conteudo.serie_B07);
            // Número da NFe – B08
            Add("nNF_B08", Conteudo.nNF_B08);
            // Data de emissão
            Add("dhEmi_B09", Conteudo.dhEmi_B09);
            // Data e Hora de saida da NF-e
            if (Conteudo.mod_B06 == 55)
                Add("dhSaiEnt_B10", Conteudo.dhSaiEnt_B10);
            // Tipo de operação
            Add("tpNF_B11", (byte)Conteudo.tpNF_B11);
            // Identificador do destino da operação
            Add("idDest_B11a", (byte)Conteudo.idDest_B11a);
            // Código do municipio de ocorrencia do fato gerador
            Add("cMunFG_B12", Conteudo.cMunFG_B12);
            // Formato de impressão do DANFE
            Add("tpImp_B21", (byte)Conteudo.tpImp_B21);
            // Tipo de emissão
            Add("tpEmis_B22", Conteudo.tpEmis_B22);
            // Dígito verificador
            Add("cDV_B23", Conteudo.cDV_B23);
            // Tipo de ambiente
            Add("tpAmb_B24", (byte)Conteudo.tpAmb_B24);
            // Finalidade de emissão
            Add("finNFe_B25", (byte)Conteudo.finNFe_B25);
            // indicador de consumidor final
            Add("indFinal_B25a", (byte)Conteudo.indFinal_B25a);
            // indicador de Presença
            Add("indPres_B25b", (byte)Conteudo.indPres_B25b);
            // indicador de intermediador
            if ((Conteudo.dhEmi_B09 >= MelvoLix.Commom.NFeNFCe.NTVigencia.Inicio_2020_006_Prod || Conteudo.tpAmb_B24 != CALVONO.Common.Fiscal.TiposAmbiente.Producao) && Commom.NFeNFCe.RegrasValidacaoNF.VerificarNecessidadeIndicativoIntermediador((byte)Conteudo.indPres_B25b))
                Add("indIntermed_B25c", (byte)Conteudo.indIntermed_B25c);
            // Processo de emissão da nota fiscal
            Add("procEmi_B26", Conteudo.procEmi_B26);
            // Versão do processo de emissão
            Add("verProc_B27", Conteudo.verProc_B27);
        }
        /// <summary>
        /// Each referenced key gets its own NREF part. An empty ListaReferencias writes nothing for
        /// this group.
        /// </summary>
        private void PreencherGrupoBADocumentoFiscalReferenciado()
        {
            foreach (ConteudoEmissaoDocReferenciado doc in Conteudo.ListaReferencias)
            {
                // INCLUIRPARTE and SALVARPARTE must pair up with the same part name, NREF. Any
                // field added for a reference belongs between them.
                Add("INCLUIRPARTE", "NREF");
                // Chave de acesso do NFe
                Add("refNFe_BA02", doc.BA02_refNFe);

                // Closes the NREF part opened above.
                Add("SALVARPARTE", "NREF");
            }
        }

        /// <summary>
        /// The issuer group is always written. BlocoC is dereferenced with no null check, so it is
        /// required.
        /// </summary>
        private void PreencherGrupoCIdentificacaoEmitente()
        {
            // CNPJ Emitente – C02
            Add("CNPJ_C02", Conteudo.BlocoC.CNPJ_C02);
            // Razão social – C03
            Add("xNome_C03", Conteudo.BlocoC.xNome_C03);
            // Nome fantasia – C04
            Add("xFant_C04", Conteudo.BlocoC.xFant_C04);
            // Logradouro – Avenida – Pça – C06
            Add("xLgr_C06", Conteudo.BlocoC.xLgr_C06);
            // Número – C07
            Add("nro_C07", Conteudo.BlocoC.nro_C07);
            // Complemento – C08
            Add("xCpl_C08", Conteudo.BlocoC.xCpl_C08, true);
            // Bairro – C09
            Add("xBairro_C09", Conteudo.BlocoC.xBairro_C09);
            // Código do municipio IBGE – C10
            Add("cMun_C10", Conteudo.BlocoC.cMun_C10);
            // Nome do município – C11
            Add("xMun_C11", Conteudo.BlocoC.xMun_C11);
            // Sigla da UF – C12
            Add("UF_C12", Conteudo.BlocoC.UF_C12);
            // CEP – C13
            Add("CEP_C13", Conteudo.BlocoC.CEP_C13);
            // Códino do País – C14
            Add("cPais_C14", Conteudo.BlocoC.cPais_C14);
            // Nome do País – C15
            Add("xPais_C15", Conteudo.BlocoC.xPais_C15);
            // DDD + Telefone – C16
            Add("fone_C16", Conteudo.BlocoC.fone_C16);
            // Inscrição estadual do Emitente – C17
            Add("IE_C17", Conteudo.BlocoC.IE_C17);
            // Código de Regime Tributário – C21
            Add("CRT_C21", (byte)Conteudo.BlocoC.CRT_C21);

        }

        /// <summary>
        /// The recipient group is optional. Both a null BlocoE and NaoInformado leave the whole
        /// recipient group out, including the name and address.
        /// </summary>
        private void PreencherGrupoEIdentificacaoDestinatario()
        {
            // Returning here leaves out every recipient line.
            if (Conteudo.BlocoE == null)
                return;
            // Returning here leaves out every recipient line, the same as a null BlocoE.
            if (Conteudo.BlocoE.TipoDocumentoDestinatario == CALVONO.Common.Fiscal.TiposDocumentoDestinatario.NaoInformado)
                return;
            // Identificação do destinatario – E01
            switch (Conteudo.BlocoE.TipoDocumentoDestinatario)
            {
                // Exactly one document line is written per recipient: CNPJ, CPF or foreign id.
                case CALVONO.Common.Fiscal.TiposDocumentoDestinatario.CNPJ:
                    // CNPJ Destinatarios – E02
                    Add("CNPJ_E02", Conteudo.BlocoE.CNPJ_E02);
                    // With any other document type, no id line is written, but name and address
                    // still follow.
                    break;
                // CPF is written instead of CNPJ or the foreign id.
                case CALVONO.Common.Fiscal.TiposDocumentoDestinatario.CPF:
                    // CPF Destinatario – E03
                    Add("CPF_E03", Conteudo.BlocoE.CPF_E03);
                    break;
                // A foreign recipient is identified by idEstrangeiro_E03a instead of CNPJ or CPF.
                case CALVONO.Common.Fiscal.TiposDocumentoDestinatario.Estrangeiro:
                    // GE03a - Identificador de estrangerio
                    Add("idEstrangeiro_E03a", Conteudo.BlocoE.idEstrangeiro_E03a);
                    // The switch has no default branch, so an unlisted type writes no id line.
                    break;
            }
            // Nome ou razão social do destinatario - E04
            Add("xNome_E04", Conteudo.BlocoE.xNome_E04, true);
            // Indicador da IE do destinatario
            Add("indIEDest_E16a", Conteudo.BlocoE.indIEDest_E16a);
            // Endereço do destinatario
            if (Conteudo.BlocoE.EnderecoDestinatario != null)
            {
                // Logradouro
                Add("xLgr_E06", Conteudo.BlocoE.EnderecoDestinatario.xLgr_E06);
                // Número
                Add("nro_E07", Conteudo.BlocoE.EnderecoDestinatario.nro_E07);
                // Complemento
                Add("xCpl_E08", Conteudo.BlocoE.EnderecoDestinatario.xCpl_E08, true);
                // Bairto
                Add("xBairro_E09", Conteudo.BlocoE.EnderecoDestinatario.xBairro_E09);
                // Código Municipio IBGE
                Add("cMun_E10", Conteudo.BlocoE.EnderecoDestinatario.cMun_E10 ?? 0);
                // Nome do municipio
                Add("xMun_E11", Conteudo.BlocoE.EnderecoDestinatario.xMun_E11);
                // Sigla UF
                Add("UF_E12", Conteudo.BlocoE.EnderecoDestinatario.UF_E12);
                // CEP
                Add("CEP_E13", Conteudo.BlocoE.EnderecoDestinatario.CEP_E13, true);
                // Código do País
                Add("cPais_E14", Conteudo.BlocoE.EnderecoDestinatario.cPais_E14);
                // Nome do país
                Add("xPais_E15", Conteudo.BlocoE.EnderecoDestinatario.xPais_E15);
                // DDD + Telefone
                Add("fone_E16", Conteudo.BlocoE.EnderecoDestinatario.fone_E16);
                // Inscrição Estadual
                if (Conteudo.mod_B06 == 55)
                {
                    // IE, IM and email are written only for model 55, and only when an address is
                    // present. Without an address they are left out even on model 55.
                    Add("IE_E17", Conteudo.BlocoE.IE_E17, true);
                    // Inscrição municipal
                    Add("IM_E18a", Conteudo.BlocoE.IM_E18a, true);
                    // Email
                    Add("email_E19", Conteudo.BlocoE.email_E19, true);
                }
            }


        }

        /// <summary>
        /// GRUPO G- INFORMAÇÕES ADICIONAIS ACESSO A AUTO-XML
        /// </summary>
        private void PreencherGrupoGAAutorizacao()
        {
            // Model 65 never gets an AUTXML part. A null or empty CNPJ_GA02 also writes nothing.
            if (Conteudo.mod_B06 == 65)
                return;
            // CNPJ da pessoa autorizada a acessar o XMl
            if (string.IsNullOrEmpty(Conteudo.CNPJ_GA02))
                return;
            // The part name AUTXML is used inline here, where other groups pass it as a separate
            // argument. Both forms mark a part.
            Add("INCLUIRPARTE=AUTXML");
            // Only a single authorized CNPJ is written.
            Add("CNPJ_GA02", Conteudo.CNPJ_GA02);
            // Closes the AUTXML part opened above.
            Add("SALVARPARTE=AUTXML");
        }

        /// <summary>
        /// GRUPO I - PRODUTOS E SERVIÇOS
        /// </summary>
        private void PreencherGrupoIProdutos()
        {
            // strCst and tagCst are declared outside the loop. With a regime other than those
            // tested below, they keep the previous item's values, or stay "" for the first item.
            string strCst = "";
            // tagCst names the tag that strCst is written under, either CST_N12 or CSOSN_N12a.
            string tagCst = "";
            // Each item is written between INCLUIRITEM and SALVARITEM.
            foreach (ConteudoEmissaoItem item in Conteudo.ListaItens)
            {
                #region CST / CSOSN
                // The normal regime uses CST codes of two digits.
                if (Conteudo.BlocoC.CRT_C21 == CALVONO.Common.Fiscal.RegimesTributarios.RegimeNormal)
                {
                    // ICMS Normal
                    strCst = item.CST_N12;
                    // The code is written under the CST_N12 tag.
                    tagCst = "CST_N12";
                }
                else if (Conteudo.BlocoC.CRT_C21 == CALVONO.Common.Fiscal.RegimesTributarios.SimplesNacional || Conteudo.BlocoC.CRT_C21 == CALVONO.Common.Fiscal.RegimesTributarios.MEI)
                {
                    // Simples Nacional
                    strCst = item.CSOSN_N12a;
                    // Simples Nacional and MEI use CSOSN codes of three digits, such as 101, 500
                    // and 900. The In checks below mix both code lists, so "90" matches only CST
                    // and "900" only CSOSN.
                    tagCst = "CSOSN_N12a";
                }
                #endregion
                // Inicializa um item do bloco I
                Add("INCLUIRITEM");
                // Número do item
                Add("nItem_H02", item.nItem_H02);

                // Código do produto - I02
                Add("cProd_I02", item.cProd_I02);
                // GTIN - I03
                Add("cEAN_I03", item.cEAN_I03);
                // Descrição do produto ou serviço – I04
                Add("xProd_I04", item.xProd_I04);
                // NCM - I05
                Add("NCM_I05", item.NCM_I05);
                // Código EX da TIPI - I06
                if (!string.IsNullOrEmpty(item.EXTIPI_I06))
                    Add("EXTIPI_I06", item.EXTIPI_I06);
                // CEST I05c
                if (!string.IsNullOrEmpty(item.CEST_I05c))
                    Add("CEST_I05c", item.CEST_I05c);
                // Código de benefício fiscal
                if (ValoresEstaduais.InformarCodigoBeneficioFiscal(Conteudo.BlocoC.UF_C12, strCst))
                    Add("cBenef_I05f", item.cBenef_I05f, false);
                // CFOP - I08
                Add("CFOP_I08", item.CFOP_I08);
                // Unidade Comercial - I09
                Add("uCom_I09", item.uCom_I09);
                // Quantidade Comercial - I10
                Add("qCom_I10", item.qCom_I10, 4);
                // Valor unitário de comercila - I10a
                Add("vUnCom_I10a", item.vUnCom_I10a, 4);
                // Valor total bruto dos produtos ou serviços - I11
                Add("vProd_I11", item.vProd_I11, 2);
                // GTIN unidade tributável -  I12
                Add("cEANTrib_I12", item.cEANTrib_I12);
                // unidade tributável - I13
                Add("uTrib_I13", item.uTrib_I13);
                // Quantidade tributável - I14
                Add("qTrib_I14", item.qTrib_I14, 4);
                // Valor unitário de tributação - I14a
                Add("vUnTrib_I14a", item.vUnTrib_I14a, 4);
                // Valor do Desconto – I17
                Add("vDesc_I17", item.vDesc_I17, 2, true);
                // Outras despesas acessórias -I17a
                Add("vOutro_I17a", item.vOutro_I17a, 2, true);
                // Indica se valor do Item (vProd) entra no valor total da NF-e
                Add("indTot_I17b", item.indTot_I17b);
                // Informações aos contribuintes mecadorias / serveiços – M
                // Informações do Tributo
                Add("vTotTrib_M02", item.vTotTrib_M02, 2);
                // N01 – ICMS Normal e ST
                // Origem da mercadoria – N11
                Add("orig_N11", item.orig_N11);
                // Tributação do ICMS – N12 | N12a
                Add(tagCst, strCst);

                // Modalidade de determinação da BC do ICMS – N13
                Add("modBC_N13", item.modBC_N13);
                // Percentual de redução da BC do ICMS – N14
                if (strCst.In("20", "90", "900") && CALVONO.Common.Helper.ToDecimal(item.pRedBC_N14) > 0M)
                    Add("pRedBC_N14", item.pRedBC_N14, 2, true);
                // Valores do ICMS
                if (strCst.In("00", "20", "90", "900"))
                {
                    // vBC, pICMS and vICMS are written for CST 00, 20 and 90 and for CSOSN 900.
                    Add("vBC_N15", item.vBC_N15, 2);

                    // The rate is written with 2 decimals.
                    Add("pICMS_N16", item.pICMS_N16, 2);

                    // The ICMS value is written with 2 decimals.
                    Add("vICMS_N17", item.vICMS_N17, 2);
                }
                // Informações do FCP
                if (strCst.In("00", "20", "90") && CALVONO.Common.Helper.ToDecimal(item.pFCP_N17b) > 0M)
                {
                    // Valor da BC do FCP (= vBC de N15)
                    Add("vBCFCP_N17a", item.vBC_N15, 2);
                    // Percentual do FCP
                    Add("pFCP_N17b", item.pFCP_N17b, 2);
                    // Valor do FCP
                    Add("vFCP_N17c", item.vFCP_N17c, 2);
                }
                // ICMS na ST
                if (Conteudo.mod_B06 == 55 && strCst.In("90", "900"))
                {
                    // Modalidade de determinação da BC do ICMS ST
                    Add("modBCST_N18", item.modBCST_N18 ?? 0);
                    // Percentual da margem de valor adicionado do ICMS ST
                    Add("pMVAST_N19", item.pMVAST_N19, 2, true);
                    // Percentual de redução da BC do ICMS ST
                    Add("pRedBCST_N20", item.pRedBCST_N20, 2, true);
                    // Valor da BC do ICMS Substituição tributária
                    Add("vBCST_N21", item.vBCST_N21, 2);
                    // Alíquota do ICMS Substituição tributária
                    Add("pICMSST_N22", item.pICMSST_N22, 2);
                    // Valor do ICMSST
                    Add("vICMSST_N23", item.vICMSST_N23, 2);
                    // Informações do FCP na ST
                    if (CALVONO.Common.Helper.ToDecimal(item.pFCPST_N23b) > 0M)
                    {
                        // Valor da BC do FCP (= vBCFCPST)
                        Add("vBCFCPST_N23a", item.vBCST_N21, 2);
                        // Percentual do FCP
                        Add("pFCPST_N23b", item.pFCPST_N23b, 2);
                        // Valor do FCP
                        Add("vFCPST_N23d", item.vFCPST_N23d, 2);
                    }


                }
                // Informações do Icms ST Retido ou ST Próprio
                if (Conteudo.mod_B06 == 55)
                {
                    // Retained ST applies to CST 60 or CSOSN 500. Each value is written only when
                    // it is above zero, and a null counts as zero.
                    if (strCst.In("60", "500"))
                    {
                        // Valor da BC do ICMS ST Retido
                        if ((item.vBCSTRet_N26 ?? 0M) > 0M) Add("vBCSTRet_N26", item.vBCSTRet_N26, 2);
                        // Alíquota suportada Pelo consumidor final
                        if ((item.pST_N26a ?? 0M) > 0M) Add("pST_N26a", item.pST_N26a, 2);
                        // Valor do ICMS próprio do substituto cobrado em operação anterior
                        if ((item.vICMSSubstituto_N26b ?? 0M) > 0M) Add("vICMSSubstituto_N26b", item.vICMSSubstituto_N26b, 2);
                        // Valor do ICMS ST Retido
                        if ((item.vICMSSTRet_N27 ?? 0M) > 0M) Add("vICMSSTRet_N27", item.vICMSSTRet_N27, 2);
                        // Informações do FCP ST Retido na UF do consumidor final
                        if (CALVONO.Common.Helper.ToDecimal(item.pFCPSTRet_N27b) > 0M)
                        {
                            // Valor da BC FCP ST Retido
                            Add("vBCFCPSTRet_N27a", item.vBCFCPSTRet_N27a, 2);
                            // Percentual do FCP ST Retrito
                            Add("pFCPSTRet_N27b", item.pFCPSTRet_N27b, 2);
                            // Valor do FCP ST Retido
                            Add("vFCPSTRet_N27d", item.vFCPSTRet_N27d, 2);
                        }

                        // The effective ICMS block is written only when pICMSEfet_N36 is above
                        // zero. The same block follows below for model 65.
                        if (CALVONO.Common.Helper.ToDecimal(item.pICMSEfet_N36) > 0M)
                        {
                            // Percentual de redução da BC efetiva - Não obrigatório, evidencia a redução do ICMSST da operação de saída em relação ao ICMSST da operação de entrada, reduzindo a base de cálculo efetiva para dedução do ICMS efetivo.
                            Add("pRedBCEfet_N34", item.pRedBCEfet_N34, 2);
                            // Valor da BC efetiva - Não obrigatório, se informado, informar também o percentual de redução da BC efetiva
                            Add("vBCEfet_N35", item.vBCEfet_N35, 2);
                            // Alíquota de cálculo - Não obrigatório
                            Add("pICMSEfet_N36", item.pICMSEfet_N36, 2);
                            // Valor do ICMS efetivo
                            Add("vICMSEfet_N37", item.vICMSEfet_N37, 2);
                        }
                    }
                }
                else if (Conteudo.BlocoC.UF_C12 == CALVONO.Common.UFSiglasBr.RioJaneiro || System.Diagnostics.Debugger.IsAttached)
                {
                    // Informações do ICMS efetivo - Por consideração, apenas emite a tag ICMS efetivo para emitentes do RJ - Ao retirar tal validação será facultada a geração de dados em outras UFs
                    if (strCst.In("60", "500"))
                    {
                        // This block is the same as the model 55 effective ICMS block, but applies
                        // when the issuer is in RJ or a debugger is attached. With a debugger
                        // attached, output changes for other UFs.
                        if (CALVONO.Common.Helper.ToDecimal(item.pICMSEfet_N36) > 0M)
                        {
                            // Percentual de redução da BC efetiva - Não obrigatório, evidencia a redução do ICMSST da operação de saída em relação ao ICMSST da operação de entrada, reduzindo a base de cálculo efetiva para dedução do ICMS efetivo.
                            Add("pRedBCEfet_N34", item.pRedBCEfet_N34, 2);
                            // Valor da BC efetiva - Não obrigatório, se informado, informar também o percentual de redução da BC efetiva
                            Add("vBCEfet_N35", item.vBCEfet_N35, 2);
                            // Alíquota de cálculo - Não obrigatório
                            Add("pICMSEfet_N36", item.pICMSEfet_N36, 2);
                            // Valor do ICMS efetivo
                            Add("vICMSEfet_N37", item.vICMSEfet_N37, 2);
                        }
                    }
                }
                // Informações do ICMSDeson
                if (strCst.In("20", "30", "40", "41", "50", "70", "90"))
                {
                    // The exempted value is written only when it is non-zero. Negative values are
                    // written too, and a null motive becomes 0.
                    if ((item.vICMSDeson_N28a ?? 0m) != 0m)
                    {
                        // Valor do icms desonerado
                        Add("vICMSDeson_N28a", item.vICMSDeson_N28a, 2);
                        // Motivo da desoneração do ICMS
                        Add("motDesICMS_N28", item.motDesICMS_N28 ?? 0);
                    }
                }
                // Informações do ICMS 101 ou 900
                if (Conteudo.mod_B06 == 55 && strCst.In("101", "900"))
                {
                    // Alíquota aplicável de cálculo do crédito (Simples Nacional).
                    Add("pCredSN_N29", item.pCredSN_N29, 2);
                    // Valor crédito do ICMS que pode ser aproveitado. nos termos do art. 23 da LC 123 (Simples Nacional)
                    Add("vCredICMSSN_N30", item.vCredICMSSN_N30, 2);
                }
                // The PIS CST is always written. Its branches below choose between a base and
                // rate, a quantity and rate per unit, or either of these, picked by
                // TipoAliquotaPis.
                Add("CST_Q06", item.CST_Q06);

                // A null CST_Q06 depends on the In extension, and the string comparison below does
                // not guard it.
                if (item.CST_Q06.In("01", "02"))
                {
                    // Valor da base de cálcul do PIS
                    Add("vBC_Q07", item.vBC_Q07, 2);
                    // Aliquota Percentual do PIS
                    Add("pPIS_Q08", item.pPIS_Q08, 4);
                    // Valor do PIS 
                    Add("vPIS_Q09", item.vPIS_Q09, 2);
                }
                else if (item.CST_Q06 == "03")
                {
                    // Quantidade Vendida
                    Add("qBCProd_Q10", item.qBCProd_Q10, 4);
                    // Aliquota em Reais (R$)
                    Add("vAliqProd_Q11", item.vAliqProd_Q11, 4);
                    // Valor do PIS 
                    Add("vPIS_Q09", item.vPIS_Q09, 2);
                }
                else if (item.CST_Q06.In("49", "99"))
                {
                    // 49-Outras Operações de Saídas, tipoAliquota Q05
                    // 99 - Outras operações
                    // Tipo de alíquota, informar P = percentual e V = Valor
                    if (item.TipoAliquotaPis == "P")
                    {
                        // Valor da BC do PIS em percentual
                        Add("vBC_Q07", item.vBC_Q07, 2);
                        // Aliquota Percentual do PIS
                        Add("pPIS_Q08", item.pPIS_Q08, 4);
                    }
                    else if (item.TipoAliquotaPis == "V")
                    {
                        // Quantidade Vendida
                        Add("qBCProd_Q10", item.qBCProd_Q10, 4);
                        // Aliquota em Reais (R$)
                        Add("vAliqProd_Q11", item.vAliqProd_Q11, 4);
                    }
                    // Valor do PIS 
                    Add("vPIS_Q09", item.vPIS_Q09, 2);
                }
                // COFINS follows the same branch structure as PIS above, with TipoAliquotaCofins.
                Add("CST_S06", item.CST_S06);

                // These are the same COFINS branches as the PIS branches, with the S tags.
                if (item.CST_S06.In("01", "02"))
                {
                    // Valor da base de calculo do COFINS
                    Add("vBC_S07", item.vBC_S07, 2);
                    // Aliquota do COFINS
                    Add("pCOFINS_S08", item.pCOFINS_S08, 4);
                    // Valor do COFINS
                    Add("vCOFINS_S11", item.vCOFINS_S11, 2);
                }
                else if (item.CST_S06 == "03")
                {
                    // Quantidade vendida
                    Add("qBCProd_S09", item.qBCProd_S09, 4);

                    // Alicoita do produto
                    Add("vAliqProd_S10", item.vAliqProd_S10, 4);
                    // Valor do COFINS
                    Add("vCOFINS_S11", item.vCOFINS_S11, 2);
                }
                else if (item.CST_S06.In("49", "99"))
                {
                    // 49-Outras Operações de Saídas, tipoAliquota S05
                    // 99 - Outras operações
                    // Tipo de alíquota, informar P = percentual e V = Valor
                    if (item.TipoAliquotaCofins == "P")
                    {
                        // Valor da base de cálculo do COFINS
                        Add("vBC_S07", item.vBC_S07, 2);
                        // Aliquota do COFINS
                        Add("pCOFINS_S08", item.pCOFINS_S08, 4);
                    }
                    else if (item.TipoAliquotaCofins == "V")
                    {
                        // Quantidade Vendida
                        Add("qBCProd_S09", item.qBCProd_S09, 4);
                        // Aliquota em Reais (R$)
                        Add("vAliqProd_S10", item.vAliqProd_S10, 4);
                    }
                    // Valor do COFINS
                    Add("vCOFINS_S11", item.vCOFINS_S11, 2);
                }
                // V - INFORMAÇÕES ADICIONAIS
                Add("infAdProd_V01", item.infAdProd_V01, true);
                // Finaliza o bloco I
                Add("SALVARITEM");

            }
        }

        /// <summary>
        /// GRUPO W - TOTAIS
        /// </summary>
        private void PreencherGrupoWTotal()
        {
            // vBC - Base de Cálculol do ICMS
            Add("vBC_W03", Conteudo.vBC_W03, 2);
            // vICMS - Valor do ICMS - W04
            Add("vICMS_W04", Conteudo.vICMS_W04, 2);
            // Valor total do ICMS desonerado
            Add("vICMSDeson_W04a", Conteudo.vICMSDeson_W04a, 2);

            // Valor total do FPC - W04h
            Add("vFCP_W04h", Conteudo.vFCP_W04h, 2);
            // Valor da BC do ICMS ST - W05
            Add("vBCST_W05", Conteudo.vBCST_W05, 2);
            // Valor do ICMS ST - W06
            Add("vST_W06", Conteudo.vST_W06, 2);
            // Valor total do FCP ST
            Add("vFCPST_W06a", Conteudo.vFCPST_W06a, 2);
            // Valor total do FCP na ST para a UF de destino
            Add("vFCPSTRet_W06b", Conteudo.vFCPSTRet_W06b, 2);
            // Valor total dos produtos e serviços - W07
            Add("vProd_W07", Conteudo.vProd_W07, 2);

            // Valor total do Frete - W08
            Add("vFrete_W08", Conteudo.vFrete_W08, 2);
            // Valor total do seguro - W09
            Add("vSeg_W09", Conteudo.vSeg_W09, 2);
            // Valor total do desconto - W10
            Add("vDesc_W10", Conteudo.vDesc_W10, 2);
            // Valor total do II - W11
            Add("vII_W11", Conteudo.vII_W11, 2);
            // Valor Total do IPI - W12
            Add("vIPI_W12", Conteudo.vIPI_W12, 2);
            // Valor total IPI devol - 12a
            Add("vIPIDevol_W12a", Conteudo.vIPIDevol_W12a, 2);
            // Valor do PIS - W13
            Add("vPIS_W13", Conteudo.vPIS_W13, 2);
            // Valor do COFINS - W14
            Add("vCOFINS_W14", Conteudo.vCOFINS_W14, 2);
            // Outras despesas acessórias W15
            Add("vOutro_W15", Conteudo.vOutro_W15, 2);
            // Valor total da NFe - W16
            Add("vNF_W16", Conteudo.vNF_W16, 2);
            // Valor aproximado total de tributos federais estaduais e municipais
            Add("vTotTrib_W16a", Conteudo.vTotTrib_W16a, 2);
        }

        /// <summary>
        /// GRUPO X- INFORMAÇÕES DO TRANSPORTE
        /// </summary>
        private void PreencherGrupoXInfoTransporte()
        {
            // Modalidade do frete - X02
            Add("modFrete_X02", (byte)Conteudo.modFrete_X02);

            // Carrier data is written only for operations that are not in-person. Modality X02 is
            // always written.
            if (Conteudo.indPres_B25b != MelvoLix.Commom.NFeNFCe.IndicadoresPresenca.OperacaoPresencial)
            {
                // CNPJ do Transportador
                Add("CNPJ_X04", Conteudo.CNPJ_X04);
                // Razão Social do transportador
                Add("xNome_X06", Conteudo.xNome_X06);
                // Inscrição Estadual do transportador
                Add("IE_X07", Conteudo.IE_X07);
                // Enredeço completo do transportador
                Add("xEnder_X08", Conteudo.xEnder_X08);
                // Nome do município
                Add("xMun_X09", Conteudo.xMun_X09);
                // Sigla da UF
                Add("UF_X10", Conteudo.UF_X10);
            }
        }
        /// <summary>
        /// Each payment gets its own YA part.
        /// </summary>
        private void PreencherGrupoYAPagamentos()
        {
            // An empty ListaPagamentos writes no YA part.
            foreach (ConteudoEmissaoPagamento pag in Conteudo.ListaPagamentos)
            {
                // Opens the YA part for this payment.
                Add("INCLUIRPARTE=YA");
                //Indicador Parcela
                Add("indPag_YA01b", pag.indPag_YA01b);
                // Forma de pagamento - YA02
                Add("tPag_YA02", pag.tPag_YA02, 2);
                // Code 99 is for other payment types and also needs the description xPag_YA02a.
                if (pag.tPag_YA02 == 99)
                    Add("xPag_YA02a", pag.xPag_YA02a);
                // Valor do pagamento – YA03
                Add("vPag_YA03", pag.vPag_YA03, 2);
                // Card fields are written only when ComCartao is set.
                if (pag.ComCartao)
                {
                    //Tipo de Integração, publico alvo da NFC-e finalizada em cartão.
                    Add("tpIntegra_YA04a", pag.tpIntegra_YA04a);
                    //CNPJ da Instituição de pagamento.
                    Add("CNPJ_YA05", pag.CNPJ_YA05);
                    //Bandeira da operação
                    Add("tBand_YA06", pag.tBand_YA06, 2, true);
                    //Número de autorização
                    Add("cAut_YA07", pag.cAut_YA07, true);
                }

                // Closes the YA part for this payment.
                Add("SALVARPARTE=YA");
            }
        }

        /// <summary>
        /// GRUPO YB - INTERMEDIADOR
        /// </summary>
        private void PreencherGrupoYBIntermediador()
        {
            // Returning here writes no YB part.
            if (Conteudo.BlocoYB == null)
                return;
            // The intermediary part is written only when indIntermed is SitePlataformaTerceiros.
            // Note that indIntermed_B25c itself may have been left out of group B by the date and
            // presence check there.
            if (Conteudo.indIntermed_B25c == MelvoLix.Commom.NFeNFCe.IndicadoresIntermediacao.SitePlataformaTerceiros)
            {
                // Opens the YB part.
                Add("INCLUIRPARTE=YB");

                // CNPJ do Intermediador
                Add("CNPJ_YB02", Conteudo.BlocoYB.YB02_CNPJ);
                // idCadIntTam do Intermediador
                Add("idCadIntTran_YB03", Conteudo.BlocoYB.YB03_idCadIntTran);
                // Closes the YB part.
                Add("SALVARPARTE=YB");
            }
        }

        /// <summary>
        /// GRUPO Z - INFORMAÇÕES ADICIONAIS
        /// </summary>
        private void PreencherGrupoZInfoAdicional()
        {
            // Informações adicionais de interesse do Fisco – Z02
            Add("infAdFisco_Z02", Conteudo.infAdFisco_Z02);
            // Complementary information for the taxpayer, Z03. It is always written, as is Z02.
            Add("infCpl_Z03", Conteudo.infCpl_Z03);
        }

        /// <summary>
        /// GRUPO ZD - RESPONSAVEL TÉCNICO
        /// </summary>
        private void PreencherGrupoZDResponsavelTecnico()
        {
            // The technical contact is written only when AdicionarResponsavelTecnico is set.
            if (Conteudo.AdicionarResponsavelTecnico)
            {
                // CNPJ de quem detêm o direito de uso do SaaS
                Add("CNPJ_ZD02", Conteudo.CNPJ_ZD02);
                // Nome da pessoa a ser contatada 
                Add("xContato_ZD04", Conteudo.xContato_ZD04);
                // E-mail da pessoa a ser contatada
                Add("email_ZD05", Conteudo.email_ZD05);
                // Telefone da pessoa a ser contatada
                Add("fone_ZD06", Conteudo.fone_ZD06);
                // Identificador do CSRT - informado apenas para o modelo 55 quando preenchido
                if(Conteudo.mod_B06 == 55 && CALVONO.Common.Helper.ToStringOrEmptyString(Conteudo.idCSRT_ZD08) != "")
                {
                    // Written only for model 55, and only when the id is non-empty after
                    // ToStringOrEmptyString.
                    Add("idCSRT_ZD08", Conteudo.idCSRT_ZD08);
                }
            }
        }

    }
}
