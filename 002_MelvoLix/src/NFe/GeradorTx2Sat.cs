/*
 * Builds SAT data in TX2 format as a sequence of key/value lines through the inherited Add
 * overloads, reading every value from Conteudo. PrepararItens is the only entry point. It may
 * write an integration header, then opens the record with INCLUIR, fills the note, emitter,
 * recipient, item, totals, payment and additional-info sections in that fixed order, and closes
 * with SALVAR. Items and payments repeat inside their own open/save markers, one block per list
 * entry. Which ICMS, PIS and COFINS fields an item gets depends on the tax regime and on its CST
 * codes.
 */
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;

namespace MelvoLix.NFe
{
    public class GeradorTx2Sat : GeradorTx2
    {
        public override void PrepararItens(bool emiteNFViaComponente)
        {
            // Header lines are written only when the note is not emitted through the component;
            // the component path starts directly at INCLUIR.
            if (!emiteNFViaComponente)
            {
                Add("idIntegracao", Conteudo.cNF_B03);
                Add("formato=tx2");
            }

            // Every section below must sit between INCLUIR and SALVAR, so reordering these calls
            // changes the order of the generated lines.
            Add("INCLUIR");

            PreencherDadosNotaFiscal();

            PreencherDadosEmitente();

            PreencherDadosDestinatario();

            PreencherDadosItem();

            PreencherDadosTotalizadores();

            PreencherDadosPagamento();

            PreencherDadosAdicionais();

            Add("SALVAR");
        }

        private void PreencherDadosNotaFiscal()
        {
            Add("versaoDadosEnt_A03", Conteudo.Sat.A03_versaoDadosEnt);
            Add("CNPJ_B11", Conteudo.Sat.B11_CNPJ);
            Add("signAC_B12", Conteudo.Sat.B12_signAC);
            // The register number is taken from the series value serie_B07 rather than from a
            // field of its own.
            Add("numeroCaixa_B14", Conteudo.serie_B07, 3);
        }

        private void PreencherDadosEmitente()
        {
            Add("CNPJ_C02", Conteudo.BlocoC.CNPJ_C02);
            Add("IE_C12", Conteudo.BlocoC.IE_C17);
            // indRatISSQN_C16 is always written with the fixed value N.
            Add("indRatISSQN_C16", "N");
        }

        private void PreencherDadosDestinatario()
        {
            // No recipient lines are written when there is no recipient block, or when its
            // document type is Nenhum.
            if (Conteudo.BlocoE == null)
                return;

            if (Conteudo.BlocoE.TipoDocumentoDestinatario == TiposDocumentoDestinatario.Nenhum)
                return;

            // Only cpf and cnpj add a document line; any other type skips it but still writes the
            // name and address.
            switch (Conteudo.BlocoE.TipoDocumentoDestinatario)
            {
                case TiposDocumentoDestinatario.cpf:
                    Add("CPF_E03", Conteudo.BlocoE.CPF_E03);
                    break;
                case TiposDocumentoDestinatario.cnpj:
                    Add("CNPJ_E02", Conteudo.BlocoE.CNPJ_E02);
                    break;
            }

            Add("xNome_E04", Conteudo.BlocoE.xNome_E04, true);

            // Address keys use the G group while reading the E-suffixed properties; without an
            // address object only the document and name are written.
            if (Conteudo.BlocoE.EnderecoDestinatario != null)
            {
                Add("xLgr_G02", Conteudo.BlocoE.EnderecoDestinatario.xLgr_E06);
                Add("nro_G03", Conteudo.BlocoE.EnderecoDestinatario.nro_E07);
                Add("xCpl_G04", Conteudo.BlocoE.EnderecoDestinatario.xCpl_E08, true);
                Add("xBairro_G05", Conteudo.BlocoE.EnderecoDestinatario.xBairro_E09);
                Add("xMun_G06", Conteudo.BlocoE.EnderecoDestinatario.xMun_E11);
                Add("UF_G07", Conteudo.BlocoE.EnderecoDestinatario.UF_E12);
            }
        }

