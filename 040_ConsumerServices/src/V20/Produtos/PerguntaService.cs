/*
 * Serves the questions and options of a product wizard. It lists the question codes for a product
 * detail, loads a question with its answer type and instruction text, lists options with price
 * text, and validates chosen answers against the question's limits and each option's limit. All
 * data is read through the Options.Unit repositories. Every public method catches exceptions and
 * returns them inside its response object instead of throwing. ObterInstrucoesInternal is shared
 * by SelecionarPergunta and ObterInstrucoes, and ValidarPergunta calls ValidarOpcaoInternal once
 * per chosen answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.Common.Db;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions;
using Consumer.ServiceAbstractions.Services.Pedidos.WizardModels;
using Consumer.ServiceAbstractions.Services.Produtos;
using Consumer.ServiceAbstractions.Services.Produtos.PerguntaModels;
using Consumer.Utils.Extensions.Logging;

using CALVONO.Common;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Produtos
{
    public class PerguntaService : ServiceUnit, IPerguntaService
    {
        /// <summary>
        /// Builds the Portuguese instruction text from two pairs of limits, where zero means unset.
        /// QTDRESPOSTASMIN and QTDRESPOSTASMAX limit how many answers are chosen, and QTDITENSMIN
        /// and QTDITENSMAX limit the total quantity. It takes one of three branches: no answer
        /// minimum, an answer minimum different from the maximum, or equal ones.
        /// </summary>
        private string ObterInstrucoesInternal(WIZARDPERGUNTAS pergunta)
        {
            var r = "";

            // Both suffixes are "(Opcional)" only when both minimums are zero. Otherwise minimo
            // states the answer minimum and minimoItens the quantity minimum; for example, an
            // answer minimum of 2 gives "(mínimo 2 obrigatório)".
            var minimo = pergunta.QTDRESPOSTASMIN == 0 && pergunta.QTDITENSMIN == 0 ? "(Opcional)" : string.Format("(mínimo {0} obrigatório)", pergunta.QTDRESPOSTASMIN);
            var minimoItens = pergunta.QTDRESPOSTASMIN == 0 && pergunta.QTDITENSMIN == 0 ? "(Opcional)" : string.Format("(mínimo {0} obrigatório)", pergunta.QTDITENSMIN);

            // The singular or plural noun for each limit stays empty when that limit is zero.
            var categoriaMin = string.Empty;
            if (pergunta.QTDRESPOSTASMIN > 0)
            {
                categoriaMin = pergunta.QTDRESPOSTASMIN == 1 ? "item" : "itens";
            }

            var categoriaMax = string.Empty;
            if (pergunta.QTDRESPOSTASMAX > 0)
            {
                categoriaMax = pergunta.QTDRESPOSTASMAX == 1 ? "item" : "itens";
            }

            // No answer minimum: with no maximums either, the text is just "(Opcional)"; otherwise
            // it states the answer maximum when set, e.g. max 3 gives "(Opcional) Escolha no máximo 3
            // itens".
            if (pergunta.QTDRESPOSTASMIN == 0)
            {
                if (pergunta.QTDRESPOSTASMAX == 0 && pergunta.QTDITENSMAX == 0)
                {
                    return minimo;
                }

                r = pergunta.QTDRESPOSTASMAX > 0 ? string.Format("{0} Escolha no máximo {1} {2}", minimo, pergunta.QTDRESPOSTASMAX, pergunta.QTDRESPOSTASMAX > 1 ? "itens" : "item") : minimo;
                // The quantity maximum is joined with " e defina" after an answer-maximum
                // sentence, and with " Defina" otherwise. For example, quantity max 5 with no
                // other limits gives "(Opcional) Defina no máximo 5 quantidades.".
                if (pergunta.QTDITENSMAX > 0)
                {
                    r += string.Format(pergunta.QTDRESPOSTASMAX > 0 ? " e defina no máximo {0} {1}." : " Defina no máximo {0} {1}.", pergunta.QTDITENSMAX, pergunta.QTDITENSMAX > 1 ? "quantidades" : "quantidade");
                }
            }
            else if (pergunta.QTDRESPOSTASMIN != pergunta.QTDRESPOSTASMAX)
            {
                // Example: answer min 1 and max 3 give "Escolha de 1 a 3 itens (mínimo 1
                // obrigatório)". Min 2 with no max gives "Escolha 2 itens ou mais (mínimo 2
                // obrigatório)".
                r = pergunta.QTDRESPOSTASMAX > 0
                    ? string.Format("Escolha de {0} a {1} {2} {3}", pergunta.QTDRESPOSTASMIN, pergunta.QTDRESPOSTASMAX, categoriaMax, minimo)
                    : string.Format("Escolha {0} {1} ou mais {2}", pergunta.QTDRESPOSTASMIN, categoriaMin, minimo);
                // Equal quantity minimum and maximum is phrased as an exact total; different ones
                // as a range, or as "N or more" when no quantity maximum is set. No quantity text is
                // added when the quantity minimum is zero.
                if (pergunta.QTDITENSMIN > 0 && pergunta.QTDITENSMIN == pergunta.QTDITENSMAX)
                {
                    r += string.Format(" e defina um total de {0} {1}.", pergunta.QTDITENSMIN, pergunta.QTDITENSMIN > 1 ? "quantidades obrigatórias" : "quantidade obrigatória");
                }
                if (pergunta.QTDITENSMIN > 0 && pergunta.QTDITENSMIN != pergunta.QTDITENSMAX)
                {
                    // Inside this block QTDITENSMIN is at least 1, so the range form always says
                    // "quantidades". For example, 2 to 6 appends " e defina um total de 2 a 6
                    // quantidades (mínimo 2 obrigatório)".
                    r += pergunta.QTDITENSMAX > 0
                        ? string.Format(" e defina um total de {0} a {1} {2} {3}", pergunta.QTDITENSMIN, pergunta.QTDITENSMAX, pergunta.QTDITENSMIN >= 1 ? "quantidades" : "quantidade", minimoItens)
                        : string.Format(" e defina um total de {0} {1} ou mais {2}", pergunta.QTDITENSMIN, pergunta.QTDITENSMIN > 1 ? "quantidades" : "quantidade", minimoItens);
                }
            }
            else
            {
                // Here the answer minimum equals the maximum and is nonzero, so the text asks for
                // an exact count. For example, 2 gives "Escolha 2 itens obrigatórios".
                r = string.Format("Escolha {0} {1} {2}", pergunta.QTDRESPOSTASMIN, categoriaMin, pergunta.QTDRESPOSTASMIN > 1 ? "obrigatórios" : "obrigatório");
                // The quantity wording follows the same rules as the range branch above.
                if (pergunta.QTDITENSMIN > 0 && pergunta.QTDITENSMIN == pergunta.QTDITENSMAX)
                {
                    r += string.Format(" e defina um total de {0} {1}.", pergunta.QTDITENSMIN, pergunta.QTDITENSMIN > 1 ? "quantidades obrigatórias" : "quantidade obrigatória");
                }
                if (pergunta.QTDITENSMIN > 0 && pergunta.QTDITENSMIN != pergunta.QTDITENSMAX)
                {
                    r += pergunta.QTDITENSMAX > 0
                        ? string.Format(" e defina um total de {0} a {1} {2} {3}", pergunta.QTDITENSMIN, pergunta.QTDITENSMAX, pergunta.QTDITENSMIN >= 1 ? "quantidades" : "quantidade", minimoItens)
                        : string.Format(" e defina um total de {0} {1} ou mais {2}", pergunta.QTDITENSMIN, pergunta.QTDITENSMIN > 1 ? "quantidades" : "quantidade", minimoItens);
                }
            }


            return r;
        }
        /// <summary>
        /// Returns question codes in ORDEM order, one per WIZARD row that passes the filter.
        /// </summary>
        public ListResponse<int> SelecionarCodigoPerguntas(int codProdutoDetalhe)
        {
            try
            {
                // A row is kept only if it and its question are not deleted. The question also
                // needs at least one non-deleted option that is either free text or points to a
                // product detail with no DATAPAUSADO.
                var select = new EFSelectParam<WIZARD>()
                {
                    Filter = r => r.CODIGOPRODUTODETALHE == codProdutoDetalhe && r.DATADELETE == null && r.WIZARDPERGUNTAS.DATADELETE == null && r.WIZARDPERGUNTAS.WIZARDOPCOES.Any(x => x.DATADELETE == null && (x.CODIGOPRODUTODETALHE == null || x.PRODUTODETALHE.DATAPAUSADO == null)),
                    Order = r => r.OrderBy(s => s.ORDEM)
                };

                var codigos = new List<int>();
                foreach (var item in Options.Unit.Wizard.Select(select))
                {
                    codigos.Add(item.CODIGOWIZARDPERGUNTA);
                }
                return new ListResponse<int>(codigos);
            }
            catch (Exception ex)
            {
                // Any failure, including from the query, comes back inside the response rather
                // than being thrown.
                return new ListResponse<int>(ex);
            }
        }

        /// <summary>
        /// Decides the answer type from the single non-deleted option that FindFirst returns. With
        /// no option the type is TipoTexto, and an option without a product detail gives
        /// TipoNenhum. A common or size product gives TipoProduto, a Complemento gives TipoTamanho,
        /// and any other product type gives TipoTexto.
        /// </summary>
        private WizardTiposRespostas VerificarTipoResposta(int codPergunta)
        {
            var tipo = WizardTiposRespostas.TipoTexto;

            var filter = new EFFilterParam<WIZARDOPCOES>()
            {
                Filter = r => r.CODIGOWIZARDPERGUNTA == codPergunta && r.DATADELETE == null
            };

            var item = Options.Unit.WizardOpcao.FindFirst(filter);
            if (item != null)
            {
                if (item.CODIGOPRODUTODETALHE != null)
                {
                    if (item.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.ProdutoComum
                        || item.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.ProdutoTamanho)
                    {
                        tipo = WizardTiposRespostas.TipoProduto;
                    }
                    else if (item.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Complemento)
                    {
                        tipo = WizardTiposRespostas.TipoTamanho;
                    }
                    else
                    {
                        tipo = WizardTiposRespostas.TipoTexto;
                    }
                }
                else
                {
                    tipo = WizardTiposRespostas.TipoNenhum;
                }
            }

            return tipo;
        }

        /// <summary>
        /// Loads the question by key and returns its model with the answer type and instruction
        /// text added. Each of these is computed by a separate lookup.
        /// </summary>
        public SingleResponse<PerguntaModel> SelecionarPergunta(int codPergunta)
        {
            try
            {
                var pergunta = Options.Unit.WizardPergunta.Find(codPergunta);
                if (pergunta == null)
                {
                    // Thrown only to be caught below, so an unknown code reaches the caller as an
                    // error response.
                    throw new DBKeyNotFoundException(codPergunta.ToString());
                }

                var model = pergunta.Map();
                model.TipoResposta = VerificarTipoResposta(codPergunta);
                model.Instrucoes = ObterInstrucoesInternal(pergunta);

                return new SingleResponse<PerguntaModel>(model);
            }
            catch (Exception ex)
            {
                return new SingleResponse<PerguntaModel>(ex);
            }
        }

        /// <summary>
        /// Returns the mapped option, or an error response when the key is not found.
        /// </summary>
        public SingleResponse<PerguntaOpcaoModel> SelecionarOpcao(int codOpcao)
        {
            try
            {
                var opcao = Options.Unit.WizardOpcao.Find(codOpcao);
                if (opcao == null)
                {
                    throw new DBKeyNotFoundException(codOpcao.ToString());
                }

                return new SingleResponse<PerguntaOpcaoModel>(opcao.Map());
            }
            catch (Exception ex)
            {
                return new SingleResponse<PerguntaOpcaoModel>(ex);
            }
        }

        /// <summary>
        /// Lists the question's non-deleted options ordered by CODIGO. It fills in display text and
        /// prices, taking them from the linked product detail when there is one.
        /// </summary>
        public ListResponse<PerguntaOpcaoModel> ListarOpcoes(int codPergunta, WizardTiposRespostas tipoResposta)
        {
            try
            {

                var select = new EFSelectParam<WIZARDOPCOES>()
                {
                    Filter = r => r.CODIGOWIZARDPERGUNTA == codPergunta && r.DATADELETE == null,
                    Order = r => r.OrderBy(o => o.CODIGO)
                };

                // Only for product and size answers must the linked detail also be neither deleted
                // nor paused. Other types keep such options.
                if (tipoResposta == WizardTiposRespostas.TipoProduto || tipoResposta == WizardTiposRespostas.TipoTamanho)
                {
                    select.Filter = select.Filter.And(r => r.PRODUTODETALHE.DATADELETE == null && r.PRODUTODETALHE.DATAPAUSADO == null);
                }

                // The loop reads PRODUTODETALHE on each option, so the detail is loaded with the
                // query.
                select.SelectOptions.Includes.Add(r => r.PRODUTODETALHE);

                var perguntas = new List<PerguntaOpcaoModel>();

                PerguntaOpcaoModel vm;
                foreach (var item in Options.Unit.WizardOpcao.Select(select))
                {
                    vm = item.Map();

                    // These are the defaults for free-text options: no price text, and the
                    // option's own observation as the answer text.
                    vm.PrecoDescricao = "";
                    vm.RespostaDescricao = vm.Observacao;
                    // For product-linked options, the product code is copied and the detail's
                    // extended size name replaces the observation in both text fields.
                    if (item.CODIGOPRODUTODETALHE != null)
                    {
                        vm.CodigoProduto = item.PRODUTODETALHE.CODIGOPRODUTO;
                        vm.Observacao = item.PRODUTODETALHE.NomeExtendidoTamanho;
                        vm.RespostaDescricao = vm.Observacao;

                        // Without a promotion, the detail's sale price is shown. A lower promotion
                        // is shown as "De 10.00 por 8.00", using current-culture separators. A
                        // promotion equal to or above the sale price is shown alone.
                        if (vm.PrecoPromo == null)
                        {
                            vm.PrecoDescricao = item.PRODUTODETALHE.PRECOVENDA.ToString("n2");
                        }
                        else
                        {
                            if (vm.PrecoPromo < item.PRODUTODETALHE.PRECOVENDA)
                            {
                                vm.PrecoDescricao = string.Format("De {0:n2} por {1:n2}", item.PRODUTODETALHE.PRECOVENDA, vm.PrecoPromo.Value);
                            }
                            else
                                vm.PrecoDescricao = vm.PrecoPromo.Value.ToString("n2");
                        }

                        // Only when there is no promotion is PrecoVenda overwritten with the
                        // detail's price; otherwise it keeps the value from mapping.
                        if (vm.PrecoPromo == null)
                        {
                            vm.PrecoVenda = item.PRODUTODETALHE.PRECOVENDA;
                        }
                    }
                    else
                    {
                        // Options without a product detail use the promotion price as the sale
                        // price, which is null when no promotion is set.
                        vm.PrecoVenda = vm.PrecoPromo;
                    }

                    perguntas.Add(vm);
                }

                return new ListResponse<PerguntaOpcaoModel>(perguntas);
            }
            catch (Exception ex)
            {
                return new ListResponse<PerguntaOpcaoModel>(ex);
            }
        }

        /// <summary>
        /// The model is true when a ProdutoDetalheWizard row exists for the key and false
        /// otherwise. Failures are returned in the response.
        /// </summary>
        public SingleResponse<Boolean?> VerificarWizardHabilitado(int codProdutoDetalhe)
        {
            try
            {
                return new SingleResponse<bool?>(Options.Unit.ProdutoDetalheWizard.Find(codProdutoDetalhe) != null);
            }
            catch (Exception ex)
            {
                return new SingleResponse<bool?>(ex);
            }
        }

        /// <summary>
        /// Returns the same text that SelecionarPergunta puts in Instrucoes. A missing question is
        /// reported through a KeyNotFoundException that carries no key.
        /// </summary>
        public SingleResponse<string> ObterInstrucoes(int codPergunta)
        {
            try
            {
                var pergunta = Options.Unit.WizardPergunta.Find(codPergunta);
                if (pergunta == null)
                {
                    throw new KeyNotFoundException();
                }

                return new SingleResponse<string>(ObterInstrucoesInternal(pergunta));
            }
            catch (Exception ex)
            {
                return new SingleResponse<string>(ex);
            }
        }

        /// <summary>
        /// Checks one answer against its option's QTDMAX, where zero means no limit. An unknown
        /// option throws, and ValidarPergunta's catch turns that into an error response for the
        /// whole validation.
        /// </summary>
        private List<string> ValidarOpcaoInternal(int codOpcao, WizardRespostaEscolhida respostaEscolhida)
        {
            var qtdProduto = 1;
            var erros = new List<string>();
            var opcao = Options.Unit.WizardOpcao.Find(codOpcao);
            if (opcao == null)
            {
                throw new DBKeyNotFoundException(codOpcao.ToString());
            }
            // The label in messages is the detail's extended name, or the option's observation
            // when it has no detail.
            var dsc = opcao.PRODUTODETALHE?.NomeExtendido ?? opcao.OBSERVACAO;
            if (opcao.QTDMAX > 0)
            {
                // A null quantity passes both checks, because lifted comparisons with null are
                // false. With QTDMAX 1 and quantity 2, both messages are added: "apenas um item"
                // and "no máximo 1 itens".
                if (respostaEscolhida.Quantidade > qtdProduto && opcao.QTDMAX == 1)
                {
                    erros.Add(dsc + ": Escolha apenas um item.");
                }
                if (respostaEscolhida.Quantidade > opcao.QTDMAX)
                {
                    erros.Add(String.Format("{0}: Escolha no máximo {1} itens.", dsc, opcao.QTDMAX));
                }
            }

            return erros;
        }

        /// <summary>
        /// Counts the chosen answers and their total quantity and checks them against the
        /// question's four limits, where zero means unset. It then checks each answer against its
        /// option. On failure the model is false and every message is collected. On success the
        /// response is returned as constructed, with Model not set here.
        /// </summary>
        public SingleResponse<Boolean?> ValidarPergunta(int codPergunta, List<WizardRespostaEscolhida> respostasEscolhidas)
        {
            var erros = new List<string>();
            try
            {
                var pergunta = Options.Unit.WizardPergunta.Find(codPergunta);
                if (pergunta == null)
                {
                    throw new DBKeyNotFoundException(codPergunta.ToString());
                }

                var subtituloMin = "item";
                if (pergunta.QTDRESPOSTASMIN > 1)
                {
                    subtituloMin = "itens";
                }

                var subtituloMax = "item";
                if (pergunta.QTDRESPOSTASMAX > 1)
                {
                    subtituloMax = "itens";
                }

                // An answer counts when its quantity is null or positive, and a null quantity adds
                // 1 to the item total. For example, quantities null and 3 give 2 answers and 4
                // items. A null list gives zero for both, so any set minimum fails.
                var qtdRespostas = respostasEscolhidas?.Count(r => r.Quantidade == null || r.Quantidade > 0) ?? 0;
                var qtdItens = respostasEscolhidas?.Sum(r => Helper.ToInt32OrNull(r.Quantidade) ?? 1) ?? 0;

                if (pergunta.QTDRESPOSTASMIN > 0 && qtdRespostas < pergunta.QTDRESPOSTASMIN)
                {
                    erros.Add(string.Format("Selecione no mínimo {0:#} {1}.", pergunta.QTDRESPOSTASMIN, subtituloMin));
                }

                if (pergunta.QTDRESPOSTASMAX > 0 && qtdRespostas > pergunta.QTDRESPOSTASMAX)
                {
                    erros.Add(string.Format("Selecione no máximo {0:#} {1}.", pergunta.QTDRESPOSTASMAX, subtituloMax));
                }

                if (pergunta.QTDITENSMIN > 0 && qtdItens < pergunta.QTDITENSMIN)
                {
                    erros.Add(string.Format("Escolha no mínimo {0:#} itens.", pergunta.QTDITENSMIN));
                }

                if (pergunta.QTDITENSMAX > 0 && qtdItens > pergunta.QTDITENSMAX)
                {
                    erros.Add(string.Format("Escolha no máximo {0:#} itens.", pergunta.QTDITENSMAX));
                }

                // Every answer is checked against its option, including zero-quantity ones. A null
                // CodigoOpcao makes Value throw InvalidOperationException, which the catch below
                // turns into an error response.
                if (respostasEscolhidas != null && respostasEscolhidas.Any())
                {
                    List<string> errosOpcao;
                    foreach (var resp in respostasEscolhidas)
                    {
                        errosOpcao = ValidarOpcaoInternal(resp.CodigoOpcao.Value, resp);
                        if (errosOpcao.Any())
                        {
                            erros.AddRange(errosOpcao);
                        }
                    }
                }

                var response = new SingleResponse<bool?>();
                if (erros.Any())
                {
                    response.Model = false;
                    response.ErrorMessages = erros;
                }

                return response;
            }
            catch (Exception ex)
            {
                // Unlike the other methods, this one logs the exception before returning it;
                // Logger may be null.
                Logger?.WriteException(ex);
                return new SingleResponse<bool?>(ex);
            }
        }
    }
}
