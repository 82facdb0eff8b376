/*
 * Groups search inputs: a FiltrosDataNFEmitida choice, a DataInicio to DataTermino range and a
 * document number string.
 */
using System;

namespace Consumer.Services.Fiscal.NFe
{
    public class ParametroPesquisaNFeEmitida
    {
        public FiltrosDataNFEmitida FiltroData { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataTermino { get; set; }
        public string NroDocumento { get; set; }
    }
}
