/*
 * Carries the full restaurant profile for publishing: identity, display and theme options, enabled
 * order channels, scheduling limits, address and coordinates, push and locale settings. Property
 * initializers give the defaults for a freshly built instance, such as the Cardapio view mode, the
 * theme strings and showing product descriptions and photos; every other bool starts false, every
 * number 0 and every string or nullable null. Nothing here validates or links the fields, so
 * keeping them consistent is left to whoever fills and reads them.
 */
using MeldaNia.Common;
using System;

namespace MeldaNia.Dto.CardapioPublicacao
{
    [Serializable]
    public class RestauranteRequest
    {
        public int Codigo { get; set; }
        public int CodigoCliente { get; set; }
        public string Nome { get; set; }
        public string Url { get; set; }
        public string NumeroWhatsApp { get; set; }

        // Configurações de Visualização
        public ModoVisualizacao ModoVisualizacao { get; set; } = ModoVisualizacao.Cardapio;

        /// <summary>
        /// These defaults apply only at construction; a deserializer that sets the properties
        /// overwrites them, including with null.
        /// </summary>
        public string Tema { get; set; } = "theme-h";
        public string ThemeColor { get; set; } = "#ec2121";
        public string ThemeMode { get; set; } = "light";
        public bool MostrarEndereco { get; set; }
        public bool MostrarValorProduto { get; set; }
        public bool CobrarPeloMaiorValor { get; set; }
        public bool MostrarDescricaoProduto { get; set; } = true;
        public bool MostrarFotoProduto { get; set; } = true;
        public bool HabilitarWhatsApp { get; set; }
        public bool HabilitarRetirada { get; set; }
        public bool HabilitarDelivery { get; set; }
        public bool HabilitarConsumirLocal { get; set; }
        public bool HabilitarChat { get; set; }
        public bool HabilitarRastreamentoEntregador { get; set; }
        public bool HabilitarAreaEntregaPorRegiaoBairro { get; set; }
        public bool HabilitarAreaEntregaCepOpcional { get; set; }

        // Preferências de Pedido
        public bool PermitirAgendarPedido { get; set; }

        public bool PermitirAgendarPedidoEstabelecimentoFechado { get; set; }
        /// <summary>
        /// Both scheduling numbers default to 0 and are not range-checked here.
        /// </summary>
        public int QtdMaximaPedidosAgendadosPorIntervalo { get; set; }
        public int IntervaloEntreAgendamentosMinutos { get; set; }
        public int TempoMedioPreparoPedidosMinutos { get; set; }
        /// <summary>
        /// Nullable, unlike TempoMedioPreparoPedidosMinutos, so an absent delivery window stays
        /// distinct from a zero-minute one; nothing checks minimum against maximum.
        /// </summary>
        public int? TempoMinimoEntregaMinutos { get; set; }
        public int? TempoMaximoEntregaMinutos { get; set; }
        public decimal ValorPedidoMinimoItens { get; set; }
        public bool EmHomologacao { get; set; }
        public bool OcultarPortalMeldaNia { get; set; }

        public string OrdenacaoCategorias { get; set; }
        public string OrdenacaoProdutos { get; set; }
        public string MeiosPagamento { get; set; }
        public string DescricaoEstabelecimento { get; set; }

        // Configurações de Entrega
        public bool IgnorarTaxaEntrega { get; set; }

        // Endereço
        public string Cidade { get; set; }

        public string UF { get; set; }
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string Cep { get; set; }
        public string Pais { get; set; }
        public string Telefone { get; set; }
        /// <summary>
        /// decimal? coordinates, so a missing location is null rather than 0,0.
        /// </summary>
        public decimal? Lat { get; set; }
        public decimal? Lon { get; set; }

        // Configurações técnicas
        public string EsquemaAutenticacao { get; set; }

        public string OneSignalAppId { get; set; }
        public string OneSignalRestApiKey { get; set; }

        // Formatação regional
        public string CulturaInterface { get; set; }
        public string CulturaFormato { get; set; }
        public short? MeldaniaVersao { get; set; }

        public string IdentificadorSessao { get; set; }

        public bool VincularRespostasWizardItemPai { get; set; }
    }
}
