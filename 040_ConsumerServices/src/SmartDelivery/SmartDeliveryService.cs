/*
 * Groups open delivery orders into delivery groups and lists orders and groups by delivery status.
 * Every query starts from ListarPedidos, which keeps open orders that have a contact, delivery
 * type 1, a stored address entity and one of the requested status codes, sorted by opening time.
 * Grouping moves orders from status "I" to "P" and appends them to a new or existing group with
 * rising sequence numbers. It then saves, asks PedidoService to queue the orders, and sends a
 * notification for each one through srvComumPedido. Ungrouping reverses these changes and stamps
 * DATADELETE on a group left empty. Inicializar must run before grouping or ungrouping, because
 * srvComumPedido is assigned only there.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Services.Pedido;
using Consumer.Services.SmartDelivery.Models;
using Consumer.ServiceAbstractions.Services.All;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.ComumPedidoModels;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Consumer.Services.SmartDelivery
{
    /// <summary>
    /// Db, Logger and SrvFactory come from ServiceContext; these constructors only forward the
    /// logger and the connection string or existing context to it.
    /// </summary>
    public class SmartDeliveryService : ServiceContext
    {
        /// <summary>
        /// Assigned only in Inicializar. It stays null if SrvFactory is null, and then the
        /// notification calls in AgruparPedidos and DesagruparPedido throw inside their try blocks.
        /// </summary>
        private IComumPedidoService srvComumPedido;

        public SmartDeliveryService()
        {
        }

        public SmartDeliveryService(ILogger logger, string connectionString) : base(logger, connectionString)
        {
        }

        public SmartDeliveryService(ILogger logger, CALVONO.Consumer.Data.Context.ConsumerContext context) : base(logger, context)
        {
        }

        public override void Inicializar()
        {
            srvComumPedido = SrvFactory?.CriarComumPedidoService(null);
        }

        /// <summary>
        /// Returns an unexecuted query, so callers can add further Where clauses before it runs.
        /// The status array becomes an IN list; for example, ListarPedidos("P", "I") keeps orders
        /// whose delivery status is P or I.
        /// </summary>
        private IQueryable<CALVONO.Consumer.Data.Entities.PEDIDOS> ListarPedidos(params string[] statusDelivery)
        {
            return Db.PEDIDOS.Listar()
                .Where(p => 
                    p.CONTATOS != null &&
                    p.DATAFECHAMENTO == null &&
                    p.DELIVERY.CODIGOTIPOENTREGA == 1 &&
                    p.DELIVERY.ENDERECODB != null &&
                    statusDelivery.Contains(p.DELIVERY.STATUS)
                ) // Desconsiderar pedidos sem cliente
                .OrderBy(p => p.DATAABERTURA)
                ;
        }

        /// <summary>
        /// Puts the given orders into a new group when existingGroupId is null, or into the stored
        /// group with that code otherwise. All changes are saved in one SaveChanges call, and any
        /// exception undoes the context's pending changes, so a batch is added as a whole or not at
        /// all. On success it returns the group code.
        /// </summary>
        private SingleResponse<int> AgruparPedidos(int[] orders, int? codigoUsuario = null, int? existingGroupId = null)
        {
			try
			{
                CALVONO.Consumer.Data.Entities.GRUPOENTREGA grupo = null;
				if (!existingGroupId.HasValue) {
                    grupo = new CALVONO.Consumer.Data.Entities.GRUPOENTREGA
                    {
                        CODIGOUSUARIO = codigoUsuario,
                        DATAINSERT = DateTime.Now
                    };

                    Db.GRUPOENTREGA.Add(grupo);
                }
                else
                {
                    grupo = Db.GRUPOENTREGA.Find(existingGroupId);
                    if (grupo == null)
                        throw new Exception(String.Format(Resources.Services.SmartDeliveryServiceRes.GrupoEntregaNaoEncontrado, existingGroupId));
                }

                var mensagemParam = new MensagemNotificacaoParam
                {
                    Alteracao = AlteracoesPedido.StatusDelivery,
                    OrigemOperacao = OrigemOperacao.Operador,
                    NomeEstacao = null
                };
                var lstOrderIdsAdded = new List<int>();
                // Numbering continues after the group's highest sequence. If existing links hold 1
                // and 2, the next two orders get 3 and 4. A group with no links yields null here,
                // so numbering starts at 1.
                var sequencia = grupo.PEDIDOGRUPOENTREGA.Max((CALVONO.Consumer.Data.Entities.PEDIDOGRUPOENTREGA s) => s.SEQUENCIA) ?? 0;
                foreach (var orderId in orders)
                {
                    // An unknown id gives null, and the property access on the next line throws,
                    // which rolls back the whole batch.
                    var orderDb = Db.PEDIDOS.FirstOrDefault(p => p.CODIGO == orderId);
                    // Only orders in status "I" may be grouped. A single order in any other status
                    // aborts every order in the call.
                    if (orderDb.DELIVERY.STATUS != "I")
                    {
                        throw new Exception(string.Format(Resources.Services.SmartDeliveryServiceRes.StatusPedidoNaoPermiteAgrupamento, orderDb.CODIGO));
                    }
                    // Moves the order to "P" and stamps the time preparation started.
                    orderDb.DELIVERY.STATUS = "P";
                    orderDb.DELIVERY.PREPAROINICIADOEM = DateTime.Now;
                    grupo.PEDIDOGRUPOENTREGA.Add(new CALVONO.Consumer.Data.Entities.PEDIDOGRUPOENTREGA
                    {
                        CODIGOPEDIDO = orderDb.CODIGO,
                        SEQUENCIA = ++sequencia,
                        DATAINSERT = DateTime.Now
                    });
                    lstOrderIdsAdded.Add(orderDb.CODIGO);


                    // Sends a notification per order with a status-delivery change made by an
                    // operator and no station name.
                    srvComumPedido.CriarMensagemNotificacao(orderDb.CODIGO, mensagemParam);
                }
                // For a new group, CODIGO gets its value from this save, which is why the log text
                // and the return value below read it afterwards.
                Db.SaveChanges();

                
                // Created only after the save, so the queue request covers orders whose grouping
                // is already stored; only the orders added in this call are passed.
                var pedidoService = new PedidoService(Logger, Db);
                pedidoService.SolicitarEnvioPedidosFila(lstOrderIdsAdded);


				// Automatic grouping has no user code, so the log entry is attributed to
				// "sistema".
				var strUsuario = codigoUsuario is null ? "sistema" : $"{codigoUsuario}";
                var str = $"Pedido(s) {String.Join(",", orders)} adicionado(s) ao grupo {grupo.CODIGO}";
                
				Logger?.WriteInfo(str, strUsuario);

                return new SingleResponse<int>(grupo.CODIGO);
            }
            catch (Exception e)
            {
                ConsumerContext.UndoingChangesDbContextLevel(Db);
                return new SingleResponse<int>(e, "Não foi possível fazer o agrupamento");
            }
        }

        /// <summary>
        /// Task.FromResult wraps an already computed result, so the grouping runs synchronously on
        /// the caller's thread.
        /// </summary>
        public async Task<SingleResponse<int>> AgruparPedidosManual(int[] orders, int codigoUsuario, int? existingGroupId) =>
            await Task.FromResult(AgruparPedidos(orders, codigoUsuario, existingGroupId));

        /// <summary>
        /// Has no user code and no existing group, so each call creates a new group holding just
        /// this one order.
        /// </summary>
        public async Task<SingleResponse<int>> AgruparPedidoAutomaticamente(int orderId) =>
            await Task.FromResult(AgruparPedidos(new[] { orderId }));

        public async Task<SingleResponse<int>> DesagruparPedido(int orderId, int codigoUsuario)
        {
            try
            {
                // 1. Marcar o Pedido como Novo
                var pedidoDb = Db.PEDIDOS.Find(orderId);
                // An order links to at most one group through this single navigation property;
                // null means it is not grouped. An unknown order id makes pedidoDb null, and the
                // access here throws instead.
                if (pedidoDb.PEDIDOGRUPOENTREGA is null)
                {
                    throw new Exception(string.Format(Resources.Services.SmartDeliveryServiceRes.PedidoNaoEstaAgrupado, pedidoDb.CODIGO));
                }

                // Returns the order to status "I" and clears the preparation time, so it shows up
                // again in ListarPedidosParaProduzir.
                pedidoDb.DELIVERY.STATUS = "I";
                pedidoDb.DELIVERY.PREPAROINICIADOEM = null;
                pedidoDb.ITENSPEDIDO.ForEach(i => i.IMPRESSO = "N"); // Itens devem ser reimpressos

                // 2. Remover PedidoGrupoEntrega
                var deleted = Db.PEDIDOGRUPOENTREGA.Remove(pedidoDb.PEDIDOGRUPOENTREGA);
                // Saving before the group is checked means the group's link collection no longer
                // includes the removed link when it is counted.
                await Db.SaveChangesAsync();

                // 3. Verificar se o Grupo deve ser "deletado"
                var grupoDb = Db.GRUPOENTREGA.Find(deleted.CODIGOGRUPOENTREGA);
                // An empty group is not removed; it is marked with DATADELETE.
                if (grupoDb.PEDIDOGRUPOENTREGA.Count == 0)
                {
                    grupoDb.DATADELETE = DateTime.Now;
                    await Db.SaveChangesAsync();
                }
                Logger?.WriteInfo($"Pedido {deleted.CODIGOPEDIDO} removido do grupo {deleted.CODIGOGRUPOENTREGA}", codigoUsuario.ToString());

                // 4. Notificar Mudança aos clientes
                var mensagemParam = new MensagemNotificacaoParam
                {
                    Alteracao = AlteracoesPedido.StatusDelivery,
                    OrigemOperacao = OrigemOperacao.Operador,
                    NomeEstacao = null
                };
                srvComumPedido.CriarMensagemNotificacao(pedidoDb.CODIGO, mensagemParam);
				


                return new SingleResponse<int>(orderId);
            }
            catch(Exception e)
            {
                return new SingleResponse<int>(e);
            }
        }

        /// <summary>
        /// Loads the order by key and maps it; any exception becomes a failed response carrying the
        /// innermost exception message.
        /// </summary>
        public async Task<SingleResponse<SdOrderDetailResponse>> ObterPedidoDetalhe(int codigoPedido)
        {
            var response = new SingleResponse<SdOrderDetailResponse>();

            try
            {
                var pedidoDb = await Db.PEDIDOS.FindAsync(codigoPedido);
                response.Model = SdOrderDetailResponse.ConvertFrom(pedidoDb);
                response.Success = true;
            }
            catch(Exception e)
            {
                response.Success = false;
                response.ErrorMessage = e.GetInnerMostExceptionMessage();
            }

            return response;
        }

        public async Task<ListResponse<SdOrderDetailItemResponse>> ObterPedidoDetalheItens(int codigoPedido)
        {
            var response = new ListResponse<SdOrderDetailItemResponse>();

            try
            {
                var pedidoDb = await Db.PEDIDOS.FindAsync(codigoPedido);
                // Only top-level items, those without CODIGOPAI, are passed to the list
                // conversion.
                response.Model = SdOrderDetailItemResponse.ConvertFromList(pedidoDb.ITENSPEDIDO.Listar().Where((CALVONO.Consumer.Data.Entities.ITENSPEDIDO i) => 
                    !i.CODIGOPAI.HasValue));
                response.Success = true;
            }
            catch(Exception e)
            {
                response.Success = false;
                response.ErrorMessage = e.GetInnerMostExceptionMessage();
            }

            return response;
        }

        /// <summary>
        /// Lists orders in status "I" that are in no group, oldest first. With createdBefore set,
        /// only orders opened strictly before that time are kept.
        /// </summary>
        public ListResponse<SdOrderToGroupResponse> ListarPedidosParaProduzir(DateTime? createdBefore = null)
        {
            var response = new ListResponse<SdOrderToGroupResponse>();

            try
            {
                var pedidosQuery = ListarPedidos("I");

                pedidosQuery = pedidosQuery.Where(p => p.PEDIDOGRUPOENTREGA == null);

                if(createdBefore != null)
                {
                    pedidosQuery = pedidosQuery.Where(p => p.DATAABERTURA < createdBefore);
                }

                // The query is handed over unexecuted; it runs when ConvertFromList enumerates it.
                response.Model = SdOrderToGroupResponse.ConvertFromList(pedidosQuery);
                response.Success = true;

            }
            catch(Exception e)
            {
                response.Success = false;
                response.ErrorMessage = e.GetInnerMostExceptionMessage();
            }

            return response;
        }

        public async Task<ListResponse<SdGroupResponse>> ListarPedidosEmProducao()
        {
            var response = new ListResponse<SdGroupResponse>();

            try
            {
                // Finds groups that contain at least one open order in status "P" or "I". Distinct
                // makes a group with several such orders appear only once. Each group's item list
                // is built later from all its links, not just the orders matched here.
                var gruposQuery = ListarPedidos("P", "I").Where(p => p.PEDIDOGRUPOENTREGA != null).Select(p => p.PEDIDOGRUPOENTREGA.GRUPOENTREGA).Distinct();
                response.Model = await ConvertFromListAsync(gruposQuery);
                response.Success = true;
            }
            catch(Exception e)
            {
                response.Success = false;
                response.ErrorMessage = e.GetInnerMostExceptionMessage();
            }

            return response;
        }

        public async Task<ListResponse<SdGroupResponse>> ListarPedidosParaEntrega() 
        {
            var response = new ListResponse<SdGroupResponse>();

            try
            {
                // Same shape as ListarPedidosEmProducao, but it selects groups through orders
                // whose status is "A" or "S".
                var gruposQuery = ListarPedidos("A", "S").Where(p => p.PEDIDOGRUPOENTREGA != null).Select(p => p.PEDIDOGRUPOENTREGA.GRUPOENTREGA).Distinct();
                response.Model = await ConvertFromListAsync(gruposQuery);
                response.Success = true;
            }
            catch(Exception e)
            {
                response.Success = false;
                response.ErrorMessage = e.GetInnerMostExceptionMessage();
            }

            return response;
        }

        /// <summary>
        /// Groups each ungrouped order that has waited past the configured time limit, putting it
        /// into a new group of its own.
        /// </summary>
        public async Task<ExecutionResponse> AgruparPedidosExpirados()
        {
            var response = new ExecutionResponse(false);

            try
            {
                var configService = new SdConfigurarService(null, Db);
                var settings = configService.ObterConfiguracoes();
                if(settings.Success == false)
                {
                    throw new Exception(Resources.Services.SmartDeliveryServiceRes.ImpossivelObterConfiguracoesSmartDelivery);
                }

                // With TempoLimiteEmMinutos = 15 and the time now 12:00, the cutoff is 11:45, so
                // orders opened before 11:45 are grouped.
                var createdBefore = DateTime.Now.AddMinutes(-1 * settings.Model.TempoLimiteEmMinutos);

                var pedidosParaAgrupar = ListarPedidosParaProduzir(createdBefore);
                // If the listing fails, nothing is grouped, but the response still reports
                // success.
                if (pedidosParaAgrupar.Success)
                {
                    foreach (var pedido in pedidosParaAgrupar.Model)
                    {
                        // Each result is ignored. An order that fails to group does not stop the
                        // orders after it, and its own changes are undone inside AgruparPedidos.
                        await AgruparPedidoAutomaticamente(pedido.orderId);
                    }
                }


                response.Success = true;
            }
            catch(Exception e)
            {
                response.Success = false;
                response.ErrorMessage = e.GetInnerMostExceptionMessage();
            }
            
            return response;
        }

        /// <summary>
        /// Same selection as ListarPedidosEmProducao, restricted to orders in status "P".
        /// </summary>
        public async Task<ListResponse<SdGroupResponse>> ListarGruposComPedidosComItemParaImpressao()
        {
            var response = new ListResponse<SdGroupResponse>();

            try
            {
                var gruposQuery = ListarPedidos("P").Where(
                    p => p.PEDIDOGRUPOENTREGA != null
                )
                .Select(p => p.PEDIDOGRUPOENTREGA.GRUPOENTREGA)
                .Distinct();

                response.Model = await ConvertFromListAsync(gruposQuery);
                response.Success = true;

            }
            catch(Exception e)
            {
                response.Success = false;
                response.ErrorMessage = e.GetInnerMostExceptionMessage();
            }

            return response;
        }

        /// <summary>
        /// Every group reaching here was selected through an order's link, so the link collection
        /// has at least one entry. The delivery person's name and phone come from the first link's
        /// order. groupCreatedBy is null for automatic groups, which have no user.
        /// </summary>
        private SdGroupResponse ConvertFrom(CALVONO.Consumer.Data.Entities.GRUPOENTREGA grupoDb)
        {
			return new SdGroupResponse
			{
                groupId = grupoDb.CODIGO,
                groupCreatedAt = grupoDb.DATAINSERT,
                groupCreatedBy = grupoDb.USUARIOS?.CONTATOS.PrimeiroNome,
                groupDeliveryManName = grupoDb.PEDIDOGRUPOENTREGA.FirstOrDefault().PEDIDOS.CONTATOSCOLABORADOR?.NOME,
                groupDeliveryManPhone = grupoDb.PEDIDOGRUPOENTREGA.FirstOrDefault().PEDIDOS.CONTATOSCOLABORADOR?.FONEPRINCIPAL,
                items = grupoDb.PEDIDOGRUPOENTREGA.Where(r => r.PEDIDOS.DELIVERY != null && r.PEDIDOS.DELIVERY.ENDERECODB != null).OrderBy(r => r.SEQUENCIA).ToList().Select(r => ConvertFrom(r)).ToList(),
			};
        }

        private async Task<List<SdGroupResponse>> ConvertFromListAsync(IQueryable<CALVONO.Consumer.Data.Entities.GRUPOENTREGA> grupoDbList)
        {
            var responseList = new List<SdGroupResponse>();
            // Runs the group query once, then maps each group in memory.
            var lstGrupoDb = await grupoDbList.ToListAsync();
            foreach (var grupoDb in lstGrupoDb)
            {
				responseList.Add(ConvertFrom(grupoDb));
			}
            return responseList;
        }

		/// <summary>
		/// Builds the address text by joining street, number and district with ", ". There is no
		/// dispatch deadline, so that field is always null. A missing latitude or longitude becomes
		/// 0.
		/// </summary>
		private SdGroupItemResponse ConvertFrom(CALVONO.Consumer.Data.Entities.PEDIDOGRUPOENTREGA itemGrupoDb)
		{
            var pedidoDb = itemGrupoDb.PEDIDOS;

			return new SdGroupItemResponse
            {
                orderId = pedidoDb.CODIGO,
				sequence = itemGrupoDb.SEQUENCIA,
                orderCreatedDateTime = pedidoDb.DATAABERTURA,
                orderPreparationDateTime = pedidoDb.DELIVERY.PREPAROINICIADOEM,
                orderPreparationLimitDateTime = pedidoDb.DELIVERY.PREPAROPREVISTOEM,
                orderDispatchDateTime = pedidoDb.DELIVERY.SAIUENTREGAEM,
                orderDispatchLimitDateTime = null,
                orderDeliveryDateTime = pedidoDb.DELIVERY.ENTREGUEEM,
                orderDeliveryLimitDateTime = pedidoDb.DELIVERY.ENTREGAPREVISTAEM,
                orderDeliveryAddress = pedidoDb.DELIVERY.ENDERECO + ", " + pedidoDb.DELIVERY.NUMERO + ", " + pedidoDb.DELIVERY.BAIRRO,
                orderCustomerName = pedidoDb.CONTATOS?.NOME,
                orderOrigin = pedidoDb.PEDIDOORIGEM?.DESCRICAO,
                lat = pedidoDb.DELIVERY.ENDERECODB.LAT ?? 0,
                lng = pedidoDb.DELIVERY.ENDERECODB.LON ?? 0
            };
		}
    }
}
