/*
 * Short-backed enum with a single member, ValorOperacao, fixed at value 3.
 */
using System.ComponentModel;

namespace Consumer.Services.Fiscal
{
    public enum ModalidadesBCIcms : short
    {
        [Description("Valor da operação")]
        ValorOperacao = 3
    }
}
