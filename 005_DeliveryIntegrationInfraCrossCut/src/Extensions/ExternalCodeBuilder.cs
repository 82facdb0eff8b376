/*
 * Parses an external code string into an ExternalCode. Only the text before the first '-' and, if
 * present, the text after it are read. A code without '-' is non-API, and its type comes from
 * whether the whole code converts to an int or else from its letter prefix. A code with '-' is
 * API, and its type comes from the prefix of the second part.
 */
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;

namespace DeliveryIntegration.Infra.CrossCutting.Extensions
{
    public static class ExternalCodeBuilder
    {
        public static ExternalCode Create(this string externalCode)
        {

            var result = new ExternalCode();

            // A null code returns an ExternalCode with default values and no type set.
            if (externalCode == null)
            {
                return result;
            }

            // Any parts after the second are ignored, so "10-PD-X" is treated like "10-PD".
            var partsExternalCode = externalCode.Split('-');
            result = new ExternalCode()
            {
                ExternalCodeLegado = partsExternalCode[0],
                CodigoProdutoDetalhe = partsExternalCode[0].ToInt32OrNull()
            };

            // For example, "12345" gets a CodigoProdutoDetalhe and the type ProdutoDetalhe when
            // ToInt32OrNull converts it. "P12" gets CodigoPK from RetornarApenasNumeros and the
            // type ProdutoReduzido.
            if (partsExternalCode.Length == 1)
            {
                result.IsApi = false;

                if (result.CodigoProdutoDetalhe != null)
                {
                    result.Tipo = ExternalCodeTipoEnum.ProdutoDetalhe;
                }
                else
                {
                    // CodigoPK is set only in this branch. A code with no matching prefix keeps
                    // Tipo at its default.
                    result.CodigoPK = partsExternalCode[0].RetornarApenasNumeros().ToInt32OrNull();

                    if (partsExternalCode[0].StartsWith("P"))
                    {
                        result.Tipo = ExternalCodeTipoEnum.ProdutoReduzido;
                    }
                    else if (partsExternalCode[0].StartsWith("T"))
                    {
                        result.Tipo = ExternalCodeTipoEnum.Tamanho;
                    }
                    else if (partsExternalCode[0].StartsWith("WO"))
                    {
                        result.Tipo = ExternalCodeTipoEnum.WastageOther;
                    }
                }
            }
            else
            {
                // API codes always get CodigoPK 0. ExternalCodeLegado and CodigoProdutoDetalhe
                // still come from the first part.
                result.IsApi = true;
                result.CodigoPK = 0;

                // The order of these checks matters. "PD" is tested before "P", and "CI" and "CO"
                // before "C". So "10-CO5" is ComplementoOpcao, not Combo, and "10-PD1" is
                // ProdutoDetalhe, not ProdutoReduzido.
                if (partsExternalCode[1].StartsWith("PD"))
                {
                    result.Tipo = ExternalCodeTipoEnum.ProdutoDetalhe;
                }
                else if (partsExternalCode[1].StartsWith("TP"))
                {
                    result.Tipo = ExternalCodeTipoEnum.TipoPreco;
                }
                else if (partsExternalCode[1].StartsWith("CI"))
                {
                    result.Tipo = ExternalCodeTipoEnum.CodigoIntegracao;
                }
                else if (partsExternalCode[1].StartsWith("CO"))
                {
                    result.Tipo = ExternalCodeTipoEnum.ComplementoOpcao;
                }
                else if (partsExternalCode[1].StartsWith("WP"))
                {
                    result.Tipo = ExternalCodeTipoEnum.WastagePortion;
                }
                else if (partsExternalCode[1].StartsWith("WO"))
                {
                    result.Tipo = ExternalCodeTipoEnum.WastageOther;
                }
                else if (partsExternalCode[1].StartsWith("C"))
                {
                    result.Tipo = ExternalCodeTipoEnum.Combo;
                }
                else if (partsExternalCode[1].StartsWith("P"))
                {
                    result.Tipo = ExternalCodeTipoEnum.ProdutoReduzido;
                }
            }

            return result;
        }
    }
}
