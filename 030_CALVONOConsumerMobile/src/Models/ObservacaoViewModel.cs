/*
 * Pairs the observation options to display with free-text extra observations.
 */
using CALVONO.Common;
using System.Collections.Generic;

namespace CALVONO.Consumer.Mobile.Models
{
    public class ObservacaoViewModel
    {
        public IEnumerable<ItemExibicaoInt32> TodasObservacoes { get; set; }

        public string ObservacoesAdicionais { get; set; }
    }
}
