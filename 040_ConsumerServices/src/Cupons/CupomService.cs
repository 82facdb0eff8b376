/*
 * Reads discount coupons and their usage from the Db context inherited from ServiceContext.
 * Selecionar and Listar catch query failures and return a response with success false and a
 * resource message, rather than throwing. SelecionarAgenda reports a coupon's weekly time windows.
 * The three counting methods leave out the order currently being processed, so an order that is
 * already saved is not counted against itself. CupomDescontoView is the list row that Listar
 * projects into.
 */
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using CALVONO.Common.Extensions;
using CALVONO.Common.Services.Base;
using CALVONO.Common.Services.Cupons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using CALVONO.Consumer.Data.Entities;
using Consumer.CommonObjects.Logging;

namespace Consumer.Services.Cupons
{
    public class CupomService : ServiceContext, ICupomService
    {
        public CupomService(ILogger logger, string connectionString) :
            base(logger, connectionString)
        { }

        public CupomService(ILogger logger, CALVONO.Consumer.Data.Context.ConsumerContext context) : base(logger, context)
        {
        }

        public SingleResponse<ICupom> Selecionar(string nome, string origem, IDadosComplementaresParam complParam)
        {
            SingleResponse<ICupom> result = null;
            CupomViewModel cupom = null;

            try
            {
                // Coupons are matched only on NOME and ORIGEM, so deleted or inactive coupons are
                // still returned. DataDelete and Ativo are copied so the caller can judge them.
                // With no ordering, which row comes back when several match is not fixed.
                var entidade = this.Db.CUPOM.Where(r => r.NOME == nome && r.ORIGEM == origem).FirstOrDefault();
                if (entidade == null)
                {
                    // The not-found message is formatted with the requested name, and the response
                    // carries no Model.
                    result = new SingleResponse<ICupom>(false, string.Format(CupomServiceRes.CupomNaoLocalizado, nome));
                    return result;
                }

                // Nome, Origem and Descricao are not copied into the view model.
                cupom = new CupomViewModel()
                {
                    Codigo = entidade.CODIGO,
                    ValidadeInicio = entidade.VALIDADEINICIO,
                    ValidadeFim = entidade.VALIDADEFIM,
                    Ativo = entidade.ATIVO,
                    SomentePrimeiraCompra = entidade.SOMENTEPRIMEIRACOMPRA,
                    ValorMinimoPedido = entidade.VALORMINIMOPEDIDO,
                    QtdLimiteGeral = entidade.QTDLIMITEGERAL,
                    QtdLimiteCliente = entidade.QTDLIMITECLIENTE,
                    DataDelete = entidade.DATADELETE,
                    DescontoValor = entidade.DESCONTOVALOR,
                    DescontoTipo = entidade.DESCONTOTIPO,
                    AplicacaoTipo = entidade.APLICACAOTIPO,
                };

                result = new SingleResponse<ICupom>()
                {
                    Model = cupom
                };

            }
            catch (Exception ex)
            {
                // The resource text and the innermost exception message are joined with a line
                // break.
                result = new SingleResponse<ICupom>(false, CupomServiceRes.OcorreuErroAoSelecionarCupom + Environment.NewLine + ex.GetInnerMostExceptionMessage());
            }

            return result;
        }

        /// <summary>
        /// Listar cupons não deletados, com a quantidade de pedidos que os utilizaram
        /// </summary>
        public ListResponse<CupomDescontoView> Listar()
        {
            ListResponse<CupomDescontoView> result = null;

            // GroupJoin works as a left outer join, so a coupon with no orders still appears, with
            // a count of 0. The query is only built here. It runs at ToList inside the try, so
            // database errors there are caught.
            var query = Db.CUPOM
                .GroupJoin(Db.PEDIDOS,
                    c => c.CODIGO,
                    p => p.CODIGOCUPOM,
                    (c, pedidos) => new { c, _Ped = pedidos })
                .Where(item => item.c.DATADELETE == null)
                .Select(item => new CupomDescontoView
                {
                    Codigo = item.c.CODIGO,
                    Nome = item.c.NOME,
                    Origem = item.c.ORIGEM,
                    Ativo = item.c.ATIVO,
                    DescontoTipo = item.c.DESCONTOTIPO,
                    DescontoValor = item.c.DESCONTOVALOR,
                    ValidadeInicio = item.c.VALIDADEINICIO,
                    ValidadeFim = item.c.VALIDADEFIM,
                    Descricao = item.c.DESCRICAO,
                    QuantidadeUtilizada = item._Ped.Count(),
                    AplicacaoTipo = item.c.APLICACAOTIPO
                });

            try
            {
                var registros = query.ToList();

                result = new ListResponse<CupomDescontoView>()
                {
                    Model = registros
                };
            }
            catch (Exception ex)
            {
                result = new ListResponse<CupomDescontoView>(false, CupomServiceRes.OcorreuErroAoSelecionarOsCupons + Environment.NewLine + ex.GetInnerMostExceptionMessage());
            }

            return result;
        }

