/*
 * Supplies shared manufacturer records for two SAT/MFe equipment makers. Each record pairs a CNPJ
 * taken from CnpjTesteTS, a state registration, the software-house CNPJ and a default signature
 * text. Each static property builds its record on the first read and returns that same instance on
 * later reads.
 */
namespace Consumer.Services.Fiscal.NFCe.Geradores
{
    public class DadosFabricanteSat
    {
        public string Cnpj { get; set; }

        public string Ie { get; set; }

        public string CnpjSoftwareHouse { get; set; }

        /// <summary>
        /// Every record gets this signature text unless a caller overwrites it after creation.
        /// </summary>
        public string SignAc { get; set; } = "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT";
    }

    public static class FabricantesSat
    {
        private static DadosFabricanteSat controlID;
        private static DadosFabricanteSat tanca;

        public static DadosFabricanteSat ControlID
        {
            get
            {
                // The instance is shared, so a change to any of its settable properties is seen by
                // every later caller.
                if (controlID == null)
                {
                    controlID = new DadosFabricanteSat()
                    {
                        Cnpj = MelvoLix.Commom.CnpjTesteTS.CFeControlID,
                        Ie = "149392863111",
                        CnpjSoftwareHouse = CnpjFabricanteSat.ControlID
                    };
                }

                return controlID;
            }
        }

        public static DadosFabricanteSat Tanca
        {
            get
            {
                if (tanca == null)
                {
                    tanca = new DadosFabricanteSat()
                    {
                        Cnpj = MelvoLix.Commom.CnpjTesteTS.MFeTanca,
                        Ie = "562377111111",
                        CnpjSoftwareHouse = CnpjFabricanteSat.Tanca
                    };
                }

                return tanca;
            }
        }
    }
}
