/*
 * Parses and builds dash-separated item external codes. The string constructor treats a single
 * segment as a non-API code and otherwise reads the type from the prefix of the second segment;
 * the other constructor sets the parts directly. Properties are get-only, so values are fixed once
 * built, and ToString writes them in the layout that matches Tipo and IsApi.
 */
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;

namespace DeliveryIntegration.Service.Ifood.Utils
{
    public class ExternalCodeConverter
    {
        /*
        C = Combo
        T = Turno
        PD = Produto detalhe usar =>CodigoProdutoDetalhe
        P = Produto
        CI = Combo Item
        CO = Combo Opção
        TP = Turno Pedido
        WP = Web Pedido
        WO = Web Opção
        */
        public ExternalCodeConverter(string externalCode)
        {
            // A null code returns at once, leaving every property at its default: null codes,
            // IsApi false and Tipo at the enum default.
            if (externalCode == null)
                return;

            var split = externalCode.Split(new[] { '-' });

            ExternalCodeLegado = split[0];
            // The first segment is kept verbatim as ExternalCodeLegado and also read as a number
            // into CodigoProdutoDetalhe, in both branches.
            CodigoProdutoDetalhe = split[0].ToInt32OrNull();
            if (split.Length == 1)// Não é API
            {
                IsApi = false;

                // A single segment that reads as a number, such as "152", is a product detail
                // code, and CodigoPK stays null in that case.
                if (CodigoProdutoDetalhe.HasValue)
                {
                    Tipo = ItemTypeForConsumer.ProdutoDetalhe;
                }
                else
                {
                    CodigoPK = split[0].RetornarApenasNumeros().ToInt32OrNull();

                    if (split[0].StartsWith("P"))
                        Tipo = ItemTypeForConsumer.Produto;
                    else if (split[0].StartsWith("T"))
                        Tipo = ItemTypeForConsumer.Turno;
                }
            }
            else
            {
                IsApi = true;
                CodigoPK = split[1].RetornarApenasNumeros().ToInt32OrNull();
                // Only the second segment decides the type; later segments are not read.
                // Two-letter prefixes are tested before C, P and T because PD, TP, CI and CO start
                // with those letters: "15-PD15" must reach ProdutoDetalhe, not Produto.
                if (split[1].StartsWith("PD"))
                    Tipo = ItemTypeForConsumer.ProdutoDetalhe;
                else if (split[1].StartsWith("TP"))
                    Tipo = ItemTypeForConsumer.TurnoPedido;
                else if (split[1].StartsWith("CI"))
                    Tipo = ItemTypeForConsumer.ComboItem;
                else if (split[1].StartsWith("CO"))
                    Tipo = ItemTypeForConsumer.ComboOpcao;
                else if (split[1].StartsWith("WP"))
                    Tipo = ItemTypeForConsumer.WebPedido;
                else if (split[1].StartsWith("WO"))
                    Tipo = ItemTypeForConsumer.WebOpcao;
                else if (split[1].StartsWith("C"))
                    Tipo = ItemTypeForConsumer.Combo;
                else if (split[1].StartsWith("P"))
                    Tipo = ItemTypeForConsumer.Produto;
                else if (split[1].StartsWith("T"))
                    Tipo = ItemTypeForConsumer.Turno;
            }



        }
        /// <summary>
        /// Builds a converter from parts, for writing a code with ToString; ExternalCodeLegado
        /// stays null and isApi defaults to true.
        /// </summary>
        public ExternalCodeConverter(ItemTypeForConsumer tipo, int? codigoPK, int? codigoProdutoDetalhe = null, bool isApi = true)
        {
            Tipo = tipo;
            CodigoPK = codigoPK;
            CodigoProdutoDetalhe = codigoProdutoDetalhe;
            IsApi = isApi;
        }
        public string ExternalCodeLegado { get; }
        public int? CodigoProdutoDetalhe { get; }
        public int? CodigoPK { get; }
        public ItemTypeForConsumer Tipo { get; }
        public bool IsApi { get; }


        public override string ToString()
        {
            // A null CodigoPK or CodigoProdutoDetalhe interpolates as an empty string, so Produto
            // with no key writes "P"; any Tipo without a case writes the literal
            // ExternalCodeDesconhecido.
            if (!IsApi)
            {
                switch (Tipo)
                {
                    case ItemTypeForConsumer.Produto:
                        return $"P{CodigoPK}";


                    case ItemTypeForConsumer.ProdutoDetalhe:
                        return $"{CodigoProdutoDetalhe}";


                    case ItemTypeForConsumer.Turno:
                        return $"T{CodigoPK}";

                    default:
                        return "ExternalCodeDesconhecido";
                }
            }
            else
            {
                // API codes mostly repeat prefix and key on both sides of the dash: Produto with
                // CodigoPK 7 writes "P7-P7".
                switch (Tipo)
                {
                    case ItemTypeForConsumer.Combo:
                        return $"C{CodigoPK}-C{CodigoPK}";


                    case ItemTypeForConsumer.Produto:
                        return $"P{CodigoPK}-P{CodigoPK}";

                    case ItemTypeForConsumer.ProdutoDetalhe:
                        return $"{CodigoProdutoDetalhe}-PD{CodigoPK}";


                    case ItemTypeForConsumer.Turno:
                        return $"T{CodigoPK}-T{CodigoPK}";


                    case ItemTypeForConsumer.TurnoPedido:
                        return $"TP{CodigoPK}-TP{CodigoPK}";


                    case ItemTypeForConsumer.ComboItem:
                        return $"CI{CodigoPK}-CI{CodigoPK}";


                    // ComboOpcao writes four segments: detail code 4 and key 9 give
                    // "4-CO-CI9-PD4".
                    case ItemTypeForConsumer.ComboOpcao:
                        return $"{CodigoProdutoDetalhe}-CO-CI{CodigoPK}-PD{CodigoProdutoDetalhe}";


                    case ItemTypeForConsumer.WebPedido:
                        return $"WP{CodigoPK}-WP{CodigoPK}";

                    case ItemTypeForConsumer.WebOpcao:
                        // WebOpcao leads with the detail code when present: detail 4 and key 9
                        // give "4-WO9"; with no detail code it gives "WO9-WO9".
                        return $"{(CodigoProdutoDetalhe != null ? CodigoProdutoDetalhe.ToString() : $"WO{CodigoPK}")}-WO{CodigoPK}";

                    default:
                        return "ExternalCodeDesconhecido";
                }
            }
        }
    }
}
