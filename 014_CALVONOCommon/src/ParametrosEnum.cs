/*
 * Declares the catalogue of configuration settings the application knows. Each setting is a
 * ParametrosEnum held in a public static readonly field that carries a storage key, a display
 * description, a default value as text, the CLR type that text is meant to be read as, and a group
 * label. Enumeration.GetAll<ParametrosEnum> discovers these fields by reflection, so adding a
 * setting only means adding another field here. The instances are built once, in declaration
 * order, when the type is first initialized, and two settings count as the same when their keys
 * match.
 */
using CALVONO.Common;
using CALVONO.Common.Extensions;
using System;

namespace CALVONO.Common
{
	/// <summary>
	/// Equality and hashing use Parametro only. If two fields here shared a key string they would
	/// compare equal, and a key search through GetAll would return the one reflected first.
	/// </summary>
	public class ParametrosEnum : Enumeration
	{
		/// <summary>
		/// Public so each field below can build its instance. It adds no state of its own, and the
		/// base keeps the five values in properties whose setters are private to Enumeration, so a
		/// setting cannot be changed from outside after construction.
		/// </summary>
		public ParametrosEnum(string _parametro, string _descricao, string _valorDefault, Type _tipo, string _grupo) : base(_parametro, _descricao, _valorDefault, _tipo, _grupo)
		{
		}

		/// <summary>
		/// Defaults are always strings, whatever Tipo says. Here "0" is text that a reader
		/// converting by Tipo would turn into the integer 0.
		/// </summary>
		public static readonly ParametrosEnum MeldaniaVersao = new ParametrosEnum("MeldaniaVersao", "<b>MeldaNia Versão</b> - Indica qual versão da API MeldaNia está utilizando", "0", typeof(int), "Cardápio Digital");
		/// <summary>
		/// The two token settings are typed string with an empty default and sit in the general
		/// configuration group rather than a group of their own.
		/// </summary>
		public static readonly ParametrosEnum PaymentHubUserToken = new ParametrosEnum("PaymentHubUserToken", "<b>PaymentHub User Token</b> - Token de autorização do PaymentHub Online", "", typeof(string), "Configuração Geral");
		public static readonly ParametrosEnum PixOnlineToken = new ParametrosEnum("PixOnlineToken", "<b>Pix Online Token</b> - Token de autorização do Pix Online", "", typeof(string), "Configuração Geral");
		/// <summary>
		/// Several descriptions start with a bold-marked title, then a dash and an explanation, so
		/// they are written for a view that renders that markup. Plain descriptions such as
		/// ImagemPadrao's have no title.
		/// </summary>
		public static readonly ParametrosEnum HabilitarPedidos = new ParametrosEnum("HabilitarPedidos", "<b>Habilitar Pedido</b> - permitir que os clientes façam pedidos", "true", typeof(bool), "Cardápio Digital");
		/// <summary>
		/// One of the few string settings with a non-empty default: a file name for the image shown
		/// on menu products, per its description.
		/// </summary>
		public static readonly ParametrosEnum ImagemPadrao = new ParametrosEnum("ImagemPadrao", "Imagem padrão exibida nos produtos do Cardápio", "0.png", typeof(string), "Cardápio Digital");
		public static readonly ParametrosEnum ExibirImagemLista = new ParametrosEnum("ExibirImagemLista", "<b>Exibir Imagem</b> - exibir a imagem dos produtos na lista", "true", typeof(bool), "Cardápio Digital");
		public static readonly ParametrosEnum ExibirDescricaoLista = new ParametrosEnum("ExibirDescricaoLista", "<b>Exibir Descrição</b> - exibir a descrição dos produtos na lista", "true", typeof(bool), "Cardápio Digital");
		public static readonly ParametrosEnum ExibirImagemDetalhe = new ParametrosEnum("ExibirImagemDetalhe", "<b>Exibir Imagem no Detalhe</b> - exibir a imagem dos produtos na visualização", "true", typeof(bool), "Cardápio Digital");
		public static readonly ParametrosEnum ExibirDescricaoDetalhe = new ParametrosEnum("ExibirDescricaoDetalhe", "<b>Exibir Descrição no Detalhe</b> - exibir a descrição dos produtos na visualização", "true", typeof(bool), "Cardápio Digital");
		/// <summary>
		/// Group labels are plain strings, so a setting joins a group only when its label matches
		/// character for character. "Meldania" here is a separate group from "Cardápio Digital"
		/// above.
		/// </summary>
		public static readonly ParametrosEnum CupomDivulgarMeldania = new ParametrosEnum("CupomDivulgarMeldania", "Cupom - Divulgar endereço do meu cardápio no Meldania", "false", typeof(bool), "Meldania");
		public static readonly ParametrosEnum EnderecoMeldania = new ParametrosEnum("EnderecoMeldania", "Endereço do cardápio no Meldania", "", typeof(string), "Meldania");
		public static readonly ParametrosEnum LiberarOperacaoApenasAdministrador = new ParametrosEnum("LiberarOperacaoApenasAdministrador", "Liberação de permissões para operações apenas por usuários Administradores", "false", typeof(bool), "Permissões");
		public static readonly ParametrosEnum MdSincronizarAoFechar = new ParametrosEnum("MdSincronizarAoFechar", "Sincronizar alterações no cardápio ao fechar o programa", "true", typeof(bool), "Meldania");
		/// <summary>
		/// Typed DateTime and meant to record when the menu was last published; no default text is
		/// given.
		/// </summary>
		public static readonly ParametrosEnum MdUltimaPublicacao = new ParametrosEnum("MdUltimaPublicacao", "Data da última publicação do cardápio", "", typeof(DateTime), "Meldania");
		/// <summary>
		/// Negative stock is controlled by two independent settings, one for products and one for
		/// supplies, and both allow it by default.
		/// </summary>
		public static readonly ParametrosEnum PermiteEstoqueNegativoProdutos = new ParametrosEnum("PermiteEstoqueNegativoProdutos", "Permitir estoque negativo para irodutos", "true", typeof(bool), "Produtos e Estoque");
		public static readonly ParametrosEnum PermiteEstoqueNegativoInsumos = new ParametrosEnum("PermiteEstoqueNegativoInsumos", "Permitir estoque negativo para insumos", "true", typeof(bool), "Produtos e Estoque");

