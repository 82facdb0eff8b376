using System.ComponentModel.DataAnnotations;

namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.PafNfce
{
    /// <summary>
    /// Registro J1 - Identificação do Operador
    /// </summary>
    public class RegistroJ1
    {
        /// <summary>
        /// Static type code for sales total lines.
        /// </summary>
        public static string Tipo => "J1";
        /// <summary>
        /// Static and shared by every J1 instance, like the other records' Cnpj.
        /// </summary>
        [StringLength(14, MinimumLength = 14)]
        /// <summary>
        /// CNPJ do Contribuinte
        /// </summary>
        public static string Cnpj { get; set; }

        [StringLength(8, MinimumLength = 8)]
        public string DataEmissao { get; set; }

        [StringLength(14, MinimumLength = 14)]
        /// <summary>
        /// Valor Total da Venda antes dos descontos/Acrescimos Totais do Cupom
        /// </summary>
        public string Subtotal { get; set; }

        /// <summary>
        /// 13 positions, one fewer than Subtotal and ValorTotalLiquido.
        /// </summary>
        [StringLength(13, MinimumLength = 13)]
        /// <summary>
        /// Valor Total dos Descontos do Cupom
        /// </summary>
        public string Desconto { get; set; }

        [StringLength(1, MinimumLength = 1)]
        public string IndicadorTipoDesconto { get; set; }

        [StringLength(13, MinimumLength = 13)]
        /// <summary>
        /// Valor Total dos Acrescimos do Cupom
        /// </summary>
        public string Acrescimo { get; set; }

        [StringLength(1, MinimumLength = 1)]
        public string IndicadorTipoAcrescimo { get; set; }

        [StringLength(14, MinimumLength = 14)]
        public string ValorTotalLiquido { get; set; }

        [StringLength(1, MinimumLength = 1)]
        public string TipoEmissao { get; set; }

        /// <summary>
        /// The NFC-e access key occupies exactly 44 characters.
        /// </summary>
        [StringLength(44, MinimumLength = 44)]
        public string ChaveAcesso { get; set; }

        [StringLength(10, MinimumLength = 10)]
        public string NumeroNfce { get; set; }

        [StringLength(3, MinimumLength = 3)]
        public string SerieNfce { get; set; }

        [StringLength(14, MinimumLength = 14)]
        public string CpfCnpjNfce { get; set; }
    }
}
