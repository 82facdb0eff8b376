/*
 * Display model for one online order from either MeldaNia or the Delivery Hub. It keeps the raw
 * order Json and derives the short id, schedule, creation time and alert time by deserializing
 * that Json on every read, with OrigemPedido choosing which model type to use. DescricaoFull
 * builds the list markup from these values and switches between an elapsed-time view and a
 * scheduled view. Nothing is cached, so setting Json or OrigemPedido changes every derived value
 * at once, and a single read of DescricaoFull may parse the Json several times. The alert lead
 * time is static and shared by every instance.
 */
using MeldaNia.Dto;
using MeldaNia.Provider;
using Newtonsoft.Json;
using System;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using CALVONO.Common.Extensions;
using static DeliveryIntegration.Infra.CrossCutting.ExtensionMethods.ConvertExtensions;

namespace Consumer.Services.PedidoOnline
{
    public class PedidoOnlineViewModel
    {
        /// <summary>
        /// Tempo de antecedência já setado por parâmetros.
        /// </summary>
        public static int TempoAntecedenciaParametro { get; set; }

        /// <summary>
        /// Código de pedido do meldania.
        /// </summary>
        public string CodigoPedido { get; set; }

        /// <summary>
        /// Código curto do pedido do MeldaNia.
        /// </summary>
        public string ShortId
        {
            // Only MeldaNia orders have a short id. It is upper-cased, and null or empty values
            // are returned as they are.
            get
            {
                if (OrigemPedido == OrigemPedidoOnline.MeldaNia)
                {
                    // No try/catch here, so invalid or null Json for a MeldaNia order throws from
                    // this getter.
                    var pedido = JsonConvert.DeserializeObject<MdPedidoDto>(Json);
                    if(!string.IsNullOrEmpty(pedido.ShortId))
                    {
                        pedido.ShortId = pedido.ShortId.ToUpper();
                    }
                    return pedido.ShortId;
                }

                return null;
            }
        }

        /// <summary>
        /// Informa se o pedido veio do meldania ou do deliveryhub.
        /// </summary>
        public OrigemPedidoOnline OrigemPedido { get; set; }
        /// <summary>
        /// Shown in bold at the start of both layouts of DescricaoFull.
        /// </summary>
        public string ProviderName { get; set; }

        /// <summary>
        /// Json do pedido do meldania.
        /// </summary>
        public string Json { get; set; }

        /// <summary>
        /// Data do pedido convertida a partir do Json do Delivery Hub ou MeldaNia.
        /// </summary>
        public DateTime DataHoraPedido { get; set; }

        /// <summary>
        /// DescricaoFull calls Replace on this value to show "Disputa" as "Negociação", so a null
        /// Status makes that getter throw.
        /// </summary>
        public string Status { get; set; } = "Novo";
        public string CancelamentoStatus { get; set; }

        /// <summary>
        /// CodigoContato obtido pelo json do MeldaNia.
        /// </summary>
        public int? CodigoContato { get; set; }
        
        /// <summary>
        /// Retorna a descrição do Display.
        /// </summary>
        public string DescricaoFull
        {
            get
            {
                string tempo = "";
                string corNormal = "";
                string description = "";
                // Falls back to CodigoPedido whenever ShortId is null or empty, and that is always
                // the case for Delivery Hub orders.
                string pedido = string.IsNullOrEmpty(ShortId) ? CodigoPedido : ShortId;

                // The elapsed-time layout is used for unscheduled orders and for scheduled orders
                // whose alert time has arrived. Any other scheduled order gets the SteelBlue
                // scheduled layout.
                if (!DataAgendamento.HasValue || AlertarAgendamento)
                {
                    // Subtracted from the local clock, so DataHoraPedido is expected in local
                    // time.
                    TimeSpan diferenca = DateTime.Now.Subtract(DataHoraPedido);

                    // Bands by age: under 30 s shows "Agora", under 59 s "Ha 1 min.", under 7 min
                    // orange, under 1 h red. For example, 4 min 20 s shows "Há 4 min." in
                    // DarkOrange.
                    if (diferenca.TotalSeconds < 30)
                    {
                        tempo = $"Agora";
                        corNormal = "Green";
                    }
                    else if (diferenca.TotalSeconds < 59)
                    {
                        tempo = $"Ha 1 min.";
                        corNormal = "Green";
                    }
                    else if (diferenca.TotalMinutes < 7)
                    {
                        tempo = $"Há {diferenca.Minutes} min.";
                        corNormal = "DarkOrange";
                    }
                    else if (diferenca.TotalHours < 1)
                    {
                        tempo = $"Há {diferenca.Minutes} min.";
                        corNormal = "Red";
                    }
                    else
                    {
                        // Whole hours are counted across days. For example, 25 h 10 min shows
                        // "25 h. e 10 min."
                        tempo = $"Há {(int)diferenca.TotalHours} h. e {diferenca.Minutes} min.";
                        corNormal = "Red";
                    }

                    description = $"<b>{ProviderName}</b> {Status.Replace("Disputa", "Negociação")} <color={corNormal}>({tempo})</color>\r\n" +
                                    $"<color='Gray'><size=7>{pedido}</size></color>";

                    // A scheduled order that is already alerting keeps its elapsed time and gets
                    // the schedule appended, in the culture's short date and time format.
                    if (DataAgendamento.HasValue)
                    {
                        description += $"</br><image=time2_16x16.png> Agendado: <b>{DataAgendamento.Value.ToString("g")}</b>";
                    }
                }
                else
                {
                    corNormal = "SteelBlue";
                    description = $"<b>{ProviderName}</b> {Status.Replace("Disputa", "Negociação")} | Agendado para:<color={corNormal}><b>{DataAgendamento.Value.ToString("g")}</b></color>\r\n" +
                                    $"<color='Gray'><size=7>{pedido}</size></color>";
                }

                return description;
            }
        }