		/// <summary>
		/// These three settings share one group label with IfoodMerchantId and
		/// IntegrarTaxaAdicionalIfood further down, so their group does not depend on where they
		/// are declared.
		/// </summary>
		public static readonly ParametrosEnum IfoodUsuario = new ParametrosEnum("IfoodUsuario", "Usuário do estabelecimento no Ifood", "", typeof(string), "Ifood");
		public static readonly ParametrosEnum IfoodSenha = new ParametrosEnum("IfoodSenha", "Senha do estabelecimento no Ifood", "", typeof(string), "Ifood");
		/// <summary>
		/// The default 24 is read as an int. Per the description, it caps how long launched items
		/// stay visible on the preparation monitor.
		/// </summary>
		public static readonly ParametrosEnum MonitorPreparoTempoVisibilidade = new ParametrosEnum("MonitorPreparoTempoVisibilidade", "Tempo máximo de visibilidade de itens lançados", "24", typeof(int), "Monitor Preparo");
		/// <summary>
		/// Although it describes an on/off choice, this setting is typed string with the one-letter
		/// default "N" rather than bool, so its value must be handled as text.
		/// </summary>
		public static readonly ParametrosEnum ResumirTotalItens = new ParametrosEnum("ResumirTotalItens", "Exibir o total no item principal e ocultar a coluna valor unitário", "N", typeof(string), "Cupom");

		/// <summary>
		/// Typed bool with default false, so checking for a pending free subscription is off until
		/// a stored value says otherwise.
		/// </summary>
		public static readonly ParametrosEnum ChecarAtivacaoAssinaturaGratis15Dias = new ParametrosEnum("ChecarAtivacaoAssinaturaGratis15Dias", "Verifica se há uma assinatura gratuita gerada aguardando ativação.", "false", typeof(bool), "Assinatura Consumer");
		/// <summary>
		/// Holds the server's installed assembly version as free text, with no default.
		/// </summary>
		public static readonly ParametrosEnum VersaoAssemblyServidor = new ParametrosEnum("VersaoAssemblyServidor", "Versão atual do assembly instalado no servidor.", "", typeof(string), "Configuração Geral");


		/// <summary>
		/// With the default true, a delivery address needs its number filled in, per the
		/// description.
		/// </summary>
		public static readonly ParametrosEnum NumeroObrigatorio = new ParametrosEnum("NumeroObrigatorio", "Delivery - tornar obrigatório o preenchimento do número", "true", typeof(bool), "Delivery");
		public static readonly ParametrosEnum ExibirEnderecoCupom = new ParametrosEnum("ExibirEnderecoCupom", "Cupom - Exibir endereço", "true", typeof(bool), "Cupom");
		/// <summary>
		/// Ordering is stored as a one-letter code, "M" by default for categories and "A" for
		/// products in OrdenacaoProdutos, so the two orderings are set separately.
		/// </summary>
		public static readonly ParametrosEnum OrdenacaoCategorias = new ParametrosEnum("OrdenacaoCategorias", "Categorias - Tipo de Ordenação", "M", typeof(string), "Produtos e Estoque");

		/// <summary>
		/// Reading weighted barcodes is off by default. CodigoBarrasKgDigito and
		/// CodigoBarrasKgQtdCaracProd below describe the leading digit and the product-code length
		/// for such codes.
		/// </summary>
		public static readonly ParametrosEnum AtivarCodigoBarrasKg = new ParametrosEnum("AtivarCodigoBarrasKg", "Ativar leitura de código de barras de produtos por Kg.", "false", typeof(bool), "Produtos e Estoque");

