/*
 * Pairs a saved note's code with its SituacoesNFCe state.
 */
using CALVONO.Common.Fiscal;

namespace Consumer.Services.Fiscal
{
    public class NotaSalvaViewModel
    {
        public long Codigo { get; set; }
        public SituacoesNFCe Situacao { get; set; }
    }
}
