/*
 * Base for provider-integrated order data: the provider it came from, a pending flag, current and
 * original JSON, a coupon, a schedule time and a list of timestamped occurrences. The occurrence
 * list starts empty.
 */
using Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;
using CALVONO.Common;
using System;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Pedidos.IntegracaoPedidoModels
{
    public class ProvedorPedidoModel
    {
        public ProvedorOrigemModel ProvedorOrigem { get; set; }
        public bool PossuiPendencia { get; set; }
        public string Json { get; set; }
        public string JsonOriginal { get; set; }
        public string Cupom { get; set; }
        public DateTime? AgendadoPara { get; set; }
        public List<Ocorrencia> Ocorrencias { get; set; } = new List<Ocorrencia>();


        /// <summary>
        /// Every constructor creates ProvedorOrigem, so it is never null right after construction.
        /// </summary>
        public ProvedorPedidoModel()
        {
            ProvedorOrigem = new ProvedorOrigemModel();
        }

        public ProvedorPedidoModel(short codigoProvedorOrigem)
        {
            ProvedorOrigem = new ProvedorOrigemModel();
            ProvedorOrigem.Codigo = codigoProvedorOrigem;
        }

        /// <summary>
        /// Casts the enum to short before storing it, which matches the short overload above.
        /// </summary>
        public ProvedorPedidoModel(ProvedoresOrigem origem)
        {
            ProvedorOrigem = new ProvedorOrigemModel();
            ProvedorOrigem.Codigo = (short)origem;
        }
    }
    public class Ocorrencia
    {
        public DateTime Data { get; set; }
        public string Descricao { get; set; }
    }
}