		/// <summary>
		/// On by default, so marking an item ready or delivered on the preparation monitor asks for
		/// confirmation, per the description.
		/// </summary>
		public static readonly ParametrosEnum MonitorPreparoSolicitarConfirmacao = new ParametrosEnum("MonitorPreparoSolicitarConfirmacao", "<b>Habilitar Confirmação</b> - marque esta opção para solicitar confirmação ao marcar item como pronto ou entregue", "true", typeof(bool), "Monitor Preparo");
		public static readonly ParametrosEnum ChaveLocalGoogleMapsApi = new ParametrosEnum("ChaveLocalGoogleMapsApi", "Chave (key) para utilizar os serviços do Google Maps", "", typeof(string), "Mapas");
		/// <summary>
		/// Another yes/no choice stored as a string letter, defaulting to "N", rather than as a
		/// bool.
		/// </summary>
		public static readonly ParametrosEnum ObrigatorioUsarWizard = new ParametrosEnum("ObrigatorioUsarWizard", "Obrigatório adicionar com perguntas (se possuir)", "N", typeof(string), "Pedidos");
		public static readonly ParametrosEnum AtualizarPrecoCustoProdutoBaseadoFichaTecnica = new ParametrosEnum("AtualizarPrecoCustoProdutoBaseadoFichaTecnica", "Atualizar automaticamente preço de custo dos produtos baseado nos insumos", "false", typeof(bool), "Produtos e Estoque");
		/// <summary>
		/// The backup group also holds FazerBackupAoSair and GmailRefreshToken, declared further
		/// down.
		/// </summary>
		public static readonly ParametrosEnum TokenDropBox = new ParametrosEnum("TokenDropBox", "Identificador (token) para utilizar os serviços do DropBox", "", typeof(string), "Backup");

		public static readonly ParametrosEnum IfoodMerchantId = new ParametrosEnum("IfoodMerchantId", "Merchant ID do estabelecimento no Ifood", "", typeof(string), "Ifood");

		/// <summary>
		/// These three join the "Cardápio Digital" group of the settings declared near the top,
		/// even though they are declared apart from them.
		/// </summary>
		public static readonly ParametrosEnum CardapioDigitalSolicitarSenha = new ParametrosEnum("CardapioDigitalSolicitarSenha", "<b>Solicitar Senha</b> - exigir senha antes do primeiro pedido", "true", typeof(bool), "Cardápio Digital");
		public static readonly ParametrosEnum CardapioDigitalSolicitarCadastro = new ParametrosEnum("CardapioDigitalSolicitarCadastro", "<b>Solicitar Cadastro</b> - cadastro inicial obrigatório", "true", typeof(bool), "Cardápio Digital");
		public static readonly ParametrosEnum CardapioDigitalPermitirObservacaoPedido = new ParametrosEnum("CardapioDigitalPermitirObservacaoPedido", "<b>Permitir Observações</b> - permitir enviar obs. da mesa/comanda", "true", typeof(bool), "Cardápio Digital");

		/// <summary>
		/// With these defaults, a weighted barcode starts with the digit 2 and carries a product
		/// code 5 characters long. Both values are read as int.
		/// </summary>
		public static readonly ParametrosEnum CodigoBarrasKgDigito = new ParametrosEnum("CodigoBarrasKgDigito", "Código de barras por Kg - dígito inicial", "2", typeof(int), "Produtos e Estoque");
		public static readonly ParametrosEnum CodigoBarrasKgQtdCaracProd = new ParametrosEnum("CodigoBarrasKgQtdCaracProd", "Código de barras por Kg - qtde. de caracteres do código do produto", "5", typeof(int), "Produtos e Estoque");
		public static readonly ParametrosEnum UtilizarCodigoBarrasEAN13 = new ParametrosEnum("UtilizarCodigoBarrasEAN13", "Ativar cadastro e busca por código de barras (EAN 13)", "false", typeof(bool), "Produtos e Estoque");
		/// <summary>
		/// Backup on closing is off by default.
		/// </summary>
		public static readonly ParametrosEnum FazerBackupAoSair = new ParametrosEnum("FazerBackupAoSair", "Fazer um backup no fechamento do programa", "false", typeof(bool), "Backup");
		public static readonly ParametrosEnum GmailRefreshToken = new ParametrosEnum("GmailRefreshToken", "Identificador (token) para utilizar os serviços do Google", "", typeof(string), "Backup");
		public static readonly ParametrosEnum PermiteRemoverInsumos = new ParametrosEnum("PermiteRemoverInsumos", "Permitir remover insumos da ficha técnica ao inserir o item no pedido (itens removidos não são baixados do estoque)", "true", typeof(bool), "Produtos e Estoque");
		/// <summary>
		/// The SMS user and password are two string settings with empty defaults, grouped together.
		/// </summary>
		public static readonly ParametrosEnum SmsUsuario = new ParametrosEnum("SmsUsuario", "Usuário do serviço IAGENTSMS", "", typeof(string), "Serviços de SMS");
		public static readonly ParametrosEnum SmsSenha = new ParametrosEnum("SmsSenha", "Senha do serviço IAGENTSMS", "", typeof(string), "Serviços de SMS");
		public static readonly ParametrosEnum OrdenacaoProdutos = new ParametrosEnum("OrdenacaoProdutos", "Produtos - Tipo de Ordenação", "A", typeof(string), "Produtos e Estoque");


