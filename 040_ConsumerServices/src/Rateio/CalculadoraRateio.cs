/*
 * Distributes a surcharge (acréscimo) and a discount (desconto) over a list of items in proportion
 * to each item's gross value, giving each item a net value. Calcular drives the flow: Validar
 * checks the parameters, then either a plain copy of the items or CalcularRateioCompleto runs. Any
 * amount the proportional pass leaves unassigned is then placed on items by AjustarRateioAcrescimo
 * and AjustarRateioDebito, and ValidarCalculo checks the sums. The adjust methods change the
 * ItemRateado objects in place, so the list they return and the result's list hold the same item
 * objects. Rule failures travel as RuleValidationException or ResponseException and end as a
 * failed ListResponse.
 */
namespace Consumer.Services.Rateio
{
    using Consumer.CommonObjects;
    using Consumer.CommonObjects.Logging;
    using Consumer.CommonObjects.Responses;
    using Consumer.Utils.Extensions.Logging;
    using Consumer.Utils.Extensions.Responses;
    using CALVONO.Common;
    using CALVONO.Common.Extensions;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class CalculadoraRateio<T>
    {
        private readonly CalculadoraRateioParam<T> param;
        /// <summary>
        /// May be null; EscreverLog then writes nothing.
        /// </summary>
        private readonly ILogger logger;

        public CalculadoraRateio(ILogger logger, CalculadoraRateioParam<T> p)
        {
            this.logger = logger;
            this.param = p;
        }

        private void EscreverLog(string conteudo)
        {
            this.logger?.WriteInfo(conteudo);
        }

        /// <summary>
        /// Logs one line per item: id, gross value, surcharge share, discount share (0 when null)
        /// and net value.
        /// </summary>
        private void ExibirItem(ItemRateado<T> item)
        {
            string conteudo = string.Format("{0}: {1} {2} {3} {4} ",
                item.Id,
                item.ValorBruto,
                item.ValorRateioAcrescimo.GetValueOrDefault(),
                item.ValorRateioDesconto.GetValueOrDefault(),
                item.ValorLiquido
            );
            EscreverLog(conteudo);
        }

        /// <summary>
        /// Logs the parameter totals, then every item, then the sum of each column, so the sums can
        /// be compared with the totals. A null list, as when Calcular fails before any item is
        /// produced, logs only a notice.
        /// </summary>
        private void ExibirResumo(IEnumerable<ItemRateado<T>> itens)
        {
            this.EscreverLog("\n\t -- Resumo -- ");
            this.EscreverLog(string.Format("{0}: {1}", nameof(this.param.ValorBase), this.param.ValorBase));
            this.EscreverLog(string.Format("{0}: {1}", nameof(this.param.ValorAcrescimo), this.param.ValorAcrescimo));
            this.EscreverLog(string.Format("{0}: {1}", nameof(this.param.ValorDesconto), this.param.ValorDesconto));
            this.EscreverLog(string.Format("{0}: {1}", nameof(this.param.ValorFinal), this.param.ValorFinal));

            if (itens != null)
            {
                EscreverLog("{");
                foreach (var item in itens)
                {
                    this.ExibirItem(item);
                }
                EscreverLog("}");

                var somaValorBase = itens.Sum(r => r.ValorBruto);
                var somaRateioAcrescimo = itens.Sum(r => r.ValorRateioAcrescimo.GetValueOrDefault());
                var somaRateioDesconto = itens.Sum(r => r.ValorRateioDesconto.GetValueOrDefault());
                var somaValorLiquido = itens.Sum(r => r.ValorLiquido);

                this.EscreverLog(string.Format("Soma {0}: {1}", nameof(this.param.ValorBase), somaValorBase));
                this.EscreverLog(string.Format("Soma {0}: {1}", nameof(this.param.ValorAcrescimo), somaRateioAcrescimo));
                this.EscreverLog(string.Format("Soma {0}: {1}", nameof(this.param.ValorDesconto), somaRateioDesconto));
                this.EscreverLog(string.Format("Soma {0}: {1}", nameof(this.param.ValorFinal), somaValorLiquido));
            }
            else
            {
                this.EscreverLog("Itens nulos!");
            }
        }

        /// <summary>
        /// Itens must be non-null. The first three checks exclude each other, but the sum check
        /// below always runs, and when it fails its message replaces any earlier failure message.
        /// </summary>
        private ExecutionResponse Validar()
        {
            ExecutionResponse response = null;

            EscreverLog("Validar");

            if (this.param.Itens.Count == 0)
            {
                response = new ExecutionResponse(false, $"Não existem itens para calcular o rateio.");
            }
            else if (this.param.ValorFinal == 0)
            {
                response = new ExecutionResponse(false, $"O valor para rateio é igual a zero.");
            }
            else if ((this.param.ValorFinal / this.param.Itens.Count) < this.param.ValorMinimoItem)
            {
                response = new ExecutionResponse(
                    false, 
                    $"O valor mínimo de cada item deve ser {this.param.ValorMinimoItem.ConverterComCasasDecimaisBr()}.");
            }

            // Null surcharge, discount and Deson count as zero. Example: base 100, tip 10,
            // surcharge 5, discount 15 and no Deson give 100, which must equal ValorFinal exactly.
            var valorAcrescimo = this.param.ValorAcrescimo ?? 0;
            var valorDesconto = this.param.ValorDesconto ?? 0;
            decimal? valorCalculado = this.param.ValorBase + this.param.ValorGorjetaItem + valorAcrescimo - valorDesconto;
            valorCalculado = this.param.ValorDescontoIcmsDeson != null ? valorCalculado - this.param.ValorDescontoIcmsDeson.GetValueOrDefault() : valorCalculado;

            if (valorCalculado != this.param.ValorFinal)
            {
                response = new ExecutionResponse(false, $"Os valores não coincidem: {this.param.ValorBase.ConverterComCasasDecimaisBr()} + {this.param.ValorGorjetaItem.ConverterComCasasDecimaisBr()} + {valorAcrescimo.ConverterComCasasDecimaisBr()} - {valorDesconto.ConverterComCasasDecimaisBr()} - {this.param.ValorDescontoIcmsDeson.ToDecimal().ConverterComCasasDecimaisBr()} <> {this.param.ValorFinal.ConverterComCasasDecimaisBr()}.");
            }

            if (response == null)
            {
                response = new ExecutionResponse(true, "Validação realizada com sucesso");
            }

            return response;
        }

        private decimal CalcularValorLiquido(decimal valorBruto, decimal valorAcrescimo, decimal valorDesconto)
        {
            return valorBruto + valorAcrescimo - valorDesconto;
        }

        /// <summary>
        /// Used when there is neither a surcharge nor a discount: each item's net value is its
        /// gross value and no shares are set.
        /// </summary>
        private IEnumerable<ItemRateado<T>> CalcularRateioSimples()
        {
            var itensRateado = new List<ItemRateado<T>>();

            EscreverLog("CalcularRateioSimples");

            foreach (var itemValor in this.param.Itens)
            {
                var itemRateado = itemValor.MapObject<ItemRateado<T>>();
                itemRateado.ValorLiquido = this.CalcularValorLiquido(itemValor.ValorBruto, 0, 0);

                itensRateado.Add(itemRateado);
            }            

            return itensRateado;
        }

        /// <summary>
        /// Items are handled from the smallest to the largest gross value. Each item gets total ×
        /// gross / ValorBase, cut to two decimals and floored at zero. Example: with base 30, items
        /// 10 and 20 and surcharge 3, the first item gets 1.00 and the second, as the last, gets 3
        /// − 1 = 2.00. Discount cents lost to the cut are not given to the last item; they are left
        /// for AjustarRateioDebito.
        /// </summary>
        private ResultadoRateio<T> CalcularRateioCompleto()
        {
            var resultado = new ResultadoRateio<T>();

            ItemRateado<T> itemRateado;

            var count = 0;
            var isUltimoItem = false;
            var descontarIgualmenteDoAcrescimoProRateado = false;

            var rateioAcrescimo = 0.00M;
            var rateioDesconto = 0.00M;
            var valorLiquido = 0.00M;
            var totalAcrescimo = 0.00M;
            var totalDesconto = 0.00M;

            EscreverLog("CalcularRateioCompleto");

            totalAcrescimo = this.param.CalcularAcrescimo();
            totalDesconto = this.param.CalcularDesconto();

            foreach (var itemValor in this.param.Itens.OrderBy(r => r.ValorBruto))
            {
                count++;
                rateioAcrescimo = 0.00M;
                rateioDesconto = 0.00M;

                // A ValorBase of zero makes this division throw DivideByZeroException, which ends
                // in Calcular's general catch.
                rateioAcrescimo = (totalAcrescimo / this.param.ValorBase) * itemValor.ValorBruto;
                rateioDesconto = (totalDesconto / this.param.ValorBase) * itemValor.ValorBruto;

                rateioAcrescimo = FormatacaoHelper.Truncar(rateioAcrescimo, 2);
                rateioDesconto = FormatacaoHelper.Truncar(rateioDesconto, 2);

                rateioAcrescimo = rateioAcrescimo > 0 ? rateioAcrescimo : 0;
                rateioDesconto = rateioDesconto > 0 ? rateioDesconto : 0;

                isUltimoItem = false;

                // The item takes exactly what is left of the surcharge when it is the final item
                // or when its share would push the running sum past the total. Once an item has
                // done so, the sum equals the total, so any later items get zero.
                if ((rateioAcrescimo + resultado.SomaRateioAcrescimo) > totalAcrescimo)
                {
                    isUltimoItem = true;
                }
                else if (count == this.param.Itens.Count)
                {
                    isUltimoItem = true;
                }

                descontarIgualmenteDoAcrescimoProRateado = false;

                // The discount remainder is assigned only on overshoot and never because the item
                // is the last one.
                if ((rateioDesconto + resultado.SomaRateioDesconto) > totalDesconto)
                {
                    descontarIgualmenteDoAcrescimoProRateado = true;
                }

                if (isUltimoItem)
                {
                    rateioAcrescimo = totalAcrescimo - resultado.SomaRateioAcrescimo;
                }

                if (descontarIgualmenteDoAcrescimoProRateado)
                {
                    rateioDesconto = totalDesconto - resultado.SomaRateioDesconto;
                }

                valorLiquido = this.CalcularValorLiquido(itemValor.ValorBruto, rateioAcrescimo, rateioDesconto);

                // An item whose net value would drop to zero or below keeps its gross value and
                // gets no shares. The amount it would have taken stays out of the sums and is
                // picked up by the adjust steps in Calcular.
                if (valorLiquido <= 0)
                {
                    rateioAcrescimo = 0;
                    rateioDesconto = 0;
                    valorLiquido = itemValor.ValorBruto;
                }

                itemRateado = itemValor.MapObject<ItemRateado<T>>();
                itemRateado.ValorLiquido = valorLiquido;
                // Shares of zero are stored as null, so readers use GetValueOrDefault.
                itemRateado.ValorRateioAcrescimo = null;
                itemRateado.ValorRateioDesconto = null;

                if (rateioAcrescimo > 0)
                {
                    itemRateado.ValorRateioAcrescimo = rateioAcrescimo;
                }

                if (rateioDesconto > 0)
                {
                    itemRateado.ValorRateioDesconto = rateioDesconto;
                }

                resultado.ItensRateados.Add(itemRateado);

                // These running sums are what Calcular subtracts from the totals to find the
                // amounts still unassigned.
                resultado.SomaValorLiquido += valorLiquido;
                resultado.SomaRateioAcrescimo += rateioAcrescimo;
                resultado.SomaRateioDesconto += rateioDesconto;

                if (this.param.ExibirItens)
                {
                    this.ExibirItem(itemRateado);
                }
            }

            return resultado;
        }

        /// <summary>
        /// Puts the whole leftover surcharge on the item with the highest net value, which is the
        /// first one in list order when values tie, and changes that object in place. A negative
        /// difference, or a resulting net value below ValorMinimoItem, throws
        /// RuleValidationException, which Calcular turns into a failed response.
        /// </summary>
        private IEnumerable<ItemRateado<T>> AjustarRateioAcrescimo(IEnumerable<ItemRateado<T>> itens, decimal diferenca)
        {
            var listItens = itens.ToList();
            var rateioAcrescimo = 0.00M;
            var rateioDesconto = 0.00M;
            var valorLiquido = 0.00M;

            EscreverLog("AjustarRateioAcrescimo");

            if (diferenca < 0)
            {
                throw new RuleValidationException("Ocorreu um erro ao calcular o rateio do acréscimo. Por favor, entre em contato com o suporte.");
            }
            var itemRateado = listItens.OrderByDescending(r => r.ValorLiquido).First();

            rateioAcrescimo = itemRateado.ValorRateioAcrescimo.GetValueOrDefault() + diferenca;
            rateioDesconto = itemRateado.ValorRateioDesconto.GetValueOrDefault();
            valorLiquido = this.CalcularValorLiquido(itemRateado.ValorBruto, rateioAcrescimo, rateioDesconto);

            if (valorLiquido < this.param.ValorMinimoItem)
            {
                throw new RuleValidationException("O cálculo do valor líquido retornou um valor incorreto.");
            }

            itemRateado.ValorRateioAcrescimo = rateioAcrescimo;
            itemRateado.ValorLiquido = valorLiquido;

            if (this.param.ExibirItens)
            {
                ExibirItem(itemRateado);
            }

            return listItens;
        }

        /// <summary>
        /// Spreads the leftover discount over the items from the highest to the lowest net value,
        /// in an order fixed when the loop starts. Each item gets as much as it can take without
        /// its net value dropping below ValorMinimoItem. Example: a difference of 0.02 over nets
        /// 5.00 and 1.00 goes entirely to the first item, which becomes 4.98, and the next pass
        /// stops because nothing remains.
        /// </summary>
        private IEnumerable<ItemRateado<T>> AjustarRateioDebito(IEnumerable<ItemRateado<T>> itens, decimal diferenca)
        {
            var listItens = itens.ToList();
            var rateioAcrescimo = 0.00M;
            var rateioDesconto = 0.00M;
            var valorLiquido = 0.00M;

            var diferencaDesconto = 0.00M;
            var diferencaRateadaNoLoop = 0.00M;
            var somaDiferencaRateadaNoLoop = 0.00M;

            EscreverLog("AjustarRateioDebito");

            if (diferenca < 0)
            {
                throw new RuleValidationException("Ocorreu um erro ao calcular o rateio do desconto. Por favor, entre em contato com o suporte.");
            }

            foreach (var itemRateado in listItens.OrderByDescending(r => r.ValorLiquido))
            {
                diferencaDesconto = 0.00M;
                // The amount still to place: the difference minus what earlier items took.
                diferencaRateadaNoLoop = diferenca - somaDiferencaRateadaNoLoop;
                if (diferencaRateadaNoLoop == 0)
                {
                    break;
                }

                // Se o item foi ajustado para ter exatamente o 'ValorMinimoItem' para gerar o cálculo
                // do rateio do desconto, não dá pra continuar com o ajuste.
                if (itemRateado.ValorLiquido == this.param.ValorMinimoItem)
                {
                    // Items come in descending order, so the ones after this item hold no more
                    // than the minimum and could take nothing either.
                    break;
                }

                rateioAcrescimo = itemRateado.ValorRateioAcrescimo.GetValueOrDefault();
                rateioDesconto = itemRateado.ValorRateioDesconto.GetValueOrDefault();
                
                var valorDescontado = itemRateado.ValorLiquido - diferencaRateadaNoLoop;

                // An item that would fall below the minimum takes only the part of the difference
                // that brings it down to the minimum.
                if (valorDescontado >= this.param.ValorMinimoItem)
                {
                    diferencaDesconto = diferencaRateadaNoLoop;
                }
                else if (itemRateado.ValorLiquido > this.param.ValorMinimoItem)
                {
                    diferencaDesconto = itemRateado.ValorLiquido - this.param.ValorMinimoItem;
                }

                // An item already below the minimum can take nothing and is skipped.
                if (diferencaDesconto == 0) { continue; }

                rateioDesconto += diferencaDesconto;

                // The net value is recomputed from the gross value and both shares rather than
                // from the stored net, so it always matches the shares.
                valorLiquido = this.CalcularValorLiquido(itemRateado.ValorBruto, rateioAcrescimo, rateioDesconto);

                // Se todos esses cálculos, retornar um valor abaixo do esperado, precisa ser tratado.
                if (valorLiquido < this.param.ValorMinimoItem)
                {
                    throw new RuleValidationException("O cálculo do valor líquido retornou um valor incorreto.");
                }

                itemRateado.ValorRateioDesconto = rateioDesconto;
                itemRateado.ValorLiquido = valorLiquido;
                somaDiferencaRateadaNoLoop += diferencaDesconto;

                if (this.param.ExibirItens)
                {
                    ExibirItem(itemRateado);
                }
            }

            // Deve ser sempre igual a diferença enviada pro método.
            if (somaDiferencaRateadaNoLoop != diferenca)
            {
                // Example: a difference of 0.05 over nets 0.03 and 0.02 with minimum 0.01. The
                // items take 0.02 and 0.01, so 0.02 stays unplaced and this throws.
                throw new RuleValidationException("Ocorreu um erro ao ajustar o rateio do desconto. Por favor, entre em contato com o suporte.");
            }

            return listItens;
        }

        /// <summary>
        /// Recomputes the three sums from the items. The surcharge and discount sums must match the
        /// totals, and the net sum must equal ValorFinal minus the tip, because the tip enters
        /// ValorFinal but is never split over the items. On a mismatch it logs the parameter values
        /// beside the sums. An exception while summing becomes a failed response instead of
        /// propagating.
        /// </summary>
        private IExecutionResponse ValidarCalculo(IEnumerable<ItemRateado<T>> itens)
        {
            IExecutionResponse response = null;
            var somaRateioAcrescimo = 0.00M;
            var somaRateioDesconto = 0.00M;
            var somaValorLiquido = 0.00M;

            EscreverLog("ValidarCalculo");

            try
            {
                somaRateioAcrescimo = itens.Sum(r => r.ValorRateioAcrescimo.GetValueOrDefault());
                somaRateioDesconto = itens.Sum(r => r.ValorRateioDesconto.GetValueOrDefault());
                somaValorLiquido = itens.Sum(r => r.ValorLiquido);

                var totalAcrescimo = this.param.CalcularAcrescimo();
                var totalDesconto = this.param.CalcularDesconto();

                if (somaRateioAcrescimo != totalAcrescimo ||
                    somaRateioDesconto != totalDesconto ||
                    somaValorLiquido != (this.param.ValorFinal - this.param.ValorGorjetaItem))
                {
                    this.EscreverLog("  -- Resumo cálculo -- ");

                    var conteudo = string.Format("{0}: {1} {2}", nameof(this.param.ValorAcrescimo), this.param.ValorAcrescimo, somaRateioAcrescimo);
                    EscreverLog(conteudo);
                    conteudo = string.Format("{0}: {1} {2}", nameof(this.param.ValorDesconto), this.param.ValorDesconto, somaRateioDesconto);
                    EscreverLog(conteudo);
                    conteudo = string.Format("{0}: {1} {2}", nameof(this.param.ValorFinal), this.param.ValorFinal, somaValorLiquido);
                    EscreverLog(conteudo);

                    conteudo = string.Format("{0}: {1}", nameof(this.param.ValorGorjetaItem), this.param.ValorGorjetaItem);
                    EscreverLog(conteudo);

                    response = new ExecutionResponse(false, "O cálculo do rateio não confere. Por favor, entre em contato com o suporte.");
                }
                else
                {
                    response = new ExecutionResponse(true, "Cálculo validado com sucesso!");
                }
            }
            catch (Exception ex)
            {
                response = new ExecutionResponse(ex);
            }

            return response;
        }

        public ListResponse<ItemRateado<T>> Calcular()
        {
            ListResponse<ItemRateado<T>> response;
            IEnumerable<ItemRateado<T>> itensRateado = null;
            IExecutionResponse responseValidarCalculo;
            var desejaCalcularRateioCompleto = false;
            var isCalularAcrescimoDescontoDiferenca = false;

            EscreverLog("Calcular");

            // Validar runs outside the try block, so a null Itens throws to the caller instead of
            // returning a failed response.
            var responseValidacao = this.Validar();
            if (!responseValidacao.Success)
            {
                return responseValidacao.ToListResponse<ItemRateado<T>>();
            }

            // A null or non-positive value compares as false here, so when neither the surcharge
            // nor the discount is positive, the simple path is chosen.
            if (this.param.ValorAcrescimo > 0 || this.param.ValorDesconto > 0)
            {
                desejaCalcularRateioCompleto = true;
            }

            try
            {
                if (!desejaCalcularRateioCompleto)
                {
                    // The simple path returns here, so neither ValidarCalculo nor ExibirResumo
                    // runs for it.
                    itensRateado = this.CalcularRateioSimples();
                    response = new ListResponse<ItemRateado<T>>(itensRateado);
                    return response;
                }


                var resultado = this.CalcularRateioCompleto();
                itensRateado = resultado.ItensRateados;

                var somaAcrescimo = this.param.CalcularAcrescimo();
                var somaDesconto = this.param.CalcularDesconto();
                // A positive difference means the proportional pass fell short, through truncation
                // or items that had their shares zeroed.
                var diferencaAcrescimo = somaAcrescimo - resultado.SomaRateioAcrescimo;

                if (diferencaAcrescimo != 0)
                {
                    isCalularAcrescimoDescontoDiferenca = true;

                    this.EscreverLog($"Diferença acréscimo: {diferencaAcrescimo}");

                    itensRateado = this.AjustarRateioAcrescimo(itensRateado, diferencaAcrescimo);
                }
                var diferencaDesconto = somaDesconto - resultado.SomaRateioDesconto;

                if (diferencaDesconto != 0)
                {
                    isCalularAcrescimoDescontoDiferenca = true;

                    this.EscreverLog($"Diferença desconto: {diferencaDesconto}");

                    itensRateado = this.AjustarRateioDebito(itensRateado, diferencaDesconto);
                }

                // The sums are checked only after an adjustment; when the proportional pass was
                // exact, this check is skipped.
                if (isCalularAcrescimoDescontoDiferenca)
                {
                    responseValidarCalculo = this.ValidarCalculo(itensRateado);
                    if (!responseValidarCalculo.Success)
                    {
                        throw new ResponseException(responseValidarCalculo);
                    }
                }

                response = new ListResponse<ItemRateado<T>>(true, "Rateio realizado com sucesso!", itensRateado);
            }
            catch (RuleValidationException ex)
            {
                // Rule and response failures carry a user message and become a plain failed
                // response; any other exception is wrapped whole below.
                response = new ListResponse<ItemRateado<T>>(false, ex.Message);
            }
            catch (ResponseException ex)
            {
                response = new ListResponse<ItemRateado<T>>(false, ex.Message);
            }
            catch (Exception ex)
            {
                response = new ListResponse<ItemRateado<T>>(ex);
            }

            // itensRateado is still null if the failure came before CalcularRateioCompleto
            // returned; ExibirResumo then logs only its notice.
            if (this.param.ExibirItens)
            {
                ExibirResumo(itensRateado);
            }

            return response;
        }
    }
}
