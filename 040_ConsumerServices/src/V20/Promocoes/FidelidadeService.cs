/*
 * Records reversals of loyalty-campaign statement entries (CAMPANHAEXTRATO) for cancelled orders
 * and items, builds display summaries of an order's loyalty movements, and reports cashback
 * balances and usage. Accrual, redemption checks and cashback redemption go to a second fidelidade
 * service obtained from SrvCreator. Every reversal follows one pattern: read the contact's last
 * statement entry, require its SALDOAFINAL to equal the contact's SALDOATUAL, add an opposite
 * entry, copy the new final balance into SALDOATUAL, then set DATADELETE on the original entry and
 * prefix its observation. All data access goes through the repositories on Options.Unit. Public
 * methods turn exceptions into response objects instead of letting them escape.
 */
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Promocoes;
using Consumer.ServiceAbstractions.Services.Promocoes.FidelidadeModels;
using Consumer.Services.Fidelidade;
using Consumer.CommonObjects.Logging;
using System.Diagnostics.CodeAnalysis;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common;
using System.Globalization;
using Consumer.Services;
using Consumer.Utils.Extensions.Responses;
using Consumer.Utils.Extensions.Logging;
using System.Diagnostics.Contracts;
using Consumer.CommonObjects;
using Consumer.Resources.Services;

namespace Consumer.Services.V20.Promocoes
{
    public class FidelidadeService : ServiceUnit, IFidelidadeService
    {
        /// <summary>
        /// Finds the order's item codes, then returns the codes of statement entries not yet
        /// deleted whose CODIGOITEMPEDIDO is one of them. These are item-level movements; an empty
        /// list means no item of the order earned or spent anything.
        /// </summary>
        private IEnumerable<int> VerificarMovimentacao(int codPedido){
            //Busco os itens do pedido para pegar os códigos dos itens
            IEnumerable<int> itens = Options.Unit.PedidoItem.ListarCodigoPorPedido(codPedido, false);

            var listaItens = Options.Unit.CampanhaExtrato.Select(new EFSelectParam<CAMPANHAEXTRATO>()
            {
                Filter = r => r.DATADELETE == null && r.CODIGOITEMPEDIDO != null &&
                    itens.Contains((int)r.CODIGOITEMPEDIDO)
            }).Select(r => r.CODIGO).ToList();

            return listaItens;
        }

        /// <summary>
        /// Tells callers whether an order item has exactly one statement entry that can be
        /// reversed.
        /// </summary>
        private SingleResponse<int?> VerificarMovimentacaoItem(int codPedidoItem){
            //primeiro vou verificar se o item gerou movimentação no extrato
            var itensExtrato = Options.Unit.CampanhaExtrato.ListarCodigoPorItemPedido(codPedidoItem);

            // With no entry, or with more than one, the response is a success built from a flag
            // and a message only, with no code as its model. Callers then skip the reversal
            // instead of failing.
            if (itensExtrato.Count() == 0){
                return new SingleResponse<int?>(true, "Item não gerou movimentação");
            }
            //se tiver mais de uma emite aviso
            if (itensExtrato.Count() > 1)
            {
                return new SingleResponse<int?>(true, FidelidadeServiceRes.ItemComMaisDeUmExtrato);
            }
            // Exactly one entry: its code becomes the model that callers pass on to
            // EstornarExtratoInternal.
            return new SingleResponse<int?>(itensExtrato.FirstOrDefault());
            
        }

        /// <summary>
        /// True when any statement entry points straight at the order through CODIGOPEDIDO, the
        /// order-level link that cashback debits use. DATADELETE is not filtered, so entries that
        /// were already reversed still count.
        /// </summary>
        private bool VerificarResgate(int codPedido){
            var itemExtrato = false;
            var resgatePedido = Options.Unit.CampanhaExtrato.FindFirst(new EFFilterParam<CAMPANHAEXTRATO>(){
                Filter = r => r.CODIGOPEDIDO == codPedido
            });
            if (resgatePedido != null)
                itemExtrato = true;
            
            return itemExtrato;
        }

