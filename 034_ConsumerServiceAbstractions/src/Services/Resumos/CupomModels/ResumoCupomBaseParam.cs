/*
 * Holds the inputs shared by summary requests: an optional logged contact code, the system version
 * and one boolean flag.
 */
using System;

namespace Consumer.ServiceAbstractions.Services.Resumos.CupomModels
{
    public class ResumoCupomBaseParam
    {
        public int? CodigoContatoLogado { get; set; }
        public Version VersaoSistema { get; set; }
        public bool PossuiMeldaNia { get; set; }

        public ResumoCupomBaseParam()
        {
        }
    }
}