        private void PreencherDadosItem()
        {
            // Declared outside the loop. Because the regime is read from BlocoC, every item takes
            // the same branch; under any other regime both stay empty, so Add(CST,
            // CSOSNCSTDetalhado) receives empty strings.
            string CSOSNCSTDetalhado = "";
            string CST = "";

            foreach (var item in Conteudo.ListaItens)
            {
                if (Conteudo.BlocoC.CRT_C21 == RegimesTributarios.normal)
                {
                    CSOSNCSTDetalhado = item.CST_N12;
                    CST = "CST_N07";
                }

                else if (Conteudo.BlocoC.CRT_C21 == RegimesTributarios.simplesnacional_excessodesublimite || Conteudo.BlocoC.CRT_C21 == RegimesTributarios.simplesnacional)
                {
                    CSOSNCSTDetalhado = item.CSOSN_N12a;
                    CST = "CSOSN_N10";
                }

                Add("INCLUIRITEM");
                Add("nItem_H02", item.nItem_H02);
                Add("cProd_I02", item.cProd_I02);
                Add("cEAN_I03", item.cEAN_I03);
                Add("xProd_I04", item.xProd_I04);
                Add("NCM_I05", item.NCM_I05);

                // EXTIPI_I06 is omitted when empty, unlike the other product fields, which are
                // always written.
                if (!string.IsNullOrEmpty(item.EXTIPI_I06))
                    Add("EXTIPI_I06", item.EXTIPI_I06);
                Add("CEST_I05w", item.CEST_I05c);
                Add("CFOP_I06", item.CFOP_I08);

                Add("uCom_I07", item.uCom_I09);
                Add("qCom_I08", item.qCom_I10, (byte)4);
                Add("vUnCom_I09", item.vUnCom_I10a, (byte)2);
                Add("indRegra_I11", "A");
                Add("vItem12741_M02", item.vTotTrib_M02, (byte)2);
                Add("Orig_N06", item.orig_N11);

                // Writes the regime-dependent code: under the normal regime with CST_N12 of 20,
                // the key is CST_N07 with value 20, and the rate check below then matches.
                Add(CST, CSOSNCSTDetalhado);

                // Testing the shared variable lets one list cover both CST values (00, 20, 90) and
                // the CSOSN value 900.
                if (CSOSNCSTDetalhado.In("00", "20", "90", "900"))
                    Add("pICMS_N08", item.pICMS_N16, (byte)2);

                Add("CST_Q07", item.CST_Q06);

                // PIS fields depend on CST_Q06: 01, 02 and 05 carry base and rate, 03 carries
                // quantity and unit value, 99 picks one of those pairs by TipoAliquotaPis (P or
                // V), and any other code writes only the CST line.
                if(item.CST_Q06.In("01", "02", "05"))

                {
                    Add("vBC_Q08", item.vBC_Q07, (byte)2);
                    Add("pPIS_Q09", item.pPIS_Q08, (byte)4);
                }
                else if (item.CST_Q06 == "03")
                {
                    Add("qBCProd_Q11", item.qBCProd_Q10, (byte)4);
                    Add("vAliqProd_Q12", item.vAliqProd_Q11, (byte)4);
                }
                else if (item.CST_Q06 == "99")
                {
                    if (item.TipoAliquotaPis == "P")
                    {
                        Add("vBC_Q08", item.vBC_Q07, (byte)2);
                        Add("pPIS_Q09", item.pPIS_Q08, (byte)4);
                    }
                    else if (item.TipoAliquotaPis == "V")
                    {
                        Add("qBCProd_Q11", item.qBCProd_Q10, (byte)4);
                        Add("vAliqProd_Q12", item.vAliqProd_Q11, (byte)4);
                    }
                }

                Add("CST_S07", item.CST_S06);

                // COFINS follows the same CST rules as PIS above, using TipoAliquotaCofins for
                // code 99.
                if (item.CST_S06.In("01", "02", "05"))
                {
                    Add("vBC_S08", item.vBC_S07, (byte)2);
                    Add("pCOFINS_S09", item.pCOFINS_S08, (byte)4);
                }
                else if (item.CST_S06 == "03")
                {
                    Add("qBCProd_S11", item.qBCProd_S09, (byte)4);
                    Add("vAliqProd_S12", item.vAliqProd_S10, (byte)4);
                }
                else if (item.CST_S06 == "99")
                {
                    if (item.TipoAliquotaCofins == "P")
                    {
                        Add("vBC_S08", item.vBC_S07, (byte)2);
                        Add("pCOFINS_S09", item.pCOFINS_S08, (byte)4);
                    }
                    else if (item.TipoAliquotaCofins == "V")
                    {
                        Add("qBCProd_S11", item.qBCProd_S09, (byte)4);
                        Add("vAliqProd_S12", item.vAliqProd_S10, (byte)4);
                    }
                }

                Add("infAdProd_V01", item.infAdProd_V01, true);

                Add("SALVARITEM");
            }
        }

        private void PreencherDadosTotalizadores()
        {
            // Subtotal discount, surcharge and tax total come from the note-level values, each
            // passed with the byte 2 and the true flag.
            Add("vDescSubtot_W20", Conteudo.vDesc_W10, (byte)2, true);
            Add("vAcresSubtot_W21", Conteudo.vOutro_W15, (byte)2, true);
            Add("vCFeLei12741_W22", Conteudo.vTotTrib_W16a, (byte)2, true);
        }

        private void PreencherDadosPagamento()
        {
            foreach (var item in Conteudo.ListaPagamentos)
            {
                // Each payment gets its own INCLUIRPARTE/SALVARPARTE pair, so the number of blocks
                // matches ListaPagamentos.
                Add("INCLUIRPARTE=PAGAMENTO");
                Add("cMP_WA03", item.tPag_YA02, 2);
                Add("vMP_WA04", item.vPag_YA03, (byte)2);

                // cAdmC_WA05 is written only when ComCartao is set, reading WA05_cAdmCSat through
                // Value.
                if (item.ComCartao)
                {
                    Add("cAdmC_WA05", item.WA05_cAdmCSat.Value, 3);
                }

                Add("SALVARPARTE=PAGAMENTO");
            }
        }

        private void PreencherDadosAdicionais()
        {
            // Additional information is the last section written before SALVAR.
            Add("infCpl_Z02", Conteudo.infCpl_Z03, true);
        }
    }
}