        /// <summary>
        /// The order must exist and have a client contact. The accrual itself is delegated, and the
        /// result is true only when the delegated service reports the Resgate option.
        /// </summary>
        public SingleResponse<bool> PontuarFidelidade(int codPedido)
        {
            try
            {
                var pedido = Options.Unit.Pedido.Find(codPedido);
                if (pedido == null)
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedido));

                // An order without a client contact is not an error: the response carries a
                // message and false.
                if (pedido.CODIGOCONTATOCLIENTE == null)
                    return new SingleResponse<bool>(true,"Pedido sem cliente para pontuação",false);

                var resultado = SrvCreator.CriarFidelidadeService().PontuarFidelidade(codPedido, false);
                // A failed delegated result becomes an exception, so it reaches the catch blocks
                // below and is logged there.
                resultado.ThrowWhenFalse();
                var retorno = false;
                if (resultado.Model.Opcao == OpcoesTransacaoFidelidade.Resgate)
                    retorno = true;

                return new SingleResponse<bool>(retorno);

            }
            catch (ResponseException ex)
            {
                // Response exceptions keep their own response, converted to the bool response
                // type.
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToSingleResponse<bool>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<bool>(ex);
            }
        }

        /// <summary>
        /// Plain delegation to the second service, with no logging or exception handling here.
        /// </summary>
        public SingleResponse<bool> VerificarPontosParaResgate(int codContato)
        {
            return SrvCreator.CriarFidelidadeService().VerificarPontosParaResgate(codContato);
        }

        public SingleResponse<ResumoTransacaoFidelidade> ResgatarProduto(int codPedido, ResgateProdutoParam param)
        {
            // Unpacks the parameter object into the separate arguments the delegated redemption
            // expects.
            return SrvCreator.CriarFidelidadeService().ResgatarProduto(codPedido, param.CodigoCampanhaContato, param.CodigoProdutoDetalhe, param.CodigoColaborador, param.CodigoUsuario);
        }


        /// <summary>
        /// Reverses every cashback debit recorded directly on the order. Each debit becomes a
        /// credit entry and the contact's balance goes up by its value. Example: saldo 20 and a
        /// debit of 5 give SALDOANTERIOR 20, VALORCREDITO 5, SALDOAFINAL 25, and SALDOATUAL becomes
        /// 25.
        /// </summary>
        private decimal EstornarCashbackUtilizadoInternal(int codPedido, EstornoExtratoParam param)
        {
            decimal valorEstorno = 0;
            decimal valorTotalEstorno = 0;
            decimal saldoFinal = 0;            
            decimal saldoCashback = 0;
            // One server timestamp is used for DATAINSERT, DATAUPDATE and DATADELETE, so every row
            // touched by this reversal carries the same time.
            var dataServidor = Options.Unit.Db.ObterDataHoraServidor();

            // Entries without VALORDEBITO, such as credits linked to the order, are passed over by
            // the check inside the loop.
            var listaCashback = Options.Unit.CampanhaExtrato.ListarPedido(codPedido);

            foreach (var itemCashBack in listaCashback)
            {
                if (itemCashBack.VALORDEBITO != null)
                {

                    CAMPANHAEXTRATO extratoCashback = Options.Unit.CampanhaExtrato.SelecionarUltimoExtrato(itemCashBack.CODIGOCAMPANHACONTATO);

                    if (extratoCashback != null)
                    {
                        // The last entry's final balance must match the contact's stored balance.
                        // A mismatch throws a plain Exception and stops the whole loop.
                        saldoCashback = extratoCashback.SALDOAFINAL;

                        if (saldoCashback != itemCashBack.CAMPANHACONTATO.SALDOATUAL)
                            throw new Exception(FidelidadeServiceRes.SaldoInconsistenteParaEstorno);
                    }

                    DateTime? dataValidade = null;
                    // A campaign VALIDADE above zero gives the returned credit an expiry that many
                    // days from today, with the time cut to midnight. For example, 30 means thirty
                    // days from today. Zero or less leaves it without expiry.
                    if (itemCashBack.CAMPANHACONTATO.CAMPANHA.VALIDADE > 0)
                        dataValidade = DateTime.Now.AddDays(itemCashBack.CAMPANHACONTATO.CAMPANHA.VALIDADE).Date;
                        
                    // The user's login is read only to be written into the observation text.
                    var usuario = Options.Unit.Usuario.Selecionar(param.CodigoUsuario).LOGIN;
                    valorEstorno = itemCashBack.VALORDEBITO.GetValueOrDefault();
                    valorTotalEstorno += valorEstorno;
                    // The new balance adds the debit back onto the balance read from the last
                    // entry.
                    saldoFinal = saldoCashback + valorEstorno;
                    
                    var tipoCampanha = FidelidadeServiceRes.EstornouUtilizadoComoDesconto;
                    // The observation shows the debit with two decimals ("n2"), the order code and
                    // the login.
                    string observacao = string.Format(tipoCampanha, itemCashBack.VALORDEBITO.GetValueOrDefault().ToString("n2"), itemCashBack.CODIGOPEDIDO, usuario);
                    // The new entry sets neither CODIGOITEMPEDIDO nor CODIGOPEDIDO.
                    // VerificarResgate and RetornarUsoCashbackPedido therefore never see this
                    // credit.
                    var extratoItem = new CAMPANHAEXTRATO
                    {
                        CODIGOCAMPANHACONTATO = itemCashBack.CODIGOCAMPANHACONTATO,
                        CODIGOITEMPEDIDO = null,
                        SALDOANTERIOR = saldoCashback,
                        VALORCREDITO = valorEstorno,
                        VALORDEBITO = null,
                        SALDOAFINAL = saldoFinal,
                        DATAINSERT = dataServidor,
                        OBSERVACAO = observacao,
                        DATAVALIDADE = dataValidade
                    };

                    Options.Unit.CampanhaExtrato.Add(extratoItem);

                    // The contact is loaded by key and its SALDOATUAL set to the new entry's
                    // SALDOAFINAL. This keeps the equality that the next reversal checks first.
                    var campanhaContato = Options.Unit.CampanhaContato.Find(itemCashBack.CODIGOCAMPANHACONTATO);
                    if (campanhaContato == null)
                        throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, itemCashBack.CODIGOCAMPANHACONTATO));

                    campanhaContato.SALDOATUAL = extratoItem.SALDOAFINAL;
                    campanhaContato.DATAUPDATE = dataServidor;
                    Options.Unit.CampanhaContato.Modify(campanhaContato);

                    // The original debit is marked deleted rather than removed. Its observation
                    // gets the Estornado prefix and is bounded with LadoEsquerdo(255).
                    itemCashBack.DATADELETE = dataServidor;
                    itemCashBack.OBSERVACAO = (FidelidadeServiceRes.Estornado + itemCashBack.OBSERVACAO).LadoEsquerdo(255);
                    Options.Unit.CampanhaExtrato.Modify(itemCashBack);
                }
            }
            // The sum of all debits processed is returned, even when an order has debits on
            // several contacts.
            return valorTotalEstorno;

        }



        /// <summary>
        /// Reverses a single statement entry by booking its value on the opposite side. Saldo 100
        /// and a credit of 30 give a debit entry of 30 with final 70. Saldo 100 and a debit of 10
        /// give a credit of 10 with final 110. Reversing a debit is allowed only when
        /// param.PermiteEstornoDebito is set.
        /// </summary>
        private void EstornarExtratoInternal(int codCompanhaExtrato, EstornoExtratoParam param)
        {
            decimal? valorCredito = null;
            decimal? valorDebito = null;
            decimal saldoAtual = 0;
            var dataServidor = Options.Unit.Db.ObterDataHoraServidor();

            var extratoEstornar = Options.Unit.CampanhaExtrato.Selecionar(codCompanhaExtrato);

            // A missing entry raises a ResponseException carrying the message, which the public
            // callers log and return.
            if (extratoEstornar == null)
                throw new ResponseException(FidelidadeServiceRes.OperacaoIndisponivel);

            if (extratoEstornar.VALORDEBITO != null && !param.PermiteEstornoDebito)
                throw new ResponseException(FidelidadeServiceRes.NaoPermitidoEstornarLancamentoDebito);

            //VERIFICO O SALDO ATUAL QUE O CLIENTE ESTA ANTES DE ESTORNAR
            var ultimoExtrato = Options.Unit.CampanhaExtrato.SelecionarUltimoExtrato(extratoEstornar.CODIGOCAMPANHACONTATO);

            // With no last entry, saldoAtual stays 0 and the consistency check is skipped.
            if (ultimoExtrato != null)
            {
                saldoAtual = ultimoExtrato.SALDOAFINAL;

                if (saldoAtual != extratoEstornar.CAMPANHACONTATO.SALDOATUAL)
                    throw new Exception(FidelidadeServiceRes.SaldoInconsistenteParaEstorno);
            }

            var usuario = Options.Unit.Usuario.Selecionar(param.CodigoUsuario).LOGIN;

            // Only one side is taken. If the original has a debit, its credit value is ignored, so
            // the other nullable stays null and counts as 0 below.
            if (extratoEstornar.VALORDEBITO != null)
            {
                valorDebito = extratoEstornar.VALORDEBITO;
            }
            else
            {
                valorCredito = extratoEstornar.VALORCREDITO;

            }

            // The reversal subtracts the original credit or adds back the original debit. A result
            // below zero throws, so credits already spent cannot be taken back.
            decimal saldoFinal = saldoAtual + valorDebito.GetValueOrDefault() - valorCredito.GetValueOrDefault();
            if( saldoFinal < 0)
                throw new Exception(FidelidadeServiceRes.ImpossivelRealizarOperacoesSaldoNegativo);

            // Without a given reason, the default item-cancellation text is used.
            string motivoEstorno = param.Motivo != null ? param.Motivo : FidelidadeServiceRes.CancelamentoItem;
            var tipoCampanha = extratoEstornar.CAMPANHACONTATO.CAMPANHA.TIPO;
            string observacao;

            // Points and stamp campaigns name the unit in words: the plural when the original
            // debit is above 1, otherwise the singular. Credit entries have no debit, so they
            // always get the singular.
            if (tipoCampanha != TextosFidelidade.TipoCampanhaCashback){
                string moedaSingular = 
                    extratoEstornar.VALORDEBITO.GetValueOrDefault() > 1 ? 
                        extratoEstornar.CAMPANHACONTATO.CAMPANHA.MOEDAPLURAL : 
                        extratoEstornar.CAMPANHACONTATO.CAMPANHA.MOEDASINGULAR;

                // The text reads ITENSPEDIDO for the order code and product name, so the entry
                // being reversed is expected to be linked to an order item.
                observacao = string.Format(FidelidadeServiceRes.EstornouPontoCarimbo,
                    valorDebito ?? valorCredito,
                        moedaSingular,
                            extratoEstornar.ITENSPEDIDO.CODIGOPEDIDO,
                                extratoEstornar.ITENSPEDIDO.NOMEPRODUTO,
                                    usuario, motivoEstorno);
            } else {
                // Cashback text shows the value with two decimals, and its argument order puts the
                // product name before the order code.
                observacao = string.Format(FidelidadeServiceRes.EstornouCashback,
                    CALVONO.Common.Helper.ToDecimal(valorDebito ?? valorCredito).ToString("n2"),
                        extratoEstornar.ITENSPEDIDO.NOMEPRODUTO,
                            extratoEstornar.ITENSPEDIDO.CODIGOPEDIDO,
                                usuario, motivoEstorno);
            }

            // Credit and debit are swapped from the original. The observation is bounded with
            // LadoEsquerdo(255) and trimmed, and no DATAVALIDADE is set.
            var extratoItem = new CAMPANHAEXTRATO
            {
                CODIGOCAMPANHACONTATO = extratoEstornar.CODIGOCAMPANHACONTATO,
                CODIGOITEMPEDIDO = null,
                SALDOANTERIOR = saldoAtual,
                VALORCREDITO = valorDebito,
                VALORDEBITO = valorCredito,
                SALDOAFINAL = saldoFinal,
                DATAINSERT = dataServidor,
                OBSERVACAO = observacao.LadoEsquerdo(255).Trim()
            };

            Options.Unit.CampanhaExtrato.Add(extratoItem);

            // As in the cashback reversal, the contact's stored balance follows the new entry so
            // that the next consistency check passes.
            var campanhaContato = Options.Unit.CampanhaContato.Find(extratoEstornar.CODIGOCAMPANHACONTATO);
            if (campanhaContato == null)
                throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, extratoEstornar.CODIGOCAMPANHACONTATO));

            campanhaContato.SALDOATUAL = extratoItem.SALDOAFINAL;
            campanhaContato.DATAUPDATE = dataServidor;
            Options.Unit.CampanhaContato.Modify(campanhaContato);

            extratoEstornar.DATADELETE = dataServidor;
            extratoEstornar.OBSERVACAO = (FidelidadeServiceRes.Estornado + extratoEstornar.OBSERVACAO).LadoEsquerdo(255);
            Options.Unit.CampanhaExtrato.Modify(extratoEstornar);
        }

        /// <summary>
        /// Undoes all loyalty effects of a cancelled order. Order-level cashback debits are
        /// reversed first, then each item-level entry one at a time. Each step rereads the last
        /// entry, so every reversal builds on the balance left by the one before.
        /// </summary>
        public IExecutionResponse EstornarResgatePedidoCancelado(int codPedido, EstornoExtratoParam param)
        {
  
            try
            {

                // The order is looked up with an options object built with false, and it must
                // exist.
                var pedidosOptions = new EFSelectOptions<PEDIDOS>(false);

                var pedido = Options.Unit.Pedido.Find(codPedido, pedidosOptions);

                if (pedido == null)
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedido));

                // Only cancelled orders, those with DATADELETE set, may be reversed.
                if (pedido.DATADELETE == null)
                    throw new RuleValidationException(FidelidadeServiceRes.PedidoNaoEstaCancelado);

                var itensMovimentacao = VerificarMovimentacao(codPedido);
                var possuiResgate = VerificarResgate(codPedido);
                var possuiMovimentacao = itensMovimentacao.Count() > 0;

                
                // Nothing linked to the order: success with a message, and nothing is written.
                if (possuiResgate == false && possuiMovimentacao == false)
                    return new ExecutionResponse(true, "Não realizou resgate");


                // VALIDAR RESGATE
                if (possuiResgate)
                    EstornarCashbackUtilizadoInternal(codPedido, param);

                // An exception from any one entry stops the loop; the remaining entries are not
                // reversed.
                if (possuiMovimentacao){
                
                    //VERIFICO O PEDIDO PARA VER SE ELE TEM EXTRATOS, TEM DE GERAR UM EXTRATO DE REGRAVA DE PONTOS
                    foreach (int codCampanhaExtrato in itensMovimentacao)
                        EstornarExtratoInternal(codCampanhaExtrato, param);
                }


                return new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Per-item version of the cancelled-order reversal. An item is reversed only when it has
        /// exactly one statement entry, and the response reports how many were reversed.
        /// </summary>
        public IExecutionResponse EstornarResgatePontoPedidoCancelado(int codPedido, EstornoExtratoParam param){
            
            IExecutionResponse retorno = null;
            int itensEstornados = 0;
            try
            {     
                //Busco o pedido e os itens para fazer o estorno de extrato
                var pedidosOptions = new EFSelectOptions<PEDIDOS>(false);           
                // The order is found without options. A missing order fails on the DATADELETE
                // access and ends in the catch below.
                var pedido = Options.Unit.Pedido.Find(codPedido);
                
                // An order that is not cancelled gets a failure response, not an exception.
                if (pedido.DATADELETE == null){
                    return new ExecutionResponse(false, FidelidadeServiceRes.PedidoNaoEstaCancelado);
                }  
                //Verifico os itens desse pedido que geraram movimentação 
                foreach (var item in pedido.ITENSPEDIDO)
                {
       
                    // Items with no entry or several entries return a success with no model and
                    // are skipped. Only a failed response throws.
                    var response = VerificarMovimentacaoItem(item.CODIGO);
                    response.ThrowWhenFalse();
                
                    if (response.Model != null){   
                        
                        int codCampanhaExtrato = response.Model.Value;                    
                        EstornarExtratoInternal(codCampanhaExtrato, param);
                        itensEstornados++;
                        retorno = new ExecutionResponse();
                    }
                }
            
                // The final message holds the count and replaces any response set in the loop.
                // Example: three items, two with exactly one entry each, gives 2.
                retorno = new ExecutionResponse{Message = String.Format(FidelidadeServiceRes.ItensEstornados, itensEstornados)};

            }            
            catch (Exception ex)
            {
                // Every exception becomes the response here, without logging.
                retorno = new ExecutionResponse(ex);
            }

            return retorno;
        }

        /// <summary>
        /// Reverses the single statement entry of one cancelled order item. A missing item is an
        /// error, and an item that is not cancelled gets a failure response.
        /// </summary>
        public IExecutionResponse EstornarResgateItemCancelado(int codPedidoItem, EstornoExtratoParam param)
        {
            try
            {
                var item = Options.Unit.PedidoItem.Find(codPedidoItem);
                if (item == null)
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedidoItem));

                if (item.DATADELETE == null)
                    return new ExecutionResponse(false, FidelidadeServiceRes.ItemNaoEstaCancelado);

                //Verifico os itens desse pedido que geraram movimentação 
                var response = VerificarMovimentacaoItem(codPedidoItem);
                response.ThrowWhenFalse();
                // With no entry or several entries the item is left unchanged and the result is
                // still a plain success.
                if (response.Model != null)
                {   
                    //pronto, chego aqui com case positivo para estornar                 
                    int codCampanhaExtrato = response.Model.Value;                    
                    EstornarExtratoInternal(codCampanhaExtrato, param);
                    return new ExecutionResponse();
                }

                return new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Reverses one statement entry chosen by its code and returns the success message.
        /// </summary>
        public IExecutionResponse EstornarItemExtrato(int codCompanhaExtrato, EstornoExtratoParam param)
        {
            try
            {
                EstornarExtratoInternal(codCompanhaExtrato, param);

                return new ExecutionResponse(true, FidelidadeServiceRes.EstornoRealizadoSucesso);
            }
            catch (ResponseException ex)
            {
                // Both catch blocks log and wrap the exception the same way, so a
                // ResponseException's own response is not returned as it is.
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Formats one amount for display. Null, zero or a negative value gives "-". Cashback uses
        /// the current culture's currency format. Other types show a whole number plus the unit,
        /// for example 1 gives "1 " plus the singular and 150 gives "150 " plus the plural.
        /// </summary>
        private string RetornarDescricaoInternal(string tipo, string moedaSingular, string moedaPlural, decimal? valor)
        {
            return valor > 0 ?
                tipo == TextosFidelidade.TipoCampanhaCashback ?
                    valor.Value.ToString("c", CultureInfo.CurrentCulture) :
                        valor.Value.ToString("n0") + " " + (valor.Value > 1 ? moedaPlural : moedaSingular) :
                            "-";
        }

        /// <summary>
        /// Builds the gained, redeemed and final-balance labels from the same campaign type and
        /// unit names.
        /// </summary>
        private ResumoDescricao RetornarResumoInternal(ExtratoResumoModel resumo)
        {
            var resumoDescricao = new ResumoDescricao
            {
                TotalGanhoDescricao =
                    RetornarDescricaoInternal(resumo.TipoCampanha, resumo.MoedaSingular, resumo.MoedaPlural, resumo.ValorCredito),

                TotalResgatadoDescricao =
                    RetornarDescricaoInternal(resumo.TipoCampanha, resumo.MoedaSingular, resumo.MoedaPlural, resumo.ValorDebito),

                SaldoFinalDescricao =
                    RetornarDescricaoInternal(resumo.TipoCampanha, resumo.MoedaSingular, resumo.MoedaPlural, resumo.SaldoFinal)
            };
            return resumoDescricao;
        }

        /// <summary>
        /// Builds the loyalty summary shown for an order. It starts as Nenhuma/Desativado and
        /// switches to Resgate once any active entry exists.
        /// </summary>
        public SingleResponse<RetornoTransacaoFidelidade> RetornarTransacao(int codPedido)
        {
            try
            {
                var retorno = new RetornoTransacaoFidelidade
                {
                    ModoVisualizacao = ModoVisualizacaoExtrato.Nenhuma,
                    Opcao = OpcoesTransacaoFidelidade.Desativado
                };

                ResumoPontuacaoViewModel resumoTela;
                ResumoDescricao resumoDescricao;

                EFSelectOptions<PEDIDOS> pedidosOptions = new EFSelectOptions<PEDIDOS>(false);
                // The options object is built with false. The client name is taken through a
                // null-conditional, so an order without a contact gives no name.
                var pedido = Options.Unit.Pedido.Find(codPedido, pedidosOptions);

                retorno.NomeCliente = pedido.CONTATOS?.NOME;
                
                // Entries reach the order only through their item, so order-level cashback debits
                // without an item are not listed. Deleted entries are left out.
                var extratos = Options.Unit.CampanhaExtrato.Select(new EFSelectParam<CAMPANHAEXTRATO>()
                {
                    Filter = r=> r.ITENSPEDIDO.CODIGOPEDIDO == codPedido && r.DATADELETE == null
                });

                // With no entries, the default response holds only the client name.
                if (extratos.Count() == 0)
                {
                    return new SingleResponse<RetornoTransacaoFidelidade>(retorno);
                }

                retorno.Opcao = OpcoesTransacaoFidelidade.Resgate;
                retorno.Resumos = new List<ResumoPontuacaoViewModel>();

                // One summary per entry, not totals per campaign, sorted by campaign name.
                var resumos = extratos.Select(r => new ExtratoResumoModel
                {
                    CodigoCampanha = r.CAMPANHACONTATO.CODIGOCAMPANHA,
                    NomeCampanha = r.CAMPANHACONTATO.CAMPANHA.NOME,
                    TipoCampanha = r.CAMPANHACONTATO.CAMPANHA.TIPO,
                    MoedaSingular = r.CAMPANHACONTATO.CAMPANHA.MOEDASINGULAR,
                    MoedaPlural = r.CAMPANHACONTATO.CAMPANHA.MOEDAPLURAL,
                    ValorCredito = r.VALORCREDITO,
                    ValorDebito = r.VALORDEBITO,
                    SaldoFinal = r.SALDOAFINAL
                }).OrderBy(r => r.NomeCampanha);

                // The campaign type is matched with Contains. The view type is set only when at
                // least one kind is found; otherwise it keeps its default.
                var temPontosCarimbos = resumos.Any(a =>
                    a.TipoCampanha.Contains(TextosFidelidade.TipoCampanhaPontos) ||
                    a.TipoCampanha.Contains(TextosFidelidade.TipoCampanhaCarimbos));

                var temCashback = resumos.Any(a => a.TipoCampanha.Contains(TextosFidelidade.TipoCampanhaCashback));

                if (temPontosCarimbos && temCashback)
                {
                    retorno.TipoVisualizacao = TipoVisualizacaoExtrato.Cashback_Pontos;
                }
                else if (temPontosCarimbos)
                {
                    retorno.TipoVisualizacao = TipoVisualizacaoExtrato.Pontos;
                }
                else if (temCashback)
                {
                    retorno.TipoVisualizacao = TipoVisualizacaoExtrato.Cashback;
                }

                
                // Each entry's credit, debit and final balance become labels on the screen model
                // in that same order.
                foreach (var resumo in resumos)
                {
                    resumoDescricao = RetornarResumoInternal(resumo);

                    resumoTela = new ResumoPontuacaoViewModel
                    {
                        NomeCampanha = resumo.NomeCampanha,
                        TotalResgatadoDescricao = resumoDescricao.TotalResgatadoDescricao,
                        TotalGanhoDescricao = resumoDescricao.TotalGanhoDescricao,
                        SaldoFinalDescricao = resumoDescricao.SaldoFinalDescricao
                    };

                    retorno.Resumos.Add(resumoTela);
                }

                return new SingleResponse<RetornoTransacaoFidelidade>(retorno);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToSingleResponse<RetornoTransacaoFidelidade>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<RetornoTransacaoFidelidade>(ex);
            }

        }

        /// <summary>
        /// Spends cashback on an order across several campaign memberships and returns the total
        /// actually redeemed. Entries with QtdeUtilizar of zero or less are skipped. A failed
        /// redemption is logged but does not stop the loop or change the result. Example: requests
        /// of 10 and 5 where the second fails return 10.
        /// </summary>
        public SingleResponse<decimal> UtilizarCashback(int codPedido, List<ClienteCashbackUso> lista)
        {
            try
            {
                SingleResponse<ResumoTransacaoFidelidade> response;
                decimal valorTotalResgatado = 0;
                string msgErro = "";
                List<ResumoTransacaoFidelidade> listaErros = new List<ResumoTransacaoFidelidade>();
                var service = SrvCreator.CriarFidelidadeService();
                // This flag is set on the delegated service before any redemption call.
                service.CashbacEmProducao = true;

                foreach (var item in lista)
                {
                    if (item.QtdeUtilizar > 0)
                    {
                        response = service.ResgatarCashback(codPedido, item.CodigoCampanhaContato, item.QtdeUtilizar);

                        if (response.Success)
                        {
                            valorTotalResgatado += response.Model.TotalResgatado;
                            listaErros.Add(response.Model);
                        }
                        else
                        {
                            Logger?.WriteResponse(response);
                            msgErro += response.ErrorMessage + Environment.NewLine;
                        }
                    }
                }
                return new SingleResponse<decimal>(valorTotalResgatado);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<decimal>(ex);
            }
            
        }

        public SingleResponse<decimal> EstornarCashback(int codPedido, EstornoExtratoParam param)
        {
            try
            {
                // Reverses the order-level cashback debits and returns their sum. Any exception
                // becomes an error response.
                var valorEstorno = EstornarCashbackUtilizadoInternal(codPedido, param);
                return new SingleResponse<decimal>(valorEstorno);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<decimal>(ex);
            }
        }

        public SingleResponse<decimal> RetornarSaldoCashback(int codCliente)
        {
            try
            {
                // Adds up the client's SALDOATUAL over memberships in cashback campaigns with
                // status "Ativa", where neither the campaign nor the membership is deleted.
                return new SingleResponse<decimal>(Options.Unit.CampanhaContato.Select(new EFSelectParam<CAMPANHACONTATO>()
                {
                    Filter = r => r.CODIGOCONTATO == codCliente && r.CAMPANHA.TIPO == TextosFidelidade.TipoCampanhaCashback
                        && r.CAMPANHA.STATUS == "Ativa" && r.CAMPANHA.DATADELETE == null && r.DATADELETE == null
                }).Sum(s => s.SALDOATUAL));
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<decimal>(ex);
            }
        }

        public SingleResponse<decimal> RetornarUsoCashbackPedido(int codPedido)
        {
            try
            {
                // Adds up the active cashback debits recorded directly on the order. Reversed
                // debits carry DATADELETE and their return credits have no CODIGOPEDIDO, so after
                // a full reversal this sum drops accordingly.
                return new SingleResponse<decimal>(Options.Unit.CampanhaExtrato.Select(new EFSelectParam<CAMPANHAEXTRATO>()
                {
                    Filter = r => r.CODIGOPEDIDO == codPedido && r.VALORDEBITO != null &&
                        r.CAMPANHACONTATO.CAMPANHA.TIPO == TextosFidelidade.TipoCampanhaCashback && r.DATADELETE == null
                }).Sum(s => s.VALORDEBITO.GetValueOrDefault()));
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<decimal>(ex);
            }
        }
    }
}
