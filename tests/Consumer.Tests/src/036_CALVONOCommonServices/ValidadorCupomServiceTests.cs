/*
 * Drives ValidadorCupomService with an ICupomService whose answers come from public fields, so
 * each case sets a count, a date or an agenda and checks which validation message comes back. The
 * baseline that passes is one coupon with code 7, a fixed discount of 10 and a validity window of
 * one day on each side of creation. Each case breaks one rule of that baseline.
 */
using CALVONO.Common.Services;
using CALVONO.Common.Services.Base;
using CALVONO.Common.Services.Cupons;
using Consumer.CommonObjects.Responses;
using System;
using System.Collections.Generic;
using Xunit;

namespace Consumer.Tests.CommonServices
{
    public class ValidadorCupomServiceTests
    {
        /// <summary>
        /// The coupon, counts and agenda are shared by all calls to one instance, so a new instance
        /// resets every field.
        /// </summary>
        private class CupomServiceFake : ICupomService
        {
            public CupomViewModel Cupom = new CupomViewModel
            {
                Codigo = 7, Ativo = true, DescontoTipo = "Valor", DescontoValor = 10m,
                ValidadeInicio = DateTime.Now.AddDays(-1), ValidadeFim = DateTime.Now.AddDays(1)
            };
            public AgendaResponse Agenda = new AgendaResponse { PossuiAgenda = false };
            public int UsosGerais, ComprasCliente;
            public string OrigemPedida;

            /// <summary>
            /// Records the origin the validator passed; only the name "7" finds the coupon, and any
            /// other name gets the not-found error.
            /// </summary>
            public SingleResponse<ICupom> Selecionar(string nome, string origem, IDadosComplementaresParam complParam)
            {
                OrigemPedida = origem;
                return nome == Cupom.Codigo.ToString() ? new SingleResponse<ICupom>(Cupom) : new SingleResponse<ICupom>(false, "Cupom não encontrado.");
            }
            public AgendaResponse SelecionarAgenda(int codigoCupom, int diaSemana) => Agenda;
            public int ContarUsoCupom(int codigoCupom, long codigoPedidoAtual) => UsosGerais;
            public int ContarComprasCliente(long codigoCliente, long codigoPedidoAtual) => ComprasCliente;
            /// <summary>
            /// Always zero, so no case reaches a per-customer coupon limit.
            /// </summary>
            public int ContarComprasClienteCupom(long codigoCliente, int codigoCupom, long codigoPedidoAtual) => 0;
        }

        /// <summary>
        /// Every call validates name "7" from MeldaNia with an order value of 50, unless the case
        /// overrides the customer or the value.
        /// </summary>
        private static ExecutionResponse Validar(CupomServiceFake srv, long? cliente = null, decimal valor = 50m) =>
            new ValidadorCupomService(srv).Validar(new ValidacaoParam { NomeCupom = "7", OrigemPedido = OrigensPedido.MeldaNia, CodigoCliente = cliente, ValorPedido = valor }, null);

        [Fact]
        public void ValidCouponPassesAndUnknownCouponFails()
        {
            var srv = new CupomServiceFake();
            Assert.True(Validar(srv).Success);
            // The enum origin reaches the service as its name string.
            Assert.Equal("MeldaNia", srv.OrigemPedida);

            // Only the name is set here, and the not-found message from Selecionar comes back
            // unchanged.
            var desconhecido = new ValidadorCupomService(srv).Validar(new ValidacaoParam { NomeCupom = "X" }, null);
            Assert.False(desconhecido.Success);
            Assert.Equal("Cupom não encontrado.", desconhecido.ErrorMessage);
        }

        [Fact]
        public void EachRuleRefusesTheCoupon()
        {
            var srv = new CupomServiceFake();
            srv.Cupom.ValidadeFim = DateTime.Now.AddMinutes(-1);
            Assert.StartsWith("Cupom fora do período", Validar(srv).ErrorMessage);

            srv = new CupomServiceFake();
            srv.Cupom.ValorMinimoPedido = 60m;
            Assert.StartsWith("O valor mínimo", Validar(srv).ErrorMessage);
            // An order equal to the minimum of 60 passes, so the minimum is inclusive.
            Assert.True(Validar(srv, valor: 60m).Success);

            srv = new CupomServiceFake { UsosGerais = 3 };
            srv.Cupom.QtdLimiteGeral = 3;
            // Three uses against a limit of 3 already refuse the coupon.
            Assert.StartsWith("Cupom atingiu", Validar(srv).ErrorMessage);

            srv = new CupomServiceFake { ComprasCliente = 1 };
            srv.Cupom.SomentePrimeiraCompra = true;
            // With SomentePrimeiraCompra, a missing customer gives one message, and customer 1
            // with one earlier purchase gives another.
            Assert.StartsWith("É necessário informar o cliente", Validar(srv).ErrorMessage);
            Assert.StartsWith("Esse cupom é válido apenas", Validar(srv, cliente: 1).ErrorMessage);

            srv = new CupomServiceFake();
            // An order of 9 is below the fixed discount of 10 and is refused.
            Assert.StartsWith("O total do pedido", Validar(srv, valor: 9m).ErrorMessage);

            // The same instance is reused here: an agenda that exists but has no entries refuses
            // the coupon.
            srv.Agenda = new AgendaResponse { PossuiAgenda = true, Agendamentos = new List<ICupomAgenda>() };
            Assert.StartsWith("Não existe agendamento", Validar(srv).ErrorMessage);
        }
    }
}
