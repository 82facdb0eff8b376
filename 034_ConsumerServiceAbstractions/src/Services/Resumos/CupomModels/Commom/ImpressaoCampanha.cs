/*
 * Carries campaign data for printing: a list of name-and-balance pairs, an active flag and a
 * message. Saldos starts as an empty list, so callers can add to it without a null check.
 */
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Resumos.CupomModels.Commom
{
    public class ImpressaoCampanha
    {
        public List<ImpressaoCampanhaSaldo> Saldos { get; set; } = new List<ImpressaoCampanhaSaldo>();
        public bool TemAtiva { get; set; }
        public string Mensagem { get; set; }
    }

    public class ImpressaoCampanhaSaldo
    {
        public string NomeCampanha { get; set; }
        public string DescricaoSaldo { get; set; }
    }
}
