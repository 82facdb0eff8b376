/*
 * Holds filters for searching issued NFC-e: a date filter kind, a date range and a document
 * number.
 */
using System;

namespace Consumer.Services.Fiscal.NFCe
{
    public class ParametroPesquisaNFCeEmitida
    {
        public FiltrosDataNFEmitida FiltroData { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataTermino { get; set; }
        public String NroDocumento { get; set; }
    }
}
