/*
 * Lists orders that still have no fiscal note issued, and the transferred items on orders that are
 * still open. Inicializar loads the first CONFIGNFCE row into configNfce, which both query methods
 * read. It must therefore run before either query, since each query compares its start date
 * against that row. Each query lowers its results into flat DTOs and wraps them in a ListResponse.
 * Any exception is returned inside the response rather than thrown.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Consumer.CommonObjects.Logging;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using Consumer.CommonObjects.Responses;
using System.Data.Entity;
using Consumer.Services.Fiscal.Info;
using Consumer.Utils.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using rsx = CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Fiscal.UFs.SC.Relatorios
{
    public class RelGerencialService : ServiceContext
    {
        /// <summary>
        /// Set by Inicializar; its DATAINICIALUSO is the earliest opening date either query will
        /// accept.
        /// </summary>
        private CONFIGNFCE configNfce;
        public RelGerencialService(ILogger logger, string connectionString)
           : base(logger, connectionString)
        { }

        public RelGerencialService(ILogger logger, ConsumerContext context)
            : base(logger, context)
        { }

        public override void Inicializar()
        {
            // FirstOrDefault gives null on an empty table; the queries then throw on first access,
            // and the catch returns that as an error response.
            configNfce = Db.CONFIGNFCE.FirstOrDefault();
        }

        public async Task<ListResponse<NFEmitirDto>> PesquisarPedidosEmitirAsync(DateTime? inicioEm)
        {
            try
            {
                // A null start, or one earlier than DATAINICIALUSO, is raised to DATAINICIALUSO. A
                // later start is kept as given.
                if (inicioEm == null || inicioEm < configNfce.DATAINICIALUSO)
                    inicioEm = configNfce.DATAINICIALUSO;

                var data1 = Db
                    .PEDIDOS
                    .Listar()
                    .Include(r => r.CONTATOSCOLABORADOR);
                // Keeps orders opened on or after the start that have no NOTAEMITIDA and a
                // positive VALORTOTALITENS, and are not soft-deleted. Orders with a zero or null
                // item total are left out.
                var data2 = data1.Where(r =>
                r.DATAABERTURA >= inicioEm &&
                r.NOTAEMITIDA == null &&
                r.VALORTOTALITENS > 0 &&
                r.DATADELETE == null
                );

                // Newest orders come first, by descending CODIGO.
                var dados = await data2.OrderByDescending(r => r.CODIGO).ToListAsync();
                List<NFEmitirDto> lstDtos = new List<NFEmitirDto>();
                foreach (PEDIDOS pedido in dados)
                {
                    NFEmitirDto dto = new NFEmitirDto()
                    {
                        CodigoPedido = pedido.CODIGO,
                        DataAbertura = pedido.DATAABERTURA,
                        DataFechamento = pedido.DATAFECHAMENTO,
                        Numero = pedido.NUMERO,
                        TotalItens = pedido.VALORTOTALITENS,
                        Tipo = pedido.Tipo,
                        Status = pedido.Status
                    };
                    lstDtos.Add(dto);
                }
                return new ListResponse<NFEmitirDto>(lstDtos);
            }
            catch (Exception ex)
            {
                // Callers must inspect the response for the error, since nothing is rethrown.
                return new ListResponse<NFEmitirDto>(ex);
            }
        }

        public async Task<ListResponse<ItemTransferidoDto>> PesquisariItensTransferidosAsync(DateTime? inicioEm)
        {
            try
            {
                if (inicioEm == null || inicioEm < configNfce.DATAINICIALUSO)
                    inicioEm = configNfce.DATAINICIALUSO;

                var data1 = Db
                    .ITENSPEDIDO
                    .AsNoTracking();
                // Keeps undeleted items whose order was opened since the start and is neither
                // closed nor deleted. The item must also have at least one ITEMPEDIDOTRANSF
                // record.
                var data2 = data1.Where(r =>
                    r.DATADELETE == null &&
                    r.PEDIDOS.DATAABERTURA >= inicioEm &&
                    r.PEDIDOS.DATAFECHAMENTO == null &&
                    r.PEDIDOS.DATADELETE == null &&
                    r.ITEMPEDIDOTRANSF.Any());

                var dados = await data2.OrderBy(r => r.CODIGO).ToListAsync();
                List<ItemTransferidoDto> lstDtos = new List<ItemTransferidoDto>();
                foreach (ITENSPEDIDO item in dados)
                {
                    // Emits one DTO per transfer record, so an item transferred twice yields two
                    // rows that repeat the item's quantity and price.
                    foreach (var itemTransf in item.ITEMPEDIDOTRANSF)
                    {
                        ItemTransferidoDto dto = new ItemTransferidoDto()
                        {
                            CodigoProdutoDetalhe = item.CODIGOPRODUTODETALHE.Value,
                            Nome = item.PRODUTODETALHE.PRODUTOS.NOME,
                            Quantidade = item.QUANTIDADE,
                            ValorUnitario = item.VALORUNITARIO,
                            TransferidoEm = itemTransf.INSERIDOEM,
                            CodPedidoOrigem = itemTransf.CODPEDIDOORIGEM,
                            CodPedidoDestino = itemTransf.CODPEDIDODESTINO,
                        };
                        lstDtos.Add(dto);
                    }
                }
                return new ListResponse<ItemTransferidoDto>(lstDtos);
            }
            catch (Exception ex)
            {
                return new ListResponse<ItemTransferidoDto>(ex);
            }
        }
    }

    /// <summary>
    /// Flat projection of one order row as returned by PesquisarPedidosEmitirAsync.
    /// </summary>
    public class NFEmitirDto
    {
        public int CodigoPedido { get; set; }
        public DateTime DataAbertura { get; set; }
        public DateTime? DataFechamento { get; set; }
        public int? Numero { get; set; }
        public decimal? TotalItens { get; set; }
        public string Tipo { get; set; }
        public string Status { get; set; }
    }
}
