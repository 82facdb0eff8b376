/*
 * Computes card and boleto payment figures: how many installments a total allows, the processing
 * fee, and the date the money is credited. The installment count comes from dividing the total by
 * a minimum installment value, capping it at a maximum, then capping it again by the months
 * requested. Fees and credit dates branch on an integer payment-method code, and credit also
 * branches on a brand code. Any method code other than 1, 2 or 4 throws. A last helper prefixes a
 * brand name with an icon-font glyph.
 */
using System;

namespace CALVONO.Common {
    public class FinanceiroHelper {
        public const decimal PARCELA_MINIMA = 29m;
        public const int QTD_PARCELA_MAXIMA = 12;
        public const decimal DESCONTO_BOLETO = 10m;
        public const decimal PERCENTUAL_IMPOSTO = 15m;

        /// <summary>
        /// Example: 100 / 29 truncates to 3 installments. 20 / 29 truncates to 0 and is raised to
        /// 1. 400 / 29 gives 13, which is capped to 12.
        /// </summary>
        private static int GetQtdMaxParcelaPorValor(decimal valorTotal) {
            // Se atinge ou ultrapassa a quantidade máxima permitida pelo regulamento da Cielo
            if (Math.Truncate(valorTotal / PARCELA_MINIMA) >= QTD_PARCELA_MAXIMA) {
                return QTD_PARCELA_MAXIMA;
            } else {
                // Se permitir apenas uma parcela, o valor da parcela será igual ao valor total
                if (Math.Truncate(valorTotal / PARCELA_MINIMA) == 0) {
                    return 1;
                } else {
                    return (int)Math.Truncate(valorTotal / PARCELA_MINIMA);
                }
            }
        }

        public static int GetQtdParcela(int qtdMeses, decimal valorTotal) {
            int qtdMaxPorValor = GetQtdMaxParcelaPorValor(valorTotal);
            // Takes the smaller of the requested months and the value-based maximum. For example,
            // 6 months on 100 gives 3, while 2 months on 400 gives 2.
            return qtdMaxPorValor <= qtdMeses ? qtdMaxPorValor : qtdMeses;
        }

        public static decimal GetTarifa(int codigoMetodoPagamento, int codigoBandeira, int qtdParcelas, decimal valor) {
            // Se for Crédito, a tarifa varia de acordo com a qtd parcelas
            if (codigoMetodoPagamento == 1) {
                // a vista
                decimal tarifaTipVisaMasterElo = 0m;
                // The rate table depends on whether today, not the payment date, is past a fixed
                // cutoff. The same inputs can therefore give different fees depending on the day
                // this runs.
                if (DateTime.Today > new DateTime(2021, 06, 02)) {
                    // After the cutoff, brand codes 3 and 9 use one rate set and every other brand
                    // uses the next. The 2-3 and 4-6 bands carry the same rate in both sets.
                    if (codigoBandeira == 3 || codigoBandeira == 9) {
                        if (qtdParcelas == 1) {
                            tarifaTipVisaMasterElo = 2.10m;
                        }
                        // parcelado de 2 a 3 meses
                        else if (qtdParcelas <= 3) {
                            tarifaTipVisaMasterElo = 2.50m;
                        }
                        // parcelado de 4 a 6
                        else if (qtdParcelas <= 6) {
                            tarifaTipVisaMasterElo = 2.50m;
                        } else {
                            tarifaTipVisaMasterElo = 2.89m;
                        }
                    } else {
                        if (qtdParcelas == 1) {
                            tarifaTipVisaMasterElo = 2.05m;
                        }
                        // parcelado de 2 a 3 meses
                        else if (qtdParcelas <= 3) {
                            tarifaTipVisaMasterElo = 2.44m;
                        }
                        // parcelado de 4 a 6
                        else if (qtdParcelas <= 6) {
                            tarifaTipVisaMasterElo = 2.44m;
                        } else {
                            tarifaTipVisaMasterElo = 2.89m;
                        }
                    }
                } else {
                    if (qtdParcelas == 1) {
                        tarifaTipVisaMasterElo = 2.10m;
                    }
                    // parcelado de 2 a 3 meses
                    else if (qtdParcelas <= 3) {
                        tarifaTipVisaMasterElo = 2.60m;
                    }
                    // parcelado de 4 a 6
                    else if (qtdParcelas <= 6) {
                        tarifaTipVisaMasterElo = 2.60m;
                    } else {
                        tarifaTipVisaMasterElo = 3.00m;
                    }
                }
                // Calcula a tarifa com a porcentagem retornada
                return Math.Round(valor * tarifaTipVisaMasterElo / 100, 2, MidpointRounding.AwayFromZero);
            }
            // Se for Débito, a tarifa será fixo de 2.10
            else if (codigoMetodoPagamento == 2) {
                // This is a fixed amount, not a percentage, so valor plays no part here.
                return 2.10m;
            }
            // Se for Boleto, aplica 0,99% de tarifa
            else if (codigoMetodoPagamento == 4) {
                var percentual = 0.99m;
                // Example: 1000 at 0.99 percent gives 9.90.
                return Math.Round(valor * percentual / 100, 2, MidpointRounding.AwayFromZero);
            }

            throw new Exception($"Tarifa não definida para Método de Pagamento {codigoMetodoPagamento}.");
        }

        public static DateTime GetDataCredito(DateTime dataPagamento, int codigoMetodoPagamento, int codigoBandeira, int qtdTotalParcela, int numeroParcela) {
            int diasPadrao = 31;

            DateTime dataRetorno = dataPagamento;

            // For credit, installment n is credited 31 days after a base date shifted by n-1
            // periods. Brands 2 and 9 step 30 days, so installment 3 lands 91 days out. Other
            // brands step calendar months, so installment 3 uses AddMonths(2) and then 31 days.
            if (codigoMetodoPagamento == 1) {
                switch (codigoBandeira) {
                    case 2: // American Express -> D+30
                    case 9: // Diners -> D+30
                        dataRetorno = dataPagamento.AddDays(30 * (numeroParcela - 1)).AddDays(diasPadrao);
                        break;
                    default:
                        dataRetorno = dataPagamento.AddMonths(numeroParcela - 1).AddDays(diasPadrao);
                        break;
                }
            } else {
                if (codigoMetodoPagamento == 2) {
                    dataRetorno = dataPagamento;
                } else if (codigoMetodoPagamento == 4) {
                    dataRetorno = dataPagamento.AddDays(1);
                } else {
                    throw new Exception($"Data de Crédito não definida para Método de Pagamento {codigoMetodoPagamento}.");
                }
            }
            // The date from every branch passes through Helper.NextWorkDay before it is returned.
            return Helper.NextWorkDay(dataRetorno);
        }

        /// <summary>
        /// Matching is exact and case-sensitive, and any other text, including null, gets the
        /// default glyph. The glyph is always followed by a space and the name.
        /// </summary>
        public static string GetBandeiraComFontIcon(string bandeira) {
            switch (bandeira) {
                case "Visa":
                    return "\uF1F0 " + bandeira;
                case "Master":
                    return "\uF1F1 " + bandeira;
                case "Amex":
                    return "\uF1F3 " + bandeira;
                case "Diners":
                    return "\uF24C " + bandeira;
                case "JCB":
                    return "\uF24B " + bandeira;
                case "Discover":
                    return "\uF1F2 " + bandeira;
                default:
                    return "\uF283 " + bandeira;
            }
        }
    }
}
