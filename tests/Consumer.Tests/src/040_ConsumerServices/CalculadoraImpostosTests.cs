/*
 * Checks CalculadoraImpostos.CalcularIcms on item values of 1000 or 500. The theory maps each tax
 * situation code to the result fields it fills and asserts that the others stay null. The fact
 * covers the FCP-ST value when the situation has no own FCP.
 */
using Consumer.Services.Fiscal;
using Xunit;

namespace Consumer.Tests.Fiscal
{
    public class CalculadoraImpostosTests
    {
        // CST 20: base reduzida; CST 90: ST sobre a base com MVA menos o ICMS próprio;
        // CSOSN 101: crédito sobre a base, que depois é limpa.
        [Theory]
        [InlineData("20", 10.0, 18.0, null, null, 1000.0, 900.0, 162.0, null, null)]
        [InlineData("90", null, 18.0, 40.0, 18.0, 1000.0, 1000.0, 180.0, 72.0, null)]
        [InlineData("101", null, null, null, null, 500.0, null, null, null, 6.25)]
        public void CalcularIcmsSegueCst(string cst, double? pRedBC, double? pIcms, double? pMva, double? pIcmsSt, double valor,
            double? vBC, double? vIcms, double? vIcmsSt, double? vCred)
        {
            // The ST base modality 4 is set only when an MVA is given, and the 1.25% credit only
            // for CSOSN 101.
            var info = new InfoIcms
            {
                SituacaoTributaria_N12 = cst,
                PercentualReducaoBCIcms_N14 = (decimal?)pRedBC,
                AliquotaIcms_N16 = (decimal?)pIcms,
                ModalidadeBaseCalculoIcmsST_N18 = pMva.HasValue ? (short?)4 : null,
                PercentualMVAST_N19 = (decimal?)pMva,
                AliquotaIcmsST_N22 = (decimal?)pIcmsSt,
                PercentualCreditoSN_N29 = cst == "101" ? 1.25m : (decimal?)null,
            };

            var icms = CalculadoraImpostos.CalcularIcms(info, (decimal)valor, null, 0);

            // Worked values follow. CST 20 reduces 1000 by 10% to 900 and takes 18% of it, which
            // is 162. CST 90 takes 18% of 1000, which is 180, then 18% of 1400 (1000 plus 40%),
            // which is 252, minus 180, giving 72. CSOSN 101 credits 1.25% of 500, which is 6.25,
            // and leaves the base null.
            Assert.Equal((decimal?)vBC, icms.N15_vBC);
            Assert.Equal((decimal?)vIcms, icms.N17_vICMS);
            Assert.Equal((decimal?)vIcmsSt, icms.N23_vICMSST);
            Assert.Equal((decimal?)vCred, icms.N30_vCredICMSSN);
        }

        // CSOSN 900 não tem FCP próprio: o FCP-ST é a base da ST vezes o percentual (1400 x 2% = 28).
        [Fact]
        public void FcpStSemFcpProprio()
        {
            var info = new InfoIcms
            {
                SituacaoTributaria_N12 = "900",
                AliquotaIcms_N16 = 18m,
                ModalidadeBaseCalculoIcmsST_N18 = 4,
                PercentualMVAST_N19 = 40m,
                AliquotaIcmsST_N22 = 18m,
                PercentualFCPST_N23b = 2m,
            };

            var icms = CalculadoraImpostos.CalcularIcms(info, 1000m, null, 0);

            // 1400 is the value of 1000 raised by the 40% MVA.
            Assert.Equal(1400m, icms.N21_vBCST);
            Assert.Equal(28m, icms.N23d_vFCPST);
        }
    }
}
