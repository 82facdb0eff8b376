/*
 * Holds the TX2 text content of a fiscal receipt as a single string.
 */
#region Usings

using CALVONO.Common.Fiscal;
using CALVONO.Consumer.Data.Entities;
using System.ComponentModel.DataAnnotations;

#endregion

namespace Consumer.Services.Fiscal.NFCe
{
    public class DadosCupomFiscal
    {
        public string ConteudoTx2 { get; set; }
    }
}
