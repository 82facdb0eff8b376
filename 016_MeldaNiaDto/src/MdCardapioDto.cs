using MeldaNia.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace MeldaNia.Dto
{
    public class MdCardapioDto
    {
        /// <summary>
        /// Default theme when none is set; the comment lists the accepted theme names.
        /// </summary>
        public string Tema { get; set; } = "theme-h"; // theme-A | theme-B | theme-C | theme-D | theme-E | theme-F | theme-G | theme-H

        public string ThemeColor { get; set; } = "#ec2121"; //    --theme-color: #EA1D2C; | --theme-color: #DD2222; etc...  

        public string ThemeMode { get; set; } = "light"; // light | dark

        public ModoVisualizacao ModoVisualizacao { get; set; } = ModoVisualizacao.ComGaleria;

        public bool MostrarDescricaoProduto { get; set; } = true;

        public bool MostrarFotoProduto { get; set; } = true;

        /// <summary>
        /// Versions listed here make PrecisaAtualizarMeldaNiaVersao true; adding a number flags
        /// menus published in that version as well.
        /// </summary>
        private List<int> _listaMeldaniaVersaoAtualizar = new List<int>() { 2, 3 };

        public MdCardapioDto()
        {
            
        }

        public int Codigo { get; set; }

        public int CodigoCliente { get; set; }

        public string Nome { get; set; }

        public string Url { get; set; }

        public string UrlCapa { get; set; }

        public string UrlLogo { get; set; }

        public string NumeroWhatsApp { get; set; }

        public bool MostrarEndereco { get; set; }

        public bool MostrarValorProduto { get; set; }

        public bool CobrarPeloMaiorValor { get; set; }

        public bool HabilitarWhatsApp { get; set; }

        public bool HabilitarPagamentoInternet { get; set; }

        public bool HabilitarCartaoCreditoOnline { get; set; }

        public bool HabilitarPixOnline { get; set; }

        public string PixOnlineApiToken { get; set; }

        public bool HabilitarPagamentoEntrega { get; set; }

        public bool HabilitarRetirada { get; set; }

        public bool HabilitarDelivery { get; set; }

        public bool HabilitarConsumirLocal { get; set; }

        public bool HabilitarCpfObrigatorio { get; set; }

        public bool HabilitarAreaEntregaPorRegiaoBairro { get; set; }

        public bool HabilitarAreaEntregaCepOpcional { get; set; }

        public bool PermitirAgendarPedido { get; set; }

        public bool PermitirAgendarPedidoEstabelecimentoFechado { get; set; }

        public int IntervaloEntreAgendamentosMinutos { get; set; }

        public int TempoMedioPreparoPedidosMinutos { get; set; }

        public decimal ValorPedidoMinimoItens { get; set; }

        public bool EmHomologacao { get; set; }

        public string OrdenacaoCategorias { get; set; }

        public string OrdenacaoProdutos { get; set; }

        public DateTime? DataUltimaPublicacao { get; set; }

        public string ScriptHead { get; set; }

        public string ScriptBody { get; set; }

        public DateTime DataInsert { get; set; }

        public DateTime? DataUpdate { get; set; }

        public DateTime? DataDelete { get; set; }
    
        /// <summary>
        /// May be null when the menu is loaded without its items.
        /// </summary>
        public ICollection <MdCardapioItemDto> MdCardapioItemDto { get; set; }

        public byte[] Logo { get; set; }

        public byte[] CapaCustom { get; set; }

        public string MeiosPagamento { get; set; }

        public ICollection<MdHorarioFuncionamentoDto> MdHorarioFuncionamentoDto { get; set; }
        public ICollection<MdMetodoPagamentoDto> MdMetodoPagamentoDto { get; set; }

        public ICollection<MdTaxaEntregaDto> MdTaxaEntregaDto { get; set; }

        public ICollection<MdCupomDto> MdCupomDto { get; set; }
        public ICollection<MdCampanhaDto> MdCampanhaDto { get; set; }

        public bool IgnorarTaxaEntrega { get; set; }

        public string DescricaoSegmento { get; set; }

        public string Cidade { get; set; }

        public string UF { get; set; }

        public string Endereco { get; set; }

        public string Numero { get; set; }

        public string Complemento { get; set; }

        public string Bairro { get; set; }

        public string Cep { get; set; }

        public string Pais { get; set; }

        public string Telefone { get; set; }

        public string EsquemaAutenticacao { get; set; }

        public string OneSignalAppId { get; set; }

        public string OneSignalRestApiKey { get; set; }

        public string CulturaInterface { get; set; }

        public string CulturaFormato { get; set; }

        public bool HabilitarChat { get; set; }

        public bool HabilitarRastreamentoEntregador { get; set; }

        /// <summary>
        /// Null means no online gateway is chosen; the Cielo and PagSeguro config objects below
        /// apply only to the matching value.
        /// </summary>
        public MeioPagamentoOnline? MeioPagamentoOnline { get; set; }

        // Configurações do gateway Cielo (quando MeioPagamentoOnline == Cielo)
        public MdPagamentoOnlineCieloDto MdPagamentoOnlineCieloConfig { get; set; }
        // Configurações do gateway PagSeguro (quando MeioPagamentoOnline == PagSeguro)
        public MdPagamentoOnlinePagSeguroDto MdPagamentoOnlinePagSeguroConfig { get; set; }
        // Configurações de integrações MeldaNia
        public MdCardapioIntegracaoDto MdCardapioIntegracao { get; set; }

        public int? PaymentHubVersion { get; set; }
        public string PaymentHubToken { get; set; }

        /// <summary>
        /// Indica se o cardápio ativo no celular é igual ao publicado no MD.
        /// Gerado pelo MeldaNia ao publicar o cardápio. Nulo para cardápios salvos antes desta funcionalidade.
        /// </summary>
        public string ConsumerVersao { get; set; }

        /// <summary>
        /// Versão do MeldaNia na qual o cardápio foi publicado.
        /// </summary>
        public short? MeldaniaVersao { get; set; }

        public bool PrecisaAtualizarMeldaNiaVersao
        {
            get
            {
                // Only MeldaniaVersao values in the private list (2 and 3) return true; a null
                // version is read as 0, which is not in the list, so a menu saved before the
                // version field existed reports false.
                return _listaMeldaniaVersaoAtualizar.Contains(this.MeldaniaVersao ?? 0);
            }
        }

        public string UrlDominio { get; set; }

        public string UrlMultiLoja { get; set; }

        public string MerchantId { get; set; }

        /// <summary>
        /// Se true, acessar este cardápio pela URL antiga (cardapioonline pure) redireciona para o app novo.
        /// Default false para cardápios existentes (cliente opt-in).
        /// </summary>
        public bool HabilitarRedirectNovoApp { get; set; }
    }
}
