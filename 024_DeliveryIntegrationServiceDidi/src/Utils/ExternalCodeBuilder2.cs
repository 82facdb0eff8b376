/*
 * Maps an external id record to an ExternalCode. The record's Type text chooses the kind, and the
 * converted product id is stored in one of two fields depending on that kind.
 */
using DeliveryIntegration.Domain.Models.Responses;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;

namespace DeliveryIntegration.Service.Didi.Utils
{
    public static class ExternalCodeBuilder2
    {
        public static ExternalCode Create(ExternalIdData externalCode)
        {
            ExternalCode objExternalcode = null;

            // Null input or a null ProductId yields null rather than an empty ExternalCode.
            if (externalCode == null || externalCode.ProductId == null)
                return objExternalcode;

            objExternalcode = new ExternalCode();

            // Matching is exact and case-sensitive. "WizardOpcao" maps to Adicional, and any other
            // text, including null, maps to Outros.
            objExternalcode.Tipo = externalCode.Type switch
            {
                "Produto" => ExternalCodeTipoEnum.Produto,
                "Tamanho" => ExternalCodeTipoEnum.Tamanho,
                "WizardOpcao" => ExternalCodeTipoEnum.Adicional,
                _ => ExternalCodeTipoEnum.Outros,
            };
            int? codExt = externalCode.ProductId.ToInt32OrNull();
            // Outros puts the code in CodigoProdutoDetalhe and every other kind in CodigoPK, so
            // only one of the two fields is ever set.
            if (objExternalcode.Tipo == ExternalCodeTipoEnum.Outros)
                objExternalcode.CodigoProdutoDetalhe = codExt;
            else
                objExternalcode.CodigoPK = codExt;

            return objExternalcode;
        }
    }
}