		/// <summary>
		/// The group's two time defaults are both 15 but use different units: 15 minutes for the
		/// production wait limit and, in SdTempoAtualizacaoEmSegundos, a 15-second refresh, as
		/// their keys state.
		/// </summary>
		public static readonly ParametrosEnum SdTempoLimiteEmMinutos = new ParametrosEnum("SdTempoLimiteEmMinutos", "Tempo limite de espera para produção", "15", typeof(int), "Smart Delivery");
		public static readonly ParametrosEnum SdAtivo = new ParametrosEnum("SdAtivo", "Status", "false", typeof(bool), "Smart Delivery");
		/// <summary>
		/// The description contains a {0} placeholder, so it is meant to go through string
		/// formatting before display; shown as is, the braces appear literally. The default 0 is
		/// read as an int.
		/// </summary>
		public static readonly ParametrosEnum SdAutoAgrupamentoAposSelecionar = new ParametrosEnum("SdAutoAgrupamentoAposSelecionar", "Definir grupo automaticamento após selecionar {0}", "0", typeof(int), "Smart Delivery");
		public static readonly ParametrosEnum SdTempoAtualizacaoEmSegundos = new ParametrosEnum("SdTempoAtualizacaoEmSegundos", "Atualização automática", "15", typeof(int), "Smart Delivery");
		/// <summary>
		/// Marker size is a short string code, "md" by default, not a number.
		/// </summary>
		public static readonly ParametrosEnum SdPinSize = new ParametrosEnum("SdPinSize", "Tamanho do Marcador", "md", typeof(string), "Smart Delivery");
		/// <summary>
		/// The default is a mode name stored as plain text, not a typed value, so its spelling must
		/// match whatever compares it.
		/// </summary>
		public static readonly ParametrosEnum SdGrupoSugerirPor = new ParametrosEnum("SdGrupoSugerirPor", "Tipo de Sugestão de Grupos", "DistanciaEntrePedidos", typeof(string), "Smart Delivery");
		/// <summary>
		/// Per the descriptions, group suggestions use orders up to 3000 m apart by default, and
		/// orders within 300 m are merged. The merge distance is one tenth of the maximum.
		/// </summary>
		public static readonly ParametrosEnum SdGrupoDistanciaMaximaEmMetros = new ParametrosEnum("SdGrupoDistanciaMaximaEmMetros", "Distância máxima em metros na sugestão de grupos", "3000", typeof(int), "Smart Delivery");
		public static readonly ParametrosEnum SdGrupoDistanciaUnificarEmMetros = new ParametrosEnum("SdGrupoDistanciaUnificarEmMetros", "Distância para unificar pedidos em metros na sugestão de grupos", "300", typeof(int), "Smart Delivery");
		/// <summary>
		/// By default each suggested group holds 3 orders.
		/// </summary>
		public static readonly ParametrosEnum SdGrupoQtdPedidosPadrao = new ParametrosEnum("SdGrupoQtdPedidosPadrao", "Quantidade de pedidos padrão por grupo", "3", typeof(int), "Smart Delivery");
		/// <summary>
		/// This setting and AppEntregadorImprimirQRcode are in the "Cupom" group, not the
		/// courier-app group declared next.
		/// </summary>
		public static readonly ParametrosEnum AutoImprimirContaNoDelivery = new ParametrosEnum("AutoImprimirContaNoDelivery", "Imprimir cupom da conta junto ao cupom da cozinha no Delivery", "false", typeof(bool), "Cupom");
		public static readonly ParametrosEnum AppEntregadorImprimirQRcode = new ParametrosEnum("AppEntregadorImprimirQRcode", "Imprimir QR Code no cupom para ser capturado pelo APP do Entregador", "false", typeof(bool), "Cupom");

		/// <summary>
		/// Syncing with the courier app is off by default. The establishment's identifier there is
		/// a separate string setting with an empty default.
		/// </summary>
		public static readonly ParametrosEnum AppEntregadorAtivo = new ParametrosEnum("AppEntregadorAtivo", "Ativar sincronização com o App do Entregador", "false", typeof(bool), "App do Entregador");
		public static readonly ParametrosEnum AppEntregadorRestaurantId = new ParametrosEnum("AppEntregadorRestaurantId", "Identificador do estabelecimento no App do Entregador", "", typeof(string), "App do Entregador");

