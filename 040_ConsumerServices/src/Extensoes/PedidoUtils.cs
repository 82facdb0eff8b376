/*
 * Extension helpers that classify an order by its origin code and decide whether an order type
 * uses a password. The origin checks compare CODIGOPEDIDOORIGEM with PedidoOrigens values.
 * IsOnline accepts four origins, and two of them also have their own single-origin check.
 * VerificarUsoSenha reads the password configuration and maps each order type to its own module
 * flag.
 */
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;
using Consumer.Services.V20;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Business;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Extensoes
{
    public static class PedidoUtils
    {
        public static bool IsIfood(this PEDIDOS item) => (item.CODIGOPEDIDOORIGEM == (int)PedidoOrigens.Ifood);
        public static bool IsMeldaNia(this PEDIDOS item) => (item.CODIGOPEDIDOORIGEM == (int)PedidoOrigens.MeldaNiaGratis);
        public static bool IsDeliveryHub(this PEDIDOS item) => (item.CODIGOPEDIDOORIGEM == (int)PedidoOrigens.DeliveryHub);
        public static bool IsOnline(this PEDIDOS item) => item.CODIGOPEDIDOORIGEM.In(
                                            (int)PedidoOrigens.ComandaMobile,
                                            (int)PedidoOrigens.CardapioDigital,
                                            (int)PedidoOrigens.MeldaNiaGratis,
                                            (int)PedidoOrigens.DeliveryHub);
        /// <summary>
        /// Classifies an order by the sign of NUMERO: -2 is cashier, -1 counter, 0 delivery, and
        /// every other value, including any other negative, falls to tables/tabs (Normal).
        /// </summary>
        public static PedidosTipo RetornarTipo(this PEDIDOS self)
            => PedidoFuncoes.RetornarTipo(self.NUMERO);

        public static bool VerificarUsoSenha(PedidosTipo tipo)
        {
            bool usaSenha = false;
            // The configuration is fetched through ConfiguracaoFlyweight on every call. The global
            // UtilizaSenha flag overrides the module flags, so when it is off every type returns
            // false.
            PedidoSenhaConfig pedidoSenhaConfig = ConfiguracaoFlyweight.GetPedidoSenhaConfig(false);

            if (!pedidoSenhaConfig.UtilizaSenha)
                return usaSenha;

            // Each listed type reads a different module flag. Any enum value not listed here keeps
            // the initial false.
            switch (tipo)
            {
                case PedidosTipo.Encomenda:
                    usaSenha = pedidoSenhaConfig.ModuloCaixa;
                    break;
                case PedidosTipo.Multiplos:
                    usaSenha = pedidoSenhaConfig.ModuloBalcao;
                    break;
                case PedidosTipo.Delivery:
                    usaSenha = pedidoSenhaConfig.ModuloDelivery;
                    break;
                case PedidosTipo.Normal:
                    usaSenha = pedidoSenhaConfig.ModuloMesasComandas;
                    break;
            }

            return usaSenha;
        }
    }
}
