#region Usings

using CALVONO.Common.Abstract;
using CALVONO.Common.Fiscal;
using CALVONO.Common.Fiscal.CupomFiscal;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Manager.Fiscal.Integration.Venda.ViewModel;
using CALVONO.Manager.Shared.Configuration;
using CALVONO.Services.PetroEfsy.Dto;
using System.ComponentModel.DataAnnotations;

#endregion

namespace Consumer.Services.Fiscal.NFCe
{
    /// <summary>
    /// Holds the fiscal receipt content in TX2 text form.
    /// </summary>
    public class DadosCupomFiscal
    {
        public string ConteudoTx2 { get; set; }
    }
}