        /// <summary>
        /// Cria uma propriedade DateTime para data de agendamento.
        /// </summary>
        public DateTime? DataAgendamento
        {
            // Empty Json, an unknown source, a missing Delivery Hub schedule and any parse or
            // conversion error all give null.
            get
            {
                try
                {
                    if (!string.IsNullOrEmpty(Json))
                    {
                        if (OrigemPedido == OrigemPedidoOnline.MeldaNia)
                        {
                            var dataAgendado = JsonConvert.DeserializeObject<MdPedidoDto>(Json).DataHoraAgendado;
                            if (dataAgendado != null)
                            {
                                // MeldaNia dates are taken as Brasília time and converted to local
                                // time.
                                dataAgendado = CALVONO.Common.Helper.ToDateTime(dataAgendado).FromBrasiliaTimeToLocal();
                            }

                            return dataAgendado;
                        }
                        else if (OrigemPedido == OrigemPedidoOnline.DeliveryHub)
                        {
                            var data = JsonConvert.DeserializeObject<DeliveryIntegration.Domain.Models.PedidoModel>(Json);
                            if (data.Schedule != null)
                            {
                                // The Delivery Hub start time is treated as UTC whatever its Kind,
                                // then converted. For example, 15:00 on a UTC-3 machine becomes
                                // 12:00.
                                return DateTime.SpecifyKind(data.Schedule.DeliveryDateTimeStart, DateTimeKind.Utc).ToLocalTime();
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    return null;
                }

                return null;
            }
        }
        
        /// <summary>
        /// MeldaNia uses DataEfetuado, or DataInsert when that is missing, converted from Brasília
        /// time. The Delivery Hub CreatedAt is taken as UTC. Errors give null. DescricaoFull does
        /// not use this value; it uses DataHoraPedido.
        /// </summary>
        public DateTime? CreatedAt
        {
            get
            {
                try
                {
                    if (!string.IsNullOrEmpty(Json))
                    {
                        if (OrigemPedido == OrigemPedidoOnline.MeldaNia)
                        {
                            var pedido = JsonConvert.DeserializeObject<MdPedidoDto>(Json);
                            var dataAgendado = pedido.DataEfetuado;
                            dataAgendado = (dataAgendado ?? pedido.DataInsert).FromBrasiliaTimeToLocal();

                            return dataAgendado;
                        }
                        else if (OrigemPedido == OrigemPedidoOnline.DeliveryHub)
                        {
                            var data = JsonConvert.DeserializeObject<DeliveryIntegration.Domain.Models.PedidoModel>(Json);
                            return DateTime.SpecifyKind(data.CreatedAt, DateTimeKind.Utc).ToLocalTime();
                        }
                    }
                }
                catch (Exception)
                {
                    return null;
                }

                return null;
            }
        }

        /// <summary>
        /// Flag para ser setada no caso de pedidos agendados.
        /// </summary>
        public bool AlertarAgendamento
        {
            get
            {
                // With no alert time the order never alerts, so a scheduled order stays in the
                // scheduled layout of DescricaoFull.
                if (DataAlertaPedidoAgendado.HasValue)
                {
                    return DateTime.Now >= DataAlertaPedidoAgendado.Value;
                }

                return false;
            }
        }

        /// <summary>
        /// Data do alerta de pedido.
        /// </summary>
        public DateTime? DataAlertaPedidoAgendado
        {
            get
            {
                if (DataAgendamento.HasValue)
                {
                    // Delivery Hub orders alert at the preparation start taken from their Json,
                    // read as UTC. If that field is missing the result is null and the order never
                    // alerts.
                    if (OrigemPedido == OrigemPedidoOnline.DeliveryHub && !string.IsNullOrEmpty(Json))
                    {
                        var data = JsonConvert.DeserializeObject<DeliveryIntegration.Domain.Models.PedidoModel>(Json);
                        if (data.PreparationStartDateTime != null)
                        {
                            return DateTime.SpecifyKind(data.PreparationStartDateTime.Value, DateTimeKind.Utc).ToLocalTime();
                        }
                    }
                    else
                    {
                        // For other sources, the schedule minus the shared lead time. For example,
                        // 20:00 with a lead of 30 alerts from 19:30.
                        return DataAgendamento.Value.AddMinutes(-TempoAntecedenciaParametro);
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Informa o código do delivery.
        /// </summary>
        public short ProviderId { get; set; }
        public string JsonOriginal { get; set; }
        public bool AutoAtender { get; set; }
    }
}