		/// <summary>
		/// This printer setting is typed int, while ImpressoraEtiqueta further down is typed
		/// string, so the two identify printers in different forms.
		/// </summary>
		public static readonly ParametrosEnum ImpressoraCupomDelivery = new ParametrosEnum("ImpressoraCupomDelivery", "Identifica qual impressora padrão será utilizada na impressão do cupom no Delivery", "", typeof(int), "Delivery");
		/// <summary>
		/// With the default 1, one leading digit of the number received from the caller-ID device
		/// is ignored, per the description.
		/// </summary>
		public static readonly ParametrosEnum BinaQtdDigitosIgnorarIcbox = new ParametrosEnum("BinaQtdDigitosIgnorarIcbox", "Bina - Quantidade de dígitos iniciais que devem ser ignorados no Ic Box", "1", typeof(int), "Bina");
		/// <summary>
		/// Formatting culture and interface culture are kept as two settings, so number and date
		/// formats can differ from the interface language.
		/// </summary>
		public static readonly ParametrosEnum CulturaFormato = new ParametrosEnum("CulturaFormato", "Cultura de formatação da aplicação", "", typeof(string), "Região");
		public static readonly ParametrosEnum CulturaInterface = new ParametrosEnum("CulturaInterface", "Cultura da interface da aplicação", "", typeof(string), "Região");
		/// <summary>
		/// Off by default. Per its description, payments in this preview are not posted to the cash
		/// register automatically.
		/// </summary>
		public static readonly ParametrosEnum HabilitaPrevisaoPagamentoDelivery = new ParametrosEnum("HabilitaPrevisaoPagamentoDelivery", "Habilita previsão de pagamentos (não lançados em caixa automaticamente) para pedidos online", "false", typeof(bool), "Delivery");
		/// <summary>
		/// Records a user acknowledgement rather than a configuration choice: per its description,
		/// it becomes true once the user asks not to see the hidden-coupon notice again.
		/// </summary>
		public static readonly ParametrosEnum AvisoCupomOcultoMeldaNiaVisto = new ParametrosEnum("AvisoCupomOcultoMeldaNiaVisto", "Usuário visualizou o aviso de cupom oculto e marcou a opção de não mostrar mais", "false", typeof(bool), "Meldania");
		/// <summary>
		/// Delivery lists show 400 orders per page by default.
		/// </summary>
		public static readonly ParametrosEnum QuantidadePedidosPorPagina = new ParametrosEnum("QuantidadePedidosPorPagina", "Quantidade de pedidos por página no delivery", "400", typeof(int), "Delivery");

		/// <summary>
		/// The push-notification app ID and API key are string settings with empty defaults in the
		/// "Meldania" group.
		/// </summary>
		public static readonly ParametrosEnum OneSignalAppId = new ParametrosEnum("OneSignalAppId", "Push Notification - Meldania Android/iOS - App ID", "", typeof(string), "Meldania");
		public static readonly ParametrosEnum OneSignalRestApiKey = new ParametrosEnum("OneSignalRestApiKey", "Push Notification - Meldania Android/iOS - Api Key", "", typeof(string), "Meldania");
		/// <summary>
		/// The default of 480 minutes sends the scheduled-order alert 8 hours ahead.
		/// </summary>
		public static readonly ParametrosEnum PedidosAgendadosAlertaEmMinutos = new ParametrosEnum("PedidosAgendadosAlertaEmMinutos", "Tempo de antecedência para enviar alerta de pedido agendado (em minutos)", "480", typeof(int), "Delivery");
		/// <summary>
		/// Holds the data entered during onboarding as a single string, used to create a courtesy
		/// license per the description. It shares the "Consumer" group with MostrarAvisoLimparBase.
		/// </summary>
		public static readonly ParametrosEnum OnboardData = new ParametrosEnum("OnboardData", "Onboard - dados informados no processo de Onboard para ser usado na criação de licença cortesia", "", typeof(string), "Consumer");

