/*
 * Holds two string constants for how groups are suggested, by distance between orders or by
 * arrival order, each with a Description label.
 */
using System.ComponentModel;

namespace Consumer.Services.SmartDelivery
{
    public static class GrupoSugerirPorOptions
    {
        [Description("Por distância entre Pedidos")]
        public static string DistanciaEntrePedidos { get => "DistanciaEntrePedidos"; }
        [Description("Ordem de chegada dos Pedidos")]
        public static string OrdemChegada { get => "OrdemChegada"; }
    }
}
