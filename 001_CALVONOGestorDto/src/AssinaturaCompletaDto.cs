using System;

namespace CALVONO.Gestor.Dto
{
    /// <summary>
    /// DTO que representa uma assinatura completa retornada pelo serviço de licenças (SaaS).
    ///
    /// Esta classe agrega informações relacionadas à versão do sistema, período de validade,
    /// dados do pedido, se o processo foi offline, além de metadados do cliente e dos produtos
    /// associados à assinatura.
    /// </summary>
    public class AssinaturaCompletaDto
    {
        /// <summary>
        /// Identificador único da assinatura.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Identificador da versão do sistema à qual esta assinatura se refere.
        /// </summary>
        public int IdentificacaoVersaoSistema { get; set; }

        /// <summary>
        /// Nome legível da versão do sistema associada à assinatura.
        /// </summary>
        public string NomeVersaoSistema { get; set; }

        /// <summary>
        /// Data de início da validade da assinatura.
        /// </summary>
        public DateTime InicioValidade { get; set; }

        /// <summary>
        /// Data máxima (inclusive) até a qual esta assinatura é considerada válida.
        ///
        /// Observação importante: o getter força o horário para o fim do dia
        /// (23:59:59) mesmo que tenha sido informado um horário diferente.
        /// </summary>
        public DateTime FimValidade
        {
            // Fractional seconds are dropped by Date and not restored, so the result always ends
            // at exactly 23:59:59.000, not at the last tick of the day.
            get
            {
                // Any stored time is replaced by 23:59:59 of the same day, e.g. 2024-03-10 08:15
                // reads back as 2024-03-10 23:59:59, so comparisons include the whole last day.
                return _fimValidade.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
            }
            // The raw value is kept as given; only the getter normalises it, so serializers that
            // read the property see the end-of-day time.
            set
            {
                _fimValidade = value;
            }
        }
        /// <summary>
        /// Holds the unnormalised value; code inside the class reading this field directly does not
        /// get the 23:59:59 adjustment.
        /// </summary>
        private DateTime _fimValidade;

        /// <summary>
        /// Data em que a assinatura foi criada.
        /// </summary>
        public DateTime DataCriacao { get; set; }

        /// <summary>
        /// Data limite até a qual a assinatura pode ser utilizada no modo offline, quando aplicável.
        /// </summary>
        public DateTime? OfflineLimitDate { get; set; }

        /// <summary>
        /// Código do Pedido relacionado a esta assinatura.
        /// </summary>
        public int IdentificacaoPedido { get; set; }

        /// <summary>
        /// GUID do Pedido relacionado.
        /// </summary>
        public string GuidPedido { get; set; }

        /// <summary>
        /// Indica se esta assinatura foi gerada pelo processo offline.
        /// </summary>
        public bool GeradaProcessoOffline { get; set; }

        /// <summary>
        /// Indica se esta assinatura é gratuita.
        /// </summary>
        public bool Gratuita { get; set; }

        /// <summary>
        /// Identificação numérica do PC ao qual a assinatura foi gerada.
        /// </summary>
        public int IdentificacaoPC { get; set; }

        /// <summary>
        /// Identificação física do PC ao qual a assinatura foi gerada.
        /// </summary>
        public string IdentificacaoFisicaPc { get; set; }

        /// <summary>
        /// Objeto contendo os dados cadastrais do cliente proprietário da assinatura.
        /// </summary>
        public ClienteDto Cliente { get; set; }

        #region "Informações de Produtos Vinculados"

        /// <summary>
        /// Produto App Consumer Mobile vinculado à assinatura.
        /// </summary>
        public ProdutoDto AppConsumerMobile { get; set; }


        /// <summary>
        /// Produto App Fiscal vinculado à assinatura.
        /// Contém informações como nome do produto e credenciais fiscais TecnoSpeed.
        /// </summary>
        public ProdutoFiscallDto AppFiscal { get; set; }

        /// <summary>
        /// Produto App Connect vinculado à assinatura.
        /// </summary>
        public ProdutoDto AppConnect { get; set; }

        /// <summary>
        /// Produto App MeldaNia vinculado à assinatura.
        /// </summary>
        public ProdutoDto AppMeldaNia { get; set; }

        /// <summary>
        /// Produto App TEF vinculado à assinatura.
        /// </summary>
        public ProdutoDto AppTef { get; set; }

        /// <summary>
        /// Produto App Totem vinculado à assinatura.
        /// </summary>
        public ProdutoDto AppTotem { get; set; }

        /// <summary>
        /// Produto App Disparador Inteligente vinculado à assinatura.
        /// </summary>
        public ProdutoDto AppDisparadorInteligente { get; set; }
        #endregion
    }
}