		/// <summary>
		/// CupomCozinhaImprimirObservacaoItensJuntos below applies only when this separate printing
		/// is on, per its description. Both are off by default.
		/// </summary>
		public static readonly ParametrosEnum CupomCozinhaImprimirSeparado = new ParametrosEnum("CupomCozinhaImprimirSeparado", "Imprimir itens do cupom cozinha separadamente", "false", typeof(bool), "Cupom");
		public static readonly ParametrosEnum CupomCozinhaImprimirObservacaoItensJuntos = new ParametrosEnum("CupomCozinhaImprimirObservacaoItensJuntos", "Imprimir uma observação quando houver outros itens juntos (impressão separada ativa)", "false", typeof(bool), "Cupom");
		public static readonly ParametrosEnum ImpressoraEtiqueta = new ParametrosEnum("ImpressoraEtiqueta", "Identifica qual impressora padrão será utilizada na impressão das etiquetas", "", typeof(string), "Cupom");
		/// <summary>
		/// The stored key is "IvaAtivo", not the field name, so a lookup by Parametro must use
		/// "IvaAtivo".
		/// </summary>
		public static readonly ParametrosEnum IvaHabilitado = new ParametrosEnum("IvaAtivo", "Calcular IVA", "false", typeof(bool), "IVA");
		/// <summary>
		/// The default "10" is read as a decimal percentage, so tax only applies when IvaHabilitado
		/// is true.
		/// </summary>
		public static readonly ParametrosEnum IvaPercentual = new ParametrosEnum("IvaPercentual", "Percentual IVA", "10", typeof(decimal), "IVA");
		public static readonly ParametrosEnum IntegrarTaxaAdicionalIfood = new ParametrosEnum("IntegrarTaxaAdicionalIfood", "Se vai integrar automaticamente a taxa adicional e o recebimento do iFood v2", "true", typeof(bool), "Ifood");
		/// <summary>
		/// Typed int with no default text.
		/// </summary>
		public static readonly ParametrosEnum MdCodigoCardapio = new ParametrosEnum("MdCodigoCardapio", "MeldaNia - Código do Cardápio", "", typeof(int), "Meldania");
		public static readonly ParametrosEnum MdHabilitarChat = new ParametrosEnum("MdHabilitarChat", "MeldaNia - Habilitar Chat", "false", typeof(bool), "Meldania");
		public static readonly ParametrosEnum MostrarPromocoes = new ParametrosEnum("MostrarPromocoes", "MeldaNia - Mostrar Promoções", "false", typeof(bool), "Meldania");
		public static readonly ParametrosEnum MdExibirComunicadoPagSeguro = new ParametrosEnum("MdExibirComunicadoPagSeguro", "MeldaNia - Exibe comunicado de atualização do PagSeguro", "false", typeof(bool), "Meldania");
		public static readonly ParametrosEnum HabilitarCapturaManualBalanca = new ParametrosEnum("HabilitarCapturaManualBalanca", "Balança - Habilitar captura manual do peso", "false", typeof(bool), "Pedidos");
		/// <summary>
		/// Per the description, "C" prints the account coupon after the kitchen coupon and "A"
		/// prints it after service. The default is "C".
		/// </summary>
		public static readonly ParametrosEnum AutoImpressaoDeliveryApos = new ParametrosEnum("AutoImpressaoDeliveryApos", "Cupom de conta do delivery sendo impresso automaticamente appós (C-Cupom da cozinha, A-Atendimento)", "C", typeof(string), "Cupom");

		public static readonly ParametrosEnum NotificaEstoqueMinimo = new ParametrosEnum("NotificaEstoqueMinimo", "Permite notificar estoque mínimo atingido", "true", typeof(bool), "Produtos e Estoque");
		/// <summary>
		/// On by default, so an order moves to in-production once its kitchen printout is made, per
		/// the description.
		/// </summary>
		public static readonly ParametrosEnum AlterarEmProducaoAposImpressao = new ParametrosEnum("AlterarEmProducaoAposImpressao", "Alterar status do pedido para em produção após a impressão da cozinha", "true", typeof(bool), "Delivery");
		public static readonly ParametrosEnum CobrarTaxaServicoPedidoBalcao = new ParametrosEnum("CobrarTaxaServicoPedidoBalcao", "Pedido Balcão - Cobrar Taxa de Serviço em Pedidos Balcão", "true", typeof(bool), "Pedidos");

		public static readonly ParametrosEnum CancelarPedidoSemAbrirTela = new ParametrosEnum("CancelarPedidoSemAbrirTela", "Pedido Delivery - Cancelar pedido sem abertura de tela", "true", typeof(bool), "Delivery");

		/// <summary>
		/// The default delivery driver code is 0, read as an int.
		/// </summary>
		public static readonly ParametrosEnum CodigoEntregadorPadraoDelivery = new ParametrosEnum("CodigoEntregadorPadraoDelivery", "Identifica o código do entregador usado como padrão no Delivery", "0", typeof(int), "Delivery");
		public static readonly ParametrosEnum MdPublicarCardapioQR = new ParametrosEnum("MdPublicarCardapioQR", "MeldaNia - Publicar cardápio QR na mesa", "false", typeof(bool), "Meldania");
		public static readonly ParametrosEnum MdObrigatorioGoogleMapsApiKey = new ParametrosEnum("MdObrigatorioGoogleMapsApiKey", "MeldaNia - Obrigatório o uso da chave da API do Google Maps correspondente ao estabelecimento", "false", typeof(bool), "Meldania");

		/// <summary>
		/// Off by default, so card and Pix transactions do not require extra details unless it is
		/// enabled.
		/// </summary>
		public static readonly ParametrosEnum ExigirInfoPagtoCartaoPix = new ParametrosEnum("ExigirInfoPagtoCartaoPix", "Pagamentos - Exigir informações nas Transações de Pagamento (Cartão e Pix)", "false", typeof(bool), "Pagamentos");

