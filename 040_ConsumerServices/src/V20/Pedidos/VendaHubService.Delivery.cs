/*
 * Exposes the delivery side of the sales hub. It reads delivery info, links or unlinks a customer
 * and an address, changes delivery type, status, note and schedule, checks or changes the delivery
 * fee, and decides whether an order needs a collaborator. Each public method creates its own
 * options with UnitUtils.Create, builds domain services from those options through Factory, and
 * calls Disconnect in finally. VincularCliente, DesvincularCliente, AtualizarStatus and
 * ModificarTaxaEntrega start a transaction and commit it only when the final response reports
 * Success, otherwise rolling it back. Errors are logged and returned as failed responses, never
 * rethrown to the caller.
 */
using FirebirdSql.Data.FirebirdClient;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.ServiceAbstractions.Services;
using Consumer.Services.V20.Pedidos.Extensoes;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Threading.Tasks;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.DeliveryModels;
using Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;
using Consumer.Services.Extensoes;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.ComumPedidoModels;


namespace Consumer.Services.V20.Pedidos
{
    public partial class VendaHubService : HubService, IVendaHubService
    {
        /// <summary>
        /// Reads the delivery row for the order and maps it, with its address and status, into one
        /// model. The order origin is fetched first through the order service on the same options.
        /// Only iFood orders get ProvedorOrigem filled in.
        /// </summary>
        public SingleResponse<DeliveryInfoModel> SelecionarDeliveryInfo(int codPedido)
        {
            // Starts as null so the null-conditional Disconnect in finally is skipped when Create
            // itself throws.
            IUnitOptions options = null;

            try
            {
                options = UnitUtils.Create(Logger, DbSettings);

                var pedidoOrigens = Factory.CriarPedidoService(options).SelecionarOrigemPedido(codPedido);
                var entity = options.Unit.Delivery.Find(codPedido);

                if (entity == null)
                {
                    // A missing delivery row aborts with the NaoLocalizado message formatted with
                    // the order code. That exception then ends up in one of the catch blocks
                    // below.
                    throw new Consumer.CommonObjects.RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedido));
                }

                var model = Mapper.MapDeliveryInfo(entity);
                model.EnderecoDelivery = Mapper.MapEnderecoDelivery(entity);
                model.StatusDelivery = Mapper.MapStatusDelivery(entity);

                // Any other origin leaves ProvedorOrigem as the mapper produced it. For iFood,
                // Codigo is the enum value cast to short.
                if (pedidoOrigens.Model == PedidoOrigens.Ifood)
                {
                    model.ProvedorOrigem = new ProvedorOrigemModel()
                    {
                        Codigo = (short)pedidoOrigens.Model
                    };
                }

