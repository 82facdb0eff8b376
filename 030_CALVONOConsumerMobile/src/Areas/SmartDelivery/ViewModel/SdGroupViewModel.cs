/*
 * Turns service responses about orders awaiting grouping into flat view models, and defines a
 * settings model and a model that holds selected ids. SdToProduceViewModel copies six fields from
 * each response, and ConvertFromList maps a sequence one item at a time. Its Equals and
 * GetHashCode both use the same six fields, so two instances with matching values are equal and
 * hash alike. SdSettingsViewModel reads its labels and validation messages from resources and
 * gives most settings default values. SdDoGroupViewModel holds an array of ids and an optional
 * group id.
 */
using Consumer.Resources.Mobile.SmartDelivery.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace CALVONO.Consumer.Mobile.Areas.SmartDelivery.ViewModel
{
    public class SdToProduceViewModel
    {
        public int orderId { get; set; }
        public string orderCustomerName { get; set; }
        public string orderAddress { get; set; }
        public double lat { get; set; }
        public double lng { get; set; }
        public DateTime orderCreatedDateTime { get; set; }
        /// <summary>
        /// Exposes GetHashCode as a readable property. The hash is built from settable properties,
        /// so changing any of them after reading it gives a different value.
        /// </summary>
        public int hash
        {
            get
            {
                return this.GetHashCode();
            }
        }
        /// <summary>
        /// Copies fields one to one. A null response throws NullReferenceException when its first
        /// member is read.
        /// </summary>
        public static SdToProduceViewModel ConvertFrom(global::Consumer.Services.SmartDelivery.Models.SdOrderToGroupResponse response)
        {
            return new SdToProduceViewModel()
            {
                orderId = response.orderId,
                orderCreatedDateTime = response.orderCreatedDateTime,
                orderCustomerName = response.orderCustomerName,
                orderAddress = response.orderAddress,
                lat = response.lat,
                lng = response.lng
            };
        }
        public static List<SdToProduceViewModel> ConvertFromList(IEnumerable<global::Consumer.Services.SmartDelivery.Models.SdOrderToGroupResponse> items)
        {
            var lista = new List<SdToProduceViewModel>();
            // ToList reads the sequence into a list once before the loop. A null sequence throws,
            // an empty one gives an empty list, and input order is kept.
            foreach (var response in items.ToList())
            {
                lista.Add(ConvertFrom(response));
            }
            return lista;
        }
        /// <summary>
        /// Compares the same six fields that GetHashCode mixes, so equal instances always hash
        /// alike. String fields compare by content, and null equals null.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is SdToProduceViewModel model &&
                   this.orderId == model.orderId &&
                   this.orderCustomerName == model.orderCustomerName &&
                   this.orderAddress == model.orderAddress &&
                   this.lat == model.lat &&
                   this.lng == model.lng &&
                   this.orderCreatedDateTime == model.orderCreatedDateTime;
        }

        public override int GetHashCode()
        {
            // Starts from a fixed seed. For each field it multiplies the running value by a
            // constant and adds that field's hash. Overflow wraps around unless the build enables
            // checked arithmetic, and null strings add 0 through EqualityComparer<string>.Default.
            int hashCode = -534172319;
            hashCode = hashCode * -1521134295 + orderId.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(orderCustomerName);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(orderAddress);
            hashCode = hashCode * -1521134295 + lat.GetHashCode();
            hashCode = hashCode * -1521134295 + lng.GetHashCode();
            hashCode = hashCode * -1521134295 + orderCreatedDateTime.GetHashCode();
            return hashCode;
        }
    }
    /// <summary>
    /// Display names and validation messages are looked up in SdSettingsViewModelRes by the keys
    /// named in each attribute. Range(1, Int32.MaxValue) rejects zero and negative values, but only
    /// when model validation runs.
    /// </summary>
    public class SdSettingsViewModel
    {
        [Display(Name = "Ativo", ResourceType = typeof(SdSettingsViewModelRes))]
        public bool Ativo { get; set; }
        [Display(Name = "AutoAgrupamentoAposSelecionar", ResourceType = typeof(SdSettingsViewModelRes))]
        [Range(1, Int32.MaxValue, ErrorMessageResourceName = "AutoAgrupamentoAposSelecionarErro", ErrorMessageResourceType = typeof(SdSettingsViewModelRes))]
        public int AutoAgrupamentoAposSelecionar { get; set; }
        [Display(Name = "PontoCentral", ResourceType = typeof(SdSettingsViewModelRes))]
        public Common.Mapas.Location PontoCentral { get; set; }

        [Display(Name = "GrupoSugerirPor", ResourceType = typeof(SdSettingsViewModelRes))]
        public string GrupoSugerirPor { get; set; }

        /// <summary>
        /// Derived and never stored. It is false while AutoAgrupamentoAposSelecionar is 0, which is
        /// its default, and true for any value of 1 or more.
        /// </summary>
        [Display(Name = "AutoAgrupamentoAtivo", ResourceType = typeof(SdSettingsViewModelRes))]
        public bool AutoAgrupamentoAtivo
        {
            get
            {
                return AutoAgrupamentoAposSelecionar > 0;
            }
        }

        /// <summary>
        /// A new instance starts at 15. Like the other Range-checked ints below, it must be at
        /// least 1 to pass validation.
        /// </summary>
        [Display(Name = "TempoLimiteEmMinutos", ResourceType = typeof(SdSettingsViewModelRes))]
        [Range(1, Int32.MaxValue, ErrorMessageResourceName = "TempoLimiteEmMinutosErro", ErrorMessageResourceType = typeof(SdSettingsViewModelRes))]
        public int TempoLimiteEmMinutos { get; set; } = 15;

        /// <summary>
        /// No Range or other check applies to this string, so any value, including null, is
        /// accepted.
        /// </summary>
        [Display(Name = "PinSize", ResourceType = typeof(SdSettingsViewModelRes))]
        public string PinSize { get; set; } = "md";


        [Display(Name = "TempoAtualizacaoEmSegundos", ResourceType = typeof(SdSettingsViewModelRes))]
        [Range(1, Int32.MaxValue, ErrorMessageResourceName = "TempoAtualizacaoEmSegundosErro", ErrorMessageResourceType = typeof(SdSettingsViewModelRes))]
        public int TempoAtualizacaoEmSegundos { get; set; } = 15;

        [Display(Name = "GrupoDistanciaMaximaEmMetros", ResourceType = typeof(SdSettingsViewModelRes))]
        [Range(1, Int32.MaxValue, ErrorMessageResourceName = "GrupoDistanciaMaximaEmMetrosErro", ErrorMessageResourceType = typeof(SdSettingsViewModelRes))]
        public int GrupoDistanciaMaximaEmMetros { get; set; } = 3000;

        [Display(Name = "GrupoDistanciaUnificarEmMetros", ResourceType = typeof(SdSettingsViewModelRes))]
        [Range(1, Int32.MaxValue, ErrorMessageResourceName = "GrupoDistanciaUnificarEmMetrosErro", ErrorMessageResourceType = typeof(SdSettingsViewModelRes))]
        public int GrupoDistanciaUnificarEmMetros { get; set; } = 300;

        [Display(Name = "GrupoQtdPedidosPadrao", ResourceType = typeof(SdSettingsViewModelRes))]
        [Range(1, Int32.MaxValue, ErrorMessageResourceName = "GrupoQtdPedidosPadraoErro", ErrorMessageResourceType = typeof(SdSettingsViewModelRes))]
        public int GrupoQtdPedidosPadrao { get; set; } = 3;
    }

    /// <summary>
    /// Selecteds carries a set of ids. ExistingGroupId may be null, and nothing here validates
    /// either property.
    /// </summary>
    public class SdDoGroupViewModel
    {
        public int[] Selecteds { get; set; }
        public int? ExistingGroupId { get; set; }
    }
}