		/// <summary>
		/// The default -1 is the only negative default in this file and is read as an int.
		/// </summary>
		public static readonly ParametrosEnum ChatBotFuncionalidade = new ParametrosEnum("ChatBotFuncionalidade", "Chat Bot - Funcionalidade", "-1", typeof(int), "Chat Bot");
		public static readonly ParametrosEnum ChatBotTranscreverAudio = new ParametrosEnum("ChatBotTranscreverAudio", "Chat Bot - Transcrever Áudio", "false", typeof(bool), "Chat Bot");
		public static readonly ParametrosEnum ChatBotModeloTranscricaoAudio = new ParametrosEnum("ChatBotModeloTranscricaoAudio", "Chat Bot - Modelo de Transcrição de Áudio", "", typeof(string), "Chat Bot");
		public static readonly ParametrosEnum ChatBotChatGptAtivo = new ParametrosEnum("ChatBotChatGptAtivo", "Chat Bot - Ativar Chat GPT", "false", typeof(bool), "Chat Bot");
		/// <summary>
		/// The bot's token and assistant ID are strings with empty defaults. The bot is off by
		/// default in ChatBotChatGptAtivo.
		/// </summary>
		public static readonly ParametrosEnum ChatBotChatGptToken = new ParametrosEnum("ChatBotChatGptToken", "Chat Bot - Token Chat GPT", "", typeof(string), "Chat Bot");
		public static readonly ParametrosEnum ChatBotChatGptIdAssistente = new ParametrosEnum("ChatBotChatGptIdAssistente", "Chat Bot - ID do Assistente Chat GPT", "", typeof(string), "Chat Bot");
		public static readonly ParametrosEnum ChatBotConectouWhatsWeb = new ParametrosEnum("ChatBotConectouWhatsWeb", "Chat Bot - Conectou o WhatsApp Web", "false", typeof(bool), "Chat Bot");
		public static readonly ParametrosEnum ChatBotNomeAssistente = new ParametrosEnum("ChatBotNomeAssistente", "Chat Bot - Nome do Assistente", "gpt-3.5-turbo-0125", typeof(string), "Chat Bot");
		/// <summary>
		/// These three permissions control what data and prompt the bot may use, and all default to
		/// true.
		/// </summary>
		public static readonly ParametrosEnum ChatBotEnviarInfoRestaurante = new ParametrosEnum("ChatBotEnviarInfoRestaurante", "Chat Bot - Permite enviar dados do restaurante", "true", typeof(bool), "Chat Bot");
		public static readonly ParametrosEnum ChatBotEnviarInfoProdutos = new ParametrosEnum("ChatBotEnviarInfoProdutos", "Chat Bot - Permite enviar dados de produtos", "true", typeof(bool), "Chat Bot");
		public static readonly ParametrosEnum ChatBotEnviarInfoPrompt = new ParametrosEnum("ChatBotEnviarInfoPrompt", "Chat Bot - Permite usar prompt padrão", "true", typeof(bool), "Chat Bot");

		//Totem
		public static readonly ParametrosEnum TotemAtivo = new ParametrosEnum("TotemAtivo", "Totem - Ativar Totem", "false", typeof(bool), "Totem");
		/// <summary>
		/// The totem's point-of-sale user is an int code, 0 by default.
		/// </summary>
		public static readonly ParametrosEnum TotemUsuario = new ParametrosEnum("TotemUsuario", "Totem - Usuário PDV", "0", typeof(int), "Totem");
		/// <summary>
		/// The appearance defaults are plain strings: a hex color code here, then a theme name, a
		/// welcome-screen style and a mode name.
		/// </summary>
		public static readonly ParametrosEnum TotemCorDestaque = new ParametrosEnum("TotemCorDestaque", "Totem - Cor de Destaque", "#EC2121", typeof(string), "Totem");
		public static readonly ParametrosEnum TotemTema = new ParametrosEnum("TotemTema", "Totem - Tema", "dark", typeof(string), "Totem");
		public static readonly ParametrosEnum TotemBoasVindas = new ParametrosEnum("TotemBoasVindas", "Totem - Tela de Boas-Vindas", "slider", typeof(string), "Totem");
		public static readonly ParametrosEnum TotemModo = new ParametrosEnum("TotemModo", "Totem - Modo de uso do totem", "default", typeof(string), "Totem");
		/// <summary>
		/// Both ways of consuming, eating in and taking away, are offered by default.
		/// </summary>
		public static readonly ParametrosEnum TotemComerAqui = new ParametrosEnum("TotemComerAqui", "Totem - Meio de consumo para consumir no local", "true", typeof(bool), "Totem");
		public static readonly ParametrosEnum TotemParaViagem = new ParametrosEnum("TotemParaViagem", "Totem - Meio de consumo para levar para viagem", "true", typeof(bool), "Totem");
		public static readonly ParametrosEnum TotemImprimirFichasConsumacao = new ParametrosEnum("TotemImprimirFichasConsumacao", "Totem - Imprimir Fichas de Consumação", "false", typeof(bool), "Totem");
		/// <summary>
		/// The accepted card brands are kept in one string with an empty default, per the
		/// description.
		/// </summary>
		public static readonly ParametrosEnum TotemBandeirasSelecionadas = new ParametrosEnum("TotemBandeirasSelecionadas", "Totem - Bandeiras selecionadas pelo cliente para informar quais são aceitas no ato da venda", "", typeof(string), "Totem");
		/// <summary>
		/// Debit, credit and Pix payments are on by default; meal and food vouchers are off.
		/// </summary>
		public static readonly ParametrosEnum TotemAtivarDebito = new ParametrosEnum("TotemAtivarDebito", "Totem - Ativar pagamentos via Cartão de Débito", "true", typeof(bool), "Totem");
		public static readonly ParametrosEnum TotemAtivarCredito = new ParametrosEnum("TotemAtivarCredito", "Totem - Ativar pagamentos via Cartão de Crédito", "true", typeof(bool), "Totem");
		public static readonly ParametrosEnum TotemAtivarAlimentacao = new ParametrosEnum("TotemAtivarAlimentacao", "Totem - Ativar pagamentos via Vale Alimentação", "false", typeof(bool), "Totem");
		public static readonly ParametrosEnum TotemAtivarRefeicao = new ParametrosEnum("TotemAtivarRefeicao", "Totem - Ativar pagamentos via Vale Refeição", "false", typeof(bool), "Totem");
		public static readonly ParametrosEnum TotemAtivarPix = new ParametrosEnum("TotemAtivarPix", "Totem - Ativar pagamentos via Pix", "true", typeof(bool), "Totem");