        public AgendaResponse SelecionarAgenda(int codigoCupom, int diaSemana)
        {
            var result = new AgendaResponse();

            //Identificar se o cupom possui agendamentos
            Expression<Func<CUPOMAGENDA, bool>> filtro = r => r.CODIGOCUPOM == codigoCupom && r.DATADELETE == null;

            // The first query ignores the day of week. It only decides whether the coupon has any
            // live schedule at all. If it has none, Agendamentos is not set here.
            if (this.Db.CUPOMAGENDA.Where(filtro).Count() == 0)
            {
                result.PossuiAgenda = false;
                return result;
            }

            result.PossuiAgenda = true;
            // The list is created before filtering by day. This lets a caller tell a coupon with
            // no schedule from one that has schedules but none on this day: the second case
            // returns PossuiAgenda true with an empty list.
            result.Agendamentos = new List<ICupomAgenda>();

            //Buscar agendamentos para o dia da semana informado
            filtro = filtro.And(r => r.DIASEMANA == diaSemana);

            // The combined filter keeps the coupon and deleted conditions and adds DIASEMANA. The
            // windows come back sorted by start time.
            var registros = this.Db.CUPOMAGENDA
                .Where(filtro)
                .OrderBy(r => r.HORAINICIO)
                .ToList();

            if (registros.Count == 0)
            {
                return result;
            }

            foreach (var registro in registros)
            {
                var agendamento = new CupomAgendaViewModel()
                {
                    DiaSemana = registro.DIASEMANA,
                    HoraInicio = registro.HORAINICIO,
                    HoraFim = registro.HORAFIM
                };
                result.Agendamentos.Add(agendamento);
            }

            return result;
        }

        /// <summary>
        /// Retornar a quantidade de vezes que o cupom informado já foi utilizado
        /// </summary>
        public int ContarUsoCupom(int codigoCupom, long codigoPedidoAtual)
        {
            // Orders with the current order's CODIGO are excluded. For example, if coupon 7 is on
            // orders 10 and 11 and the current order is 11, the result is 1.
            return Db.PEDIDOS.Where(r => r.CODIGOCUPOM == codigoCupom && r.CODIGO != codigoPedidoAtual).Count();
        }

        /// <summary>
        /// Retornar a quantidade de vezes que o cliente informado já fez compras no site
        /// </summary>

        public int ContarComprasCliente(long codigoCliente, long codigoPedidoAtual)
        {
            // Counts every other order of this client contact, with or without a coupon.
            return Db.PEDIDOS.Where(r => r.CODIGOCONTATOCLIENTE == codigoCliente && r.CODIGO != codigoPedidoAtual).Count();
        }

        /// <summary>
        /// Retornar a quantidade de vezes que o cliente informado fez compras com o cupom informado
        /// </summary>
        public int ContarComprasClienteCupom(long codigoCliente, int codigoCupom, long codigoPedidoAtual)
        {
            // Counts this client's other orders that used this coupon. Both the client and the
            // coupon must match.
            return Db.PEDIDOS.Where(r => r.CODIGOCONTATOCLIENTE == codigoCliente && r.CODIGOCUPOM == codigoCupom && r.CODIGO != codigoPedidoAtual).Count();
        }

    }

    public class CupomDescontoView
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public string Origem { get; set; }
        public bool Ativo { get; set; }
        public DateTime ValidadeInicio { get; set; }
        public DateTime ValidadeFim { get; set; }
        public string DescontoTipo { get; set; }
        public decimal DescontoValor { get; set; }
        public string Descricao { get; set; }
        public int QuantidadeUtilizada { get; set; }
        public string AplicacaoTipo { get; set; }

        /// <summary>
        /// An expired coupon shows "Expirou" even when Ativo is true. For example, if ValidadeFim
        /// was yesterday and Ativo is true, the text is "Expirou". ValidadeInicio is not checked,
        /// so a coupon whose start date is still in the future shows "Ativo".
        /// </summary>
        public string AtivoDescricao
        {
            get
            {
                // The comparison uses local DateTime.Now and includes the time of day.
                if (DateTime.Now > this.ValidadeFim)
                {
                    return "Expirou";
                }
                else
                {
                    return (Ativo ? "Ativo" : "Inativo");
                }
            }
        }
    }

}
