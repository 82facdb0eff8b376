/*
 * Declares settable inputs for building note data: seed code, calculation and Reenvio flags,
 * system version, station name, and two nullable fields (recipient IBGE municipality code and
 * CodNFInfo).
 */
using System;

namespace Consumer.Services.Fiscal.Info
{
    public interface IDadosNotaParam
    {
        int CodigoSemente { get; set; }
        bool CalcularValores { get; set; }
        bool Reenvio { get; set; }
        Version VersaoSistema { get; set; }
        string NomeEstacao { get; set; }
        int? CodigoIbgeMunicipioDestinatario { get; set; }
        long? CodNFInfo { get; set; }
    }
}
