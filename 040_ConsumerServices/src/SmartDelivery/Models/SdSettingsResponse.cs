/*
 * Holds the SmartDelivery settings. GrupoSugerirPor defaults to
 * GrupoSugerirPorOptions.DistanciaEntrePedidos, GrupoDistanciaMaximaEmMetros to 3000,
 * GrupoDistanciaUnificarEmMetros to 300 and GrupoQtdPedidosPadrao to 3.
 */
using CALVONO.Common.Mapas;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.SmartDelivery.Models
{
    public class SdSettingsResponse
    {
        public bool Ativo { get; set; }

        public int TempoLimiteEmMinutos { get; set; }

        public int AutoAgrupamentoAposSelecionar { get; set; }

        public string PinSize { get; set; }

        public int TempoAtualizacaoEmSegundos { get; set; }
        #region Configurações do pedido

        public string GrupoSugerirPor { get; set; } = GrupoSugerirPorOptions.DistanciaEntrePedidos;

        public int GrupoDistanciaMaximaEmMetros { get; set; } = 3000;

        public int GrupoDistanciaUnificarEmMetros { get; set; } = 300;

        public int GrupoQtdPedidosPadrao { get; set; } = 3;

        /// <summary>
        /// Has no default, so it stays null until it is set.
        /// </summary>
        public Location PontoCentral { get; set; }

        #endregion
    }
}
