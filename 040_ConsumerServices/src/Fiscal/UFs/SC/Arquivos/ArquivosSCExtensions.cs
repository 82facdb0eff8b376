/*
 * Short wrappers that turn dates, times and decimals into the text fields of the SC file records,
 * delegating to the shared DateTime and decimal formatting extensions.
 */
using System;
using CALVONO.Common.Extensions;

namespace Consumer.Services.Fiscal.UFs.SC.Arquivos
{
    public static class ArquivosSCExtensions
    {
        public static string ConverterData(this DateTime self)
        {
            return self.ToStringUniversalDate();
        }
        
        public static string ConverterHora(this DateTime self)
        {
            return self.ToStringUniversalTime();
        }
        
        /// <summary>
        /// Defaults to two decimal places.
        /// </summary>
        public static string ConverterDecimal(this decimal self, int tamanhoMaximo)
        {
            return self.ParaTextoFormato(tamanhoMaximo, 2);
        }
        
        public static string ConverterDecimal(this decimal self, int tamanhoMaximo, byte casasDecimais)
        {
            return self.ParaTextoFormato(tamanhoMaximo, casasDecimais);
        }
        
        /// <summary>
        /// A null value is written as zero, since GetValueOrDefault yields 0m.
        /// </summary>
        public static string ConverterDecimal(this decimal? self, int tamanhoMaximo)
        {
            return self.GetValueOrDefault().ConverterDecimal(tamanhoMaximo);
        }
    }
}
