/*
 * Short-backed enum of ICMS ST calculation-base modes, numbered 0 to 5 without gaps, each with a
 * Portuguese Description label.
 */
using System.ComponentModel;

namespace Consumer.Services.Fiscal
{
    public enum ModalidadesBCIcmsST : short
    {
        [Description("Preço tabelado ou máximo sugerido")]
        PrecoTabeladoMaximoSugerido = 0,

        [Description("Lista Negativa (valor)")]
        ListaNegativaValor = 1,

        [Description("Lista Positiva (valor)")]
        ListaPositivaValor = 2,

        [Description("Lista Neutra (valor)")]
        ListaNeutraValor = 3,

        /// <summary>
        /// This is the only member whose Description marks a percentage rather than a value.
        /// </summary>
        [Description("Margem Valor Agregado (%)")]
        MargemValorAgregadoPercentual = 4,

        [Description("Pauta (valor)")]
        PautaValor = 5
    }
}