		/// <summary>
		/// The default template fills brace placeholders such as {nome_produto} and uses CRLF line
		/// breaks, giving three lines: product, description and price.
		/// </summary>
		public static readonly ParametrosEnum ChatBotProductTemplate = new ParametrosEnum("ChatBotProductTemplate", "Chat Bot - Template para prompt", "Produto: {tipo_produto} {nome_produto} {tamanho_produto}\r\nDescrição: {descricao_produto}\r\nPreço: {preco_venda}", typeof(string), "Chat Bot");

		/// <summary>
		/// The group "Produtos" is distinct from "Produtos e Estoque", because labels match only
		/// exactly.
		/// </summary>
		public static readonly ParametrosEnum VincularRespostasWizardItemPai = new ParametrosEnum("VincularRespostasWizardItemPai", "Wizard - Vincular as respostas (complementos e observações) no item principal", "false", typeof(bool), "Produtos");

		/// <summary>
		/// Off by default, in the same "Consumer" group as OnboardData.
		/// </summary>
		public static readonly ParametrosEnum MostrarAvisoLimparBase = new ParametrosEnum("MostrarAvisoLimparBase", "Limpar dados existentes", "false", typeof(bool), "Consumer");

		//CRM
		public static readonly ParametrosEnum CrmDiasCalculo = new ParametrosEnum("CrmDiasCalculo", "Dias para cálculo de valores", "90", typeof(int), "CRM");
		/// <summary>
		/// Stores the last processed customer as an int, 0 by default.
		/// </summary>
		public static readonly ParametrosEnum CrmUltimoClienteProcessado = new ParametrosEnum("CrmUltimoClienteProcessado", "Último cliente processado", "0", typeof(int), "CRM");
		/// <summary>
		/// This and the next setting are the only defaults computed rather than written as
		/// literals. They are built from DateTime.MinValue by the ToStringUniversal extension when
		/// the type initializes, which is why CALVONO.Common.Extensions is imported.
		/// </summary>
		public static readonly ParametrosEnum CrmUltimaVerificacaoAvaliacaoEm = new ParametrosEnum("CrmUltimaVerificacaoAvaliacaoEm", "Última verificação de avaliação", DateTime.MinValue.ToStringUniversal(true), typeof(DateTime), "CRM");
		public static readonly ParametrosEnum CrmUltimaVerificacaoRecuperacaoEm = new ParametrosEnum("CrmUltimaVerificacaoRecuperacaoEm", "Última verificação de recuperação", DateTime.MinValue.ToStringUniversal(true), typeof(DateTime), "CRM");
		//Fiscal
		public static readonly ParametrosEnum SincFiscalUltimaEstacao = new ParametrosEnum("SincFiscalUltimaEstacao", "Última estação com arquivos fiscais em sincronização", "0", typeof(Int16), "Agent");
		/// <summary>
		/// These settings use the group "Agent". The last station is typed Int16, and the directory
		/// is a string with an empty default.
		/// </summary>
		public static readonly ParametrosEnum SincFiscalDiretorioXml = new ParametrosEnum("SincFiscalDiretorioXml", "Diretório para consolidação dos arquivos", "", typeof(string), "Agent");
		/// <summary>
		/// Last consolidated document numbers are typed long, with default 0.
		/// </summary>
		public static readonly ParametrosEnum SincFiscalUltimaNFCeConsolidada = new ParametrosEnum("SincFiscalUltimaNFCeConsolidada", "Última NFCe consolidada", "0", typeof(long), "Agent");
		/// <summary>
		/// NFe numbering is tracked in its own setting, separate from the NFCe one above.
		/// </summary>
		public static readonly ParametrosEnum SincFiscalUltimaNFeConsolidada = new ParametrosEnum("SincFiscalUltimaNFeConsolidada", "Última NFe consolidada", "0", typeof(long), "Agent");
	}
}
