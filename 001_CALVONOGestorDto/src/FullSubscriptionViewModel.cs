using System;

namespace CALVONO.Gestor.Dto
{
    /// <summary>
    /// ViewModel DTO que representa uma assinatura completa retornada pelo serviço (SaaS).
    /// </summary>
    public class FullSubscriptionViewModel
    {
        /// <summary>
        /// Identificador único da assinatura.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Identificador da versão do sistema à qual esta assinatura se refere.
        /// </summary>
        public int SystemVersionIdentification { get; set; }

        /// <summary>
        /// Nome legível da versão do sistema associada à assinatura.
        /// </summary>
        public string? NameVersionSystem { get; set; }

        /// <summary>
        /// Data de início da validade da assinatura.
        /// </summary>
        public DateTime InitialValidity { get; set; }

        /// <summary>
        /// Data final de validade da assinatura.
        /// </summary>
        public DateTime FinalValidity { get; set; }

        /// <summary>
        /// Data em que a assinatura foi criada.
        /// </summary>
        public DateTime CreatedAt { get; set; }

        /// <summary>
        /// Data limite até a qual a assinatura pode ser utilizada no modo offline, quando aplicável.
        /// </summary>
        public DateTime? OfflineLimitDate { get; set; }

        /// <summary>
        /// Código do Pedido relacionado a esta assinatura.
        /// </summary>
        public int OrderId { get; set; }

        /// <summary>
        /// GUID do Pedido relacionado.
        /// </summary>
        public string OrderGuid { get; set; }

        /// <summary>
        /// Indica se esta assinatura foi gerada pelo processo offline.
        /// </summary>
        public bool GeneratedOfflineProcess { get; set; }

        /// <summary>
        /// Indica se esta assinatura é gratuita.
        /// </summary>
        public bool Free { get; set; }

        /// <summary>
        /// Identificação numérica do PC ao qual a assinatura foi gerada.
        /// </summary>
        public int PCIdentification { get; set; }

        /// <summary>
        /// Identificação física do PC ao qual a assinatura foi gerada.
        /// </summary>
        public string? PCPhysicalIdentification { get; set; }

        /// <summary>
        /// Objeto contendo os dados cadastrais do cliente proprietário da assinatura.
        /// Inclui campos como documento, email, telefone, endereço e dados operacionais.
        /// </summary>
        public CustomerViewModel Customer { get; set; }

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

        /// <summary>
        /// Converte este ViewModel para um <see cref="AssinaturaCompletaDto"/>.
        /// </summary>
        /// <returns>Instância de <see cref="AssinaturaCompletaDto"/> populada a partir deste ViewModel.</returns>
        public AssinaturaCompletaDto ConvertToAssinaturaCompletaDto()
        {
            // Detail is built only when both Customer and its CustomerDetail exist; otherwise
            // ClienteDetalhe stays null instead of throwing.
            var detalheCliente = Customer?.CustomerDetail == null ? null : new ClienteDetalheDto
            {
                PrazoAbertura = Customer.CustomerDetail.OpeningDeadline,
                SistemaGestaoAtual = Customer.CustomerDetail.CurrentManagementSystem,
                NumeroFuncionario = Customer.CustomerDetail.EmployeeNumber,
                MesaComanda = Customer.CustomerDetail.TableTicket,
                DeliveryPorAplicativo = Customer.CustomerDetail.DeliveryByApp,
                DeliveryPorTelefone = Customer.CustomerDetail.DeliveryByPhone,
                Balcao = Customer.CustomerDetail.Balcony,
                Fiscal = Customer.CustomerDetail.Fiscal
            };

            // A null Customer yields a null Cliente on the result, so consumers of
            // AssinaturaCompletaDto must handle Cliente being null.
            CALVONO.Gestor.Dto.ClienteDto? clienteDto = Customer == null ? null : new CALVONO.Gestor.Dto.ClienteDto
            {
                Codigo = Customer.Id,
                CodigoPai = Customer.MainCustomerId,
                CodigoSegmento = Customer.SegmentId,
                Nome = Customer.Name,
                RazaoSocial = Customer.CompanyName,
                Email = Customer.Email,
                DocumentoPrincipal = Customer.MainDocument,
                DocumentoSecundario = Customer.SecondaryDocument,
                EndCep = Customer.AddressZipCode,
                EndLogradouro = Customer.Address,
                EndNumero = Customer.AddressNumber,
                EndComplemento = Customer.AddressComplement,
                EndBairro = Customer.AddressDistrict,
                EndCidade = Customer.AddressCity,
                EndEstado = Customer.AddressState,
                Pais = Customer.Country,
                Telefone01 = Customer.Phone01,
                Telefone02 = Customer.Phone02,
                Telefone03 = Customer.Phone03,
                Lat = CALVONO.Common.Helper.ToDecimal(Customer.Lat),
                Lon = CALVONO.Common.Helper.ToDecimal(Customer.Lon),
                DataNascimentoAbertura = Customer.DateBirthOpening,
                DataInsert = Customer.CreatedAt,
                ClienteDetalhe = detalheCliente
            };

            // Field names are translated one by one from English to the Portuguese DTO; adding a
            // property to either class requires adding it here or it is silently left at its
            // default.
            var converterRetorno = new AssinaturaCompletaDto
            {
                Id = Id,
                IdentificacaoVersaoSistema = SystemVersionIdentification,
                NomeVersaoSistema = NameVersionSystem,
                InicioValidade = InitialValidity,
                FimValidade = FinalValidity,
                DataCriacao = CreatedAt,
                OfflineLimitDate = OfflineLimitDate,
                IdentificacaoPedido = OrderId,
                GuidPedido = OrderGuid,
                GeradaProcessoOffline = GeneratedOfflineProcess,
                Gratuita = Free,
                IdentificacaoPC = PCIdentification,
                IdentificacaoFisicaPc = PCPhysicalIdentification,
                AppConnect = AppConnect,
                AppConsumerMobile = AppConsumerMobile,
                AppFiscal = AppFiscal,
                AppMeldaNia = AppMeldaNia,
                AppTef = AppTef,
                AppTotem = AppTotem,
                AppDisparadorInteligente = AppDisparadorInteligente,
                Cliente = clienteDto
            };

            // Returns a new object on every call; changes to it do not flow back into this view
            // model.
            return converterRetorno;
        }
    }
}
