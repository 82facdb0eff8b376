/*
 * Page counters are set by the filler, so totalPaginas is not derived: 45 avaliacoes at 10 per
 * page must be given as 5.
 */
using System.Collections.Generic;

namespace DeliveryIntegration.Domain.Models.Reviews
{
    public class AvaliacoesModel
    {
        public int paginaAtual { get; set; }
        public int itensPorPagina { get; set; }
        public List<AvaliacaoModel> avaliacoes { get; set; }
        public int totalAvaliacoes { get; set; }
        public int totalPaginas { get; set; }
    }
}
