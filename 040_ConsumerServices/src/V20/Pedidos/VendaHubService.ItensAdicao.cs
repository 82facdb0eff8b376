/*
 * Adds new items to an existing order inside a database transaction and returns the codes of the
 * created items. AdicionarItem and AdicionarItens open a unit, check that the order can still be
 * edited and check its delivery status, then call AdicionarItemInternal for each structure. That
 * method fills in display data, splits the structure into one or more copies, adjusts child and
 * complement quantities, validates, prices and inserts each copy. Afterwards the order totals are
 * recalculated and, depending on the parameter flags, send-queue and notification messages are
 * created. Every failure is turned into an unsuccessful ListResponse instead of escaping to the
 * caller.
 */
using Consumer.Common.Misc.Sequences;
using Consumer.CommonObjects.Responses;
using Consumer.Services.V20.Pedidos.Extensoes;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.ComumPedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Consumer.Services.V20.Pedidos
{
    public partial class VendaHubService
    {
        //------------------------------ METODOS PRIVADOS
        //Cria sequencia de itens de acordo com a quantidade informada e atualiza a qtd na estrutura
        private List<ItemEstruturaModel> CriarListaEstruturaInternal(IUnitOptions options, ItemEstruturaModel estrutura)
        {
            // Stays 1 throughout, so a split copy always gets quantity 1.
            int i = 1;

            var ret = new List<ItemEstruturaModel>();
            ItemEstruturaModel itemest;

            //primeiro vai atualizar as qtd para 1 em todos os itens
            int qtd = 1;
            // Stays null when no split is needed, so the single clone keeps its original quantity.
            decimal? qtdNew = null;

            bool bPorKgOuLt = false;

            // Menus and packages are always split. For example, a menu with quantity 3 becomes
            // three clones, each with quantity 1.
            if (estrutura.Principal.Item.TipoItem == PedidoItemTipos.Menu || estrutura.Principal.Item.TipoItem == PedidoItemTipos.MontarPacote)
            {
                qtd = estrutura.Principal.Item.Quantidade.ToInt32();
                qtdNew = 1M;
            }
            else
            {
                var produto = options.Unit.Produto.SelecionarPorDetalhe(estrutura.Principal.Item.CodigoProdutoDetalhe);
                // Products sold by weight or volume are never split, because their quantity is a
                // measure rather than a count.
                if (produto.PorKgOuLt) { bPorKgOuLt = true; }

                // A product is split only when its quantity is above 1 and some complement or
                // child item also has a quantity above 1. Otherwise qtd stays 1 and one unchanged
                // clone is produced.
                if (estrutura.Principal.Item.Quantidade > 1 && bPorKgOuLt == false)
                {
                    bool bQtdComplementos = (estrutura.Principal.Complementos != null && estrutura.Principal.Complementos.Any(r => r.Content.Quantidade > 1));
                    if (estrutura.Principal.Complementos != null && estrutura.Principal.Complementos.Any(r => r.Content.Quantidade > 1))
                    {
                        bQtdComplementos = true;
                    }
                    else if (estrutura.Filhos != null && estrutura.Filhos.Any(r => r.Content.Item.Quantidade > 1))
                    {
                        bQtdComplementos = true;
                    }

                    if (bQtdComplementos)
                    {
                        qtd = estrutura.Principal.Item.Quantidade.ToInt32();
                        qtdNew = i;
                    }
                }
            }



            // Only the principal item's quantity is changed here. Child and complement quantities
            // are aligned afterwards by AjustarQtdFilhoComplementoInternal.
            for (int j = 0; j < qtd; j++)
            {
                itemest = estrutura.Clone();
                if (qtdNew != null)
                {
                    itemest.Principal.Item.Quantidade = qtdNew.Value;
                }
                ret.Add(itemest);
            }


            // This happens when qtd comes out as zero or negative, for example from a menu
            // quantity of 0. In that case the original structure itself, not a clone, is returned
            // as the only entry.
            if (ret.Count == 0)
            {
                ret.Add(estrutura);
            }

            return ret;
        }

        //Verifica se a qtd dos filhos e complementos precisa ser acertada
        //Isto ocorre quando vai ser inserido 2 itens (um por vez), dentro da sequencia onde a qtd esta sendo 
        //colocada de 1 em 1 (quando há qtd nos complementos)
        private ItemEstruturaModel AjustarQtdFilhoComplementoInternal(IUnitOptions options, ItemEstruturaModel estrutura)
        {
            // Works on a clone, so the caller's structure stays unchanged.
            var ret = estrutura.Clone();
            bool bUsar = true;

            // Alignment with the principal is skipped only for a product with quantity above 1
            // that is sold by weight or volume.
            if (estrutura.Principal.Item.Quantidade > 1 && estrutura.Principal.Item.TipoItem == PedidoItemTipos.Produto)
            {
                var produto = options.Unit.Produto.SelecionarPorDetalhe(estrutura.Principal.Item.CodigoProdutoDetalhe);
                if (produto.PorKgOuLt) { bUsar = false; }
            }

            if (bUsar)
            {
                // Quantities are only ever raised to the principal's quantity, never lowered. When
                // called from AdicionarItemInternal, the fill step has already replaced null
                // Complementos and Filhos with empty lists.
                foreach (var comp in ret.Principal.Complementos)
                {
                    if (comp.Content.Quantidade < ret.Principal.Item.Quantidade)
                    {
                        comp.Content.Quantidade = ret.Principal.Item.Quantidade;
                    }
                }
                foreach (var filho in ret.Filhos)
                {
                    if (filho.Content.Item.Quantidade < ret.Principal.Item.Quantidade)
                    {
                        filho.Content.Item.Quantidade = ret.Principal.Item.Quantidade;
                    }
                }
            }

            // This step runs even when the principal alignment was skipped.
            foreach (var filho in ret.Filhos)
            {
                foreach (var comp in filho.Content.Complementos)
                {
                    // A child's complement is raised to the child's quantity. It is also lowered
                    // to that quantity when the child is fractional. For example, child 0.5 with
                    // complement 1 gives 0.5, while child 2 with complement 3 stays 3.
                    if (comp.Content.Quantidade < filho.Content.Item.Quantidade ||
                        comp.Content.Quantidade > filho.Content.Item.Quantidade && filho.Content.Item.Quantidade < 1)
                    {
                        comp.Content.Quantidade = filho.Content.Item.Quantidade;
                    }
                }
            }

            return ret;
        }
        //Aplica nos itens dados complementares do pedido que serão usados.
        //Esses itens complementares sao: Obs, Fita removida, CodItemOrigem, etc
        private ItemGrupoModel PreencherDadosGrupoInternal(IUnitOptions options, ItemGrupoModel grupo)
        {
            var result = grupo.Clone();

            ItemExibicaoInt32 obs;
            OBSERVACOES obsSQL;
            PRODUTODETALHE pdet;

            ItemModel itemmod;
            var msg = Factory.CriarMensagemService(options);

            // The group's own code, when positive, becomes the origin code of the item. Otherwise
            // the origin code is cleared.
            if ((grupo?.Item?.Codigo ?? 0) > 0)
            {
                result.Item.CodigoItemOrigem = grupo?.Item?.Codigo;
            }
            else
            {
                result.Item.CodigoItemOrigem = null;
            }


            if (result.Complementos == null)
            {
                // An empty list replaces null so the loop below and the quantity adjustment can
                // iterate without null checks.
                result.Complementos = new SequenceList32<ItemModel>();
            }
            for (int i = 0; i < result.Complementos.Count; i++)
            {
                itemmod = result.Complementos[i].Content;

                // Complements with a code of zero or less keep whatever origin code they already
                // had.
                if (itemmod.Codigo > 0)
                {
                    itemmod.CodigoItemOrigem = itemmod.Codigo;
                }
            }

            //------------ Preenche os dados Obs e Fita
            if (grupo.Item.Observacao?.Lista != null)
            {

                for (int i = 0; i < result.Item.Observacao.Lista.Count; i++)
                {
                    obs = result.Item.Observacao.Lista[i];

                    //se não informar a descrição vai preencher
                    if (string.IsNullOrEmpty(obs.Descricao))
                    {
                        //vai pegar a descriçao da observacao
                        obsSQL = options.Unit.Observacao.Find(obs.Chave);
                        obs.Descricao = obsSQL.DESCRICAO;
                        // The element is written back by index so the new description reaches the
                        // list even if ItemExibicaoInt32 is a value type.
                        result.Item.Observacao.Lista[i] = obs;
                    }
                }
            }

            if (grupo.Item.ItensFichaRemocao != null)
            {
                for (int i = 0; i < result.Item.ItensFichaRemocao.Count; i++)
                {
                    obs = result.Item.ItensFichaRemocao[i];

                    //se não informar a descrição vai preencher
                    if (string.IsNullOrEmpty(obs.Descricao))
                    {
                        //vai pegar a descriçao do produto
                        pdet = options.Unit.ProdutoDetalhe.Find(obs.Chave);
                        // The description is the removal message text, a space, and the extended
                        // name of the product linked to the detail found by the key.
                        obs.Descricao = msg.RemoverItemFicha + " " + pdet.PRODUTOS.NomeExtendido;
                        result.Item.ItensFichaRemocao[i] = obs;
                    }
                }
            }
            //------------ Fim de Preenche os dados Obs e Fita

            return result;
        }

        //Aplica nos itens dados complementares do pedido que serão usados.
        //Esses itens complementares sao: Obs, Fita removida, CodItemOrigem, etc
        private ItemEstruturaModel PreencherDadosEstruturaInternal(IUnitOptions options, ItemEstruturaModel estrutura)
        {
            // Fills the principal group and then every child group, each time through
            // PreencherDadosGrupoInternal.
            var result = estrutura.Clone();

            result.Principal = PreencherDadosGrupoInternal(options, result.Principal);
            if (result.Filhos == null)
            {
                // Replaced with an empty list so later loops over Filhos need no null check.
                result.Filhos = new SequenceList32<ItemGrupoModel>();
            }

            ItemGrupoModel grupo;
            for (int i = 0; i < result.Filhos.Count; i++)
            {
                grupo = PreencherDadosGrupoInternal(options, result.Filhos[i].Content);
                // Written back by index because PreencherDadosGrupoInternal returns a new clone.
                result.Filhos[i].Content = grupo;
            }

            return result;
        }

        /// <summary>
        /// Returns one new item code per copy produced by CriarListaEstruturaInternal, in insertion
        /// order. For example, a menu with quantity 3 leads to three Adicionar calls and three
        /// codes.
        /// </summary>
        private List<int> AdicionarItemInternal(IUnitOptions options, int codPedido, NovoItemParam param, ItemEstruturaModel estrutura)
        {
            var ret = new List<int>();

            int iCodigo;
            ItemEstruturaModel estrutureVar;
            var irep = Factory.CriarItemPedidoService(options);
            // Total validation is turned off for each copy's structure check.
            var param_vest = new ValidacaoEstruturaParam()
            {
                ValidarTotal = false
            };


            // Every later step works on this filled copy.
            var estruturaWorking = PreencherDadosEstruturaInternal(options, estrutura);


            //Reorganiza os Complementos para estrutura de perguntas
            if (VerificarEstruturaPergunta(estrutura)) 
            { estruturaWorking = ReorganizarComplementosEstruturaPergunta(estruturaWorking); }


            foreach (var estruturaTmp in CriarListaEstruturaInternal(options, estruturaWorking))
            {
                //vai ver se é o caso de acertar a qtd do filho
                //se bate com a do principal. Pois isso é feito quando vai inserir 2 docinhos e esta
                //sendo inseridos cada um individualmente de acordo com as qtds de cada complemento
                estrutureVar = AjustarQtdFilhoComplementoInternal(options, estruturaTmp);


                //Vai validar a estrutura
                irep.ValidarEstrutura(estrutureVar, param_vest).ThrowWhenFalse();

                //Pode atribuir o preco
                if (param.AtribuiPreco)
                {
                    var respAEst = irep.AtribuirPrecoEstrutura(estrutureVar, param.Valor);
                    respAEst.ThrowWhenFalse();
                    estrutureVar = respAEst.Model;
                }

                //Pode atribuir o preco do tamanho (maior preco)
                if (param.AtribuiPrecoTamanho)
                {
                    // When both pricing flags are set, this runs on the structure already priced
                    // by the previous step.
                    var respAEst = irep.AtribuirMaiorPrecoTamanho(estrutureVar);
                    respAEst.ThrowWhenFalse();
                    estrutureVar = respAEst.Model;
                }


                //Adiciona o item
                var resp = irep.Adicionar(codPedido, param, estrutureVar);

                resp.ThrowWhenFalse();
                iCodigo = resp.Model;



                ret.Add(iCodigo);
            }



            return ret;
        }

        public ListResponse<int> AdicionarItem(int codPedido, NovoItemParam param, ItemEstruturaModel estrutura)
        {
            ListResponse<int> resp = null;
            List<int> lcod = null;

            string trans = null;
            bool bcommit = false;

            IUnitOptions options = null;
            var control = Stopwatch.StartNew();
            try
            {
                // Each call creates its own unit and disconnects it in the outer finally block.
                options = UnitUtils.Create(Logger, DbSettings);
                var pserv = Factory.CriarPedidoService(options);
                var kserv = Factory.CriarComumPedidoService(options);

                var param_edicao = new ValidarEdicaoPedidoParam(validarFechamentoPedido: true);
                // The editing and delivery-status checks run before the transaction starts. A
                // failure here returns an error without touching the order.
                pserv.ValidarEdicao(codPedido, param_edicao).ThrowWhenFalse();
                pserv.VerificarStatusDelivery(codPedido).ThrowWhenFalse();

                try
                {
                    trans = options.Unit.StartTransaction();

                    lcod = AdicionarItemInternal(options, codPedido, param, estrutura);
                    // Set only after every copy has been inserted, so an exception leaves it false
                    // and the finally block rolls back.
                    bcommit = true;
                }
                finally
                {
                    if (trans != null)
                    {
                        if (bcommit)
                        {
                            options.Unit.CommitTransaction(trans);
                        }
                        else
                        {
                            options.Unit.RollbackTransaction(trans);
                        }
                        // Cleared after commit or rollback so the transaction is never ended
                        // twice.
                        trans = null;
                    }
                }

                // The steps below run after the commit. If one of them fails, the response is an
                // error even though the items are already saved.
                if (param.Origem == PedidoOrigens.Autoatendimento || param.Origem == PedidoOrigens.Garcom)
                {
                    pserv.AtualizarTagMobileNovoItem(codPedido).ThrowWhenFalse();
                }
                pserv.AtualizarValores(codPedido).ThrowWhenFalse();

                if (param.InserirMensagem)
                {
                    kserv.GerenciarFilaEnvio(codPedido).ThrowWhenFalse();
                }

                if (param.InserirMensagemNotificacao)
                {
                    var msg_param = param.CriarMensagemNotificacao(AlteracoesPedido.ItemAdicionado);
                    kserv.CriarMensagemNotificacao(codPedido, msg_param).ThrowWhenFalse();
                }

                resp = new ListResponse<int>(lcod);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                // A ResponseException carries its own failed response, which is converted into a
                // list response. Any other exception is wrapped directly.
                resp = ex.Response.ToListResponse<int>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                resp = new ListResponse<int>(ex);
            }
            finally
            {
                options?.Disconnect();
            }

            control.Stop();
            // Elapsed time is registered for successful and failed calls alike.
            this.Register(control.Elapsed);

            return resp;

        }

        public ListResponse<int> AdicionarItens(int codPedido, NovoItemParam param, IEnumerable<ItemEstruturaModel> estruturas)
        {
            ListResponse<int> resp = null;
            List<int> lcod;

            string trans = null;

            IUnitOptions options = null;
            try
            {
                options = UnitUtils.Create(Logger, DbSettings);
                var pserv = Factory.CriarPedidoService(options);
                var kserv = Factory.CriarComumPedidoService(options);

                var param_edicao = new ValidarEdicaoPedidoParam(validarFechamentoPedido: true);
                pserv.ValidarEdicao(codPedido, param_edicao).ThrowWhenFalse();
                pserv.VerificarStatusDelivery(codPedido).ThrowWhenFalse();


                var lRet = new List<int>();

                // One transaction covers every structure and also the value update and message
                // steps that follow.
                trans = options.Unit.StartTransaction();

                // When estruturas is empty, no items are added, but the totals and messages are
                // still processed.
                foreach (var estrutura in estruturas)
                {
                    lcod = AdicionarItemInternal(options, codPedido, param, estrutura);
                    lRet.AddRange(lcod);
                }


                pserv.AtualizarValores(codPedido).ThrowWhenFalse();

                if (param.InserirMensagem)
                {
                    kserv.GerenciarFilaEnvio(codPedido).ThrowWhenFalse();
                }

                if (param.InserirMensagemNotificacao)
                {
                    var msg_param = param.CriarMensagemNotificacao(AlteracoesPedido.ItemAdicionado);
                    kserv.CriarMensagemNotificacao(codPedido, msg_param).ThrowWhenFalse();
                }

                // The list of new codes covers all structures in input order.
                resp = new ListResponse<int>(lRet);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                resp = ex.Response.ToListResponse<int>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                resp = new ListResponse<int>(ex);
            }
            finally
            {
                if (trans != null)
                {
                    // The outcome is decided by the final response, so a failure in any step,
                    // including recalculating values or creating messages, rolls back every
                    // inserted item. If creating the unit fails, trans stays null and nothing is
                    // committed or rolled back.
                    if (resp?.Success == true)
                    {
                        options.Unit.CommitTransaction(trans);
                    }
                    else
                    {
                        options.Unit.RollbackTransaction(trans);
                    }
                }
                options?.Disconnect();
            }

            return resp;

        }
    }
}
