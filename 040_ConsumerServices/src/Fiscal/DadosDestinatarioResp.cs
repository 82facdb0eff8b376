/*
 * Pairs recipient data with a presence indicator that defaults to Presencial.
 */
using Consumer.Services.Fiscal.Info.Modelos;
using MelvoLix.Commom.NFeNFCe;

namespace Consumer.Services.Fiscal
{
    public class DadosDestinatarioResp
    {
        public NFeInfoDestinatario Destinatario { get; set; }
        public IndicadoresPresenca Indicador { get; set; } = IndicadoresPresenca.Presencial;
    }
}