                return new SingleResponse<DeliveryInfoModel>(model);
            }
            catch (ResponseException ex)
            {
                // A ResponseException already carries a built response. It is logged as a response
                // and converted to the typed SingleResponse, keeping its content rather than
                // wrapping the exception.
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToSingleResponse<DeliveryInfoModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                // Any other failure becomes a failed response built from the exception, so callers
                // always get a response object.
                return new SingleResponse<DeliveryInfoModel>(ex);
            }
            finally
            {
                options?.Disconnect();
            }
        }

        /// <summary>
        /// Serviço responsável por vincular um delivery a um cliente.
        /// </summary>
        /// <param name="codPedido">Código do pedido</param>
        /// <param name="param">Modelo de vinculação</param>
        /// <returns>Resposta contendo o estado da execução</returns>
        public IExecutionResponse VincularCliente(int codPedido, VincularClienteParam param)
        {
            // Stays null until either the success path or a catch assigns it. The finally block
            // reads it to choose between commit and rollback.
            IExecutionResponse response = null;
            // Non-null only after StartTransaction returned. The finally block uses this as the
            // marker that a commit or rollback is owed.
            string trans = null;
            IUnitOptions options = null;

            try
            {
                // Only CodigoCliente is filled. DesvincularCliente passes the same type with
                // nothing set.
                var clienteModel = new AtualizacaoClienteParam()
                {
                    CodigoCliente = param.CodigoCliente
                };

                options = UnitUtils.Create(Logger, DbSettings);
                var pedidoService = Factory.CriarPedidoService(options);
                var deliveryService = Factory.CriarDeliveryService(options);
                var pedidoComumService = Factory.CriarComumPedidoService(options);

                // The transaction opens after the services were built from these same options, and
                // before the first write.
                trans = options.Unit.StartTransaction();
                // ThrowWhenFalse routes a failed step into the catch blocks, so the later steps
                // are skipped and response ends unsuccessful, which triggers rollback.
                pedidoService.AlterarCliente(codPedido, clienteModel).ThrowWhenFalse();

                // With IncluirDelivery false, only the order's customer changes. The delivery row
                // and the send queue are not touched.
                if (param.IncluirDelivery)
                {
                    deliveryService.VincularCliente(codPedido, param.CodigoCliente).ThrowWhenFalse();
                    pedidoComumService.GerenciarFilaEnvio(codPedido).ThrowWhenFalse();
                }

                // The CRM message is created whether or not IncluirDelivery was set, and it sits
                // inside the same transaction.
                pedidoComumService.CriarMensagemNovoPedidoCrm(codPedido).ThrowWhenFalse();

                response = new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                response = ex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new ExecutionResponse(ex);
            }
            finally
            {
                if (trans != null)
                {
                    // Comparing with true also covers a null response, which falls into rollback.
                    if (response?.Success == true)
                    {
                        options.Unit.CommitTransaction(trans);
                    }
                    else
                    {
                        options.Unit.RollbackTransaction(trans);
                    }
                }

                // Disconnect comes after commit or rollback, because both go through options.Unit.
                options?.Disconnect();
            }

            return response;
        }

        /// <summary>
        /// Mirrors VincularCliente without the CRM message. The order's customer is updated with an
        /// empty parameter, and the delivery link is removed only when incluirDelivery is true.
        /// </summary>
        public IExecutionResponse DesvincularCliente(int codPedido, bool incluirDelivery)
        {
            IExecutionResponse response = null;
            string trans = null;
            IUnitOptions options = null;

            try
            {
                // No CodigoCliente is set here, unlike the parameter built in VincularCliente.
                var clienteModel = new AtualizacaoClienteParam();

                options = UnitUtils.Create(Logger, DbSettings);
                var pedidoService = Factory.CriarPedidoService(options);
                var deliveryService = Factory.CriarDeliveryService(options);
                var pedidoComumService = Factory.CriarComumPedidoService(options);

                trans = options.Unit.StartTransaction();
                pedidoService.AlterarCliente(codPedido, clienteModel).ThrowWhenFalse();

                if (incluirDelivery)
                {
                    deliveryService.DesvincularCliente(codPedido).ThrowWhenFalse();
                    pedidoComumService.GerenciarFilaEnvio(codPedido).ThrowWhenFalse();
                }

                response = new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                response = ex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new ExecutionResponse(ex);
            }
            finally
            {
                if (trans != null)
                {
                    // Same rule as above: only a response with Success true commits, and a null or
                    // failed one rolls back.
                    if (response?.Success == true)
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

            return response;
        }

        /// <summary>
        /// Runs without a transaction. If the queue step fails after VincularEndereco succeeded, a
        /// failed response is returned but the address step has already run.
        /// </summary>
        public IExecutionResponse VincularEnderecoDelivery(int codPedido, int codEndereco)
        {
            IUnitOptions options = null;

            try
            {
                options = UnitUtils.Create(Logger, DbSettings);

                var deliveryService = Factory.CriarDeliveryService(options);
                var comumPedidoService = Factory.CriarComumPedidoService(options);

                deliveryService.VincularEndereco(codPedido, codEndereco).ThrowWhenFalse();
                comumPedidoService.GerenciarFilaEnvio(codPedido).ThrowWhenFalse();

                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
            finally
            {
                options?.Disconnect();
            }
        }

        /// <summary>
        /// Thin wrapper that returns the delivery service's response unchanged. Only thrown
        /// exceptions are converted here.
        /// </summary>
        public IExecutionResponse AtualizarTipoEntrega(int codPedido, EntregaTipos tipo)
        {
            IUnitOptions options = null;

            try
            {
                options = UnitUtils.Create(Logger, DbSettings);

                var deliveryService = Factory.CriarDeliveryService(options);

                return deliveryService.AtualizarTipoEntrega(codPedido, tipo);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
            finally
            {
                options?.Disconnect();
            }
        }

        /// <summary>
        /// Atualiza o status de um delivery.
        /// </summary>
        /// <param name="codPedido">Código do pedido a ter o status atualizado</param>
        /// <param name="param">Modelo de parâmetros</param>
        /// <returns>Resposta contendo o estado da execução</returns>
        public IExecutionResponse AtualizarStatus(int codPedido, AtualizacaoStatusParam param)
        {
            IExecutionResponse response = null;
            string trans = null;
            IUnitOptions options = null;

            try
            {
                options = UnitUtils.Create(Logger, DbSettings);

                var deliveryService = Factory.CriarDeliveryService(options);
                var comumPedidoService = Factory.CriarComumPedidoService(options);

                // A missing Momento is filled with the database server's clock before the
                // transaction starts. This writes into the caller's param object.
                if (!param.Momento.HasValue)
                {
                    param.Momento = options.Unit.Db.ObterDataHoraServidor();
                }

                trans = options.Unit.StartTransaction();
                // The status result is kept as it is, not passed through ThrowWhenFalse. A failed
                // status update still reaches the notification block, and it is rolled back in
                // finally because Success is false.
                response = deliveryService.AtualizarStatus(codPedido, param);

                if (param.InserirMensagemNotificacao)
                {
                    // The notification starts as AlterarDeliveryStatus with type Delivery. When
                    // the change came from a list, its Alteracao is switched to
                    // AlterarDeliveryStatusLista.
                    var mensagemNotificacao = param.CriarMensagemNotificacao(AlteracoesPedido.AlterarDeliveryStatus);
                    mensagemNotificacao.Tipo = PedidosTipo.Delivery;

                    if (param.OrigemLista)
                    {
                        mensagemNotificacao.Alteracao = AlteracoesPedido.AlterarDeliveryStatusLista;
                    }

                    // A failed notification throws, and the catch replaces the status response
                    // with a failed one, so the status change is rolled back too.
                    comumPedidoService.CriarMensagemNotificacao(codPedido, mensagemNotificacao).ThrowWhenFalse();
                }
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new ExecutionResponse(ex);
            }
            finally
            {
                if (trans != null)
                {
                    if (response?.Success == true)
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

            // Returns the delivery service's own response on success, not a new ExecutionResponse.
            return response;
        }

        /// <summary>
        /// Returns the delivery service's response. On an exception it returns a
        /// SingleResponse&lt;bool&gt; carrying the error, typed as IExecutionResponse.
        /// </summary>
        public IExecutionResponse AtualizarObservacaoDelivery(int codPedido, string observacao)
        {
            IExecutionResponse response;
            IUnitOptions options = null;

            try
            {
                options = UnitUtils.Create(Logger, DbSettings);
                var deliveryService = Factory.CriarDeliveryService(options);

                response = deliveryService.AtualizarObservacao(codPedido, observacao);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<bool>(ex);
            }
            finally
            {
                options?.Disconnect();
            }

            return response;
        }

        /// <summary>
        /// A null datahora is passed straight to the service, and this method does not validate it.
        /// </summary>
        public IExecutionResponse AtualizarAgendamento(int codPedido, DateTime? datahora)
        {
            IExecutionResponse response;
            IUnitOptions options = null;

            try
            {
                options = UnitUtils.Create(Logger, DbSettings);
                var deliveryService = Factory.CriarDeliveryService(options);

                response = deliveryService.AtualizarAgendamento(codPedido, datahora);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<bool>(ex);
            }
            finally
            {
                options?.Disconnect();
            }

            return response;
        }

        /// <summary>
        /// Verifica a taxa de entrega para um determinado pedido
        /// </summary>
        /// <param name="codPedido">Código do pedido</param>
        /// <param name="codEndereco">Código do endereco</param>
        /// <returns>Resposta especial contendo a taxa a ser aplicada ao pedido</returns>
        public async Task<SingleResponse<VerificacaoTaxaModel>> VerificarTaxaEntregaAsync(int codPedido, int codEndereco, bool forcarAtualizacao)
        {
            IUnitOptions options = null;

            try
            {
                options = UnitUtils.Create(Logger, DbSettings);

                var deliveryService = Factory.CriarDeliveryService(options);

                // The await keeps the call inside try, so asynchronous failures reach the catch
                // and Disconnect runs only after the service finishes. Returning the task
                // unawaited would run finally first.
                return await deliveryService.VerificarTaxaEntregaAsync(codPedido, codEndereco, forcarAtualizacao);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<VerificacaoTaxaModel>(ex);
            }
            finally
            {
                options?.Disconnect();
            }
        }

        /// <summary>
        /// Sets or clears the delivery fee of an order in one transaction. It updates the order
        /// value, the delivery's fee link and, when set, the linked customer address. The message
        /// returned as Model explains when the value was left unchanged.
        /// </summary>
        public SingleResponse<string> ModificarTaxaEntrega(int codPedido, int? codTaxa)
        {
            SingleResponse<string> response = null;
            string trans = null;
            // Stays null unless an online order keeps its delivery value. It then travels back as
            // the response Model.
            string mensagem = null;
            IUnitOptions options = null;

            try
            {
                options = UnitUtils.Create(Logger, DbSettings);
                var pedidoService = Factory.CriarPedidoService(options);

                // The transaction starts before the lookups, so the reads and all modifications
                // below share it.
                trans = options.Unit.StartTransaction();

                var pedidoEntity = options.Unit.Pedido.Find(codPedido);
                if (pedidoEntity == null)
                {
                    throw new Consumer.CommonObjects.RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedido));
                }

                var deliveryEntity = options.Unit.Delivery.Find(codPedido);
                if (deliveryEntity == null)
                {
                    throw new Consumer.CommonObjects.RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedido));
                }

                ENDERECO clienteEnderecoEntity = null;

                // A null or zero CODIGOENDERECO means no address is loaded, and the address update
                // below is skipped.
                if (deliveryEntity.CODIGOENDERECO.GetValueOrDefault() > 0)
                {
                    clienteEnderecoEntity = options.Unit.Endereco.Find(deliveryEntity.CODIGOENDERECO.GetValueOrDefault());
                }

                if (codTaxa != null)
                {
                    var taxaEntity = options.Unit.TaxaEntrega.Find(codTaxa.Value);
                    if (taxaEntity == null)
                    {
                        throw new Consumer.CommonObjects.RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codTaxa));
                    }

                    // For an order that is not online, a fee with VALOR 5.00 sets VALORENTREGA to
                    // 5.00. An online order keeps its value and gets the message, but still
                    // receives the fee code below.
                    if (!pedidoEntity.IsOnline())
                    {
                        pedidoEntity.VALORENTREGA = taxaEntity.VALOR;
                    }
                    else
                    {
                        mensagem = "Valor não será alterado para pedidos online";
                    }

                    deliveryEntity.CODIGOTAXAENTREGA = taxaEntity.CODIGO;

                    // The chosen fee code is also stored on the customer address, when one was
                    // loaded.
                    if (clienteEnderecoEntity != null)
                    {
                        clienteEnderecoEntity.CODIGOTAXAENTREGA = taxaEntity.CODIGO;
                    }
                }
                else
                {
                    // With codTaxa null, the value is zeroed and the fee link cleared even for
                    // online orders. The address's fee code is left as it was.
                    pedidoEntity.VALORENTREGA = decimal.Zero;
                    deliveryEntity.CODIGOTAXAENTREGA = null;
                }

                // All entity changes are written before AtualizarValores runs, so that update
                // works on the new fee state within the same transaction.
                options.Unit.Pedido.Modify(pedidoEntity);
                options.Unit.Delivery.Modify(deliveryEntity);

                if (clienteEnderecoEntity != null)
                {
                    options.Unit.Endereco.Modify(clienteEnderecoEntity);
                }

                // A failure here throws, and the finally block rolls back every fee change made
                // above.
                pedidoService.AtualizarValores(codPedido).ThrowWhenFalse();
                response = new SingleResponse<string>(mensagem);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                response = ex.Response.ToSingleResponse<string>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<string>(ex);
            }
            finally
            {
                if (trans != null)
                {
                    if (response?.Success == true)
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

            return response;
        }

        /// <summary>
        /// Answers true for Avulso orders, and for Delivery orders whose delivery type is Moto. Any
        /// other order type answers false. No transaction is used, since nothing is written.
        /// </summary>
        public SingleResponse<bool> VerificarNecessidadeColaborador(int codPedido)
        {
            SingleResponse<bool> response = null;
            IUnitOptions options = null;
            // Default answer for order types that the switch below does not list.
            var isOpened = false;

            try
            {
                options = UnitUtils.Create(Logger, DbSettings);

                var pedidoEntity = options.Unit.Pedido.Find(codPedido);
                if (pedidoEntity == null)
                {
                    throw new Consumer.CommonObjects.RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedido));
                }

                PedidosTipo pedidoTipo = pedidoEntity.RetornarTipo();

                switch (pedidoTipo)
                {
                    case PedidosTipo.Delivery:
                        // A Delivery order without a delivery row is treated as not found rather
                        // than as false.
                        var deliveryEntity = options.Unit.Delivery.Find(codPedido);
                        if (deliveryEntity == null)
                        {
                            throw new Consumer.CommonObjects.RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedido));
                        }

                        isOpened = deliveryEntity.RetornarTipoEntrega() == EntregaTipos.Moto;
                        break;
                    case PedidosTipo.Avulso:
                        isOpened = true;
                        break;
                }

                response = new SingleResponse<bool>(isOpened);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                response = ex.Response.ToSingleResponse<bool>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<bool>(ex);
            }
            finally
            {
                options?.Disconnect();
            }

            return response;
        }
    }

    public partial class VendaHubService : HubService, IVendaHubService
    {
        /// <summary>
        /// Builds a new ServiceCreator on each call, with this hub's Logger and DbSettings.
        /// </summary>
        private ServiceCreator GetServiceCreator()
        {
            return new ServiceCreator(Logger, DbSettings);
        }

        /// <summary>
        /// Returns the service fee rate for an order type. Mesa always qualifies, Balcao only when
        /// CobrarTaxaServicoPedidoBalcao is set, and any other type gets null. An existing rate
        /// wins over the configured one. For example, Mesa with taxaAtual null and
        /// PercentualTaxaServico 10 yields 10, while Delivery yields null whatever taxaAtual holds.
        /// </summary>
        private decimal? RetornarTaxaServicoInternal(PedidosTipo tipo, decimal? taxaAtual)
        {
            decimal? taxa = null;

            var pedidoConfig = ConfiguracaoFlyweight.GetPedidoConfig(false);

            if (tipo == PedidosTipo.Mesa || (tipo == PedidosTipo.Balcao && pedidoConfig.CobrarTaxaServicoPedidoBalcao))
            {
                if (taxaAtual != null)
                {
                    taxa = taxaAtual;
                }
                else
                {
                    // A null configured percentage stays null rather than becoming zero. Otherwise
                    // the value is converted to decimal.
                    taxa = pedidoConfig.PercentualTaxaServico == null ? (decimal?)null : (decimal)pedidoConfig.PercentualTaxaServico.GetValueOrDefault();
                }
            }

            return taxa;
        }

        /// <summary>
        /// Returns true only when the order has no password yet, UtilizaSenha is enabled, and the
        /// order service's VerificarModuloSenha for this type answers true. It uses the caller's
        /// options, so the check runs on the caller's unit.
        /// </summary>
        private bool VerificarCriacaoSenhaInternal(IUnitOptions options, PedidosTipo tipo, int? senhaAtual)
        {
            bool criarSenha = false;

            if (senhaAtual == null)
            {
                var pedidoConfig = ConfiguracaoFlyweight.GetPedidoConfig(false);
                if (pedidoConfig.UtilizaSenha)
                {
                    var senhaDeliveryResponse = Factory.CriarPedidoService(options).VerificarModuloSenha(tipo);

                    // A failed check throws instead of returning false, leaving the error to the
                    // caller's catch blocks.
                    senhaDeliveryResponse.ThrowWhenFalse();
                    criarSenha = senhaDeliveryResponse.Model;
                }
            }

            return criarSenha;
        }
    }
}
