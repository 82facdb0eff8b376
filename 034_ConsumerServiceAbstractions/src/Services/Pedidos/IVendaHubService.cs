using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.RepositoriesCmd.PedidoItem;
using Consumer.ServiceAbstractions.RepositoriesCmd.VendaCmd;
using Consumer.ServiceAbstractions.Services.Financas.PagamentoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.DeliveryModels;
using Consumer.ServiceAbstractions.Services.Pedidos.IntegracaoPedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;
using Consumer.ServiceAbstractions.Services.Pedidos.WizardModels;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoInfoModels;
using Consumer.ServiceAbstractions.Services.Promocoes.FidelidadeModels;
using DeliveryIntegration.Domain.Models;
using CALVONO.Common;

namespace Consumer.ServiceAbstractions.Services.Pedidos
{
	/// <summary>
	/// Interface para TODAS as operações de pedido de venda
	/// </summary>
	public interface IVendaHubService : IHubService
	{
		/// <summary>
		/// Retorna um pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Pedido</returns>
		SingleResponse<PedidoDto> Selecionar(int codPedido);

		/// <summary>
		/// Retorna um pedido simplificado de um pedido aberto
		/// </summary>
		/// <param name="numero">Número do pedido</param>
		/// <returns>Pedido</returns>
		SingleResponse<PedidoMobileModel> SelecionarNumeroAberto(int numero);

		/// <summary>
		/// Retorna um pedido com informações simples
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Dados simples do pedido</returns>
		SingleResponse<PedidoVisaoModel> SelecionarVisao(int codPedido);

		/// <summary>
		/// Retorna uma lista de pedidos de acordo com os filtros informados
		/// </summary>
		/// <param name="param">Parâmetro da pesquisa</param>
		/// <returns>Lista de pedidos</returns>
		ListResponse<PedidoDto> Pesquisar(PesquisaPedidoParam param);

		/// <summary>
		/// Retorna uma lista de pedidos com dados pertinentes a entrega a partir dos filtros passados
		/// </summary>
		/// <param name="param">Parametros dos pedidos</param>
		/// <returns>Uma lista de pedidos</returns>
		ListResponse<PedidoDeliveryInfo> PesquisarPedidoDelivery(PesquisaPedidoParam param);

		/// <summary>
		/// Retorna uma lista com os principais dados dos pedidos finalizados de um cliente e seu total
		/// </summary>
		/// <param name="codCliente">Código do cliente</param>
		/// <param name="qtdExibir">Quantidade de itens que irá retornar, caso 0 retorna os 5 últimos</param>
		/// <returns>Lista com os principais dados dos pedidos finalizados de um cliente e seu total</returns>
		ListResponse<HistoricoPedidoModel> ListarHistoricoPedidos(int codCliente, int qtdExibir);

		/// <summary>
		/// Cria um pedido
		/// </summary>
		/// <param name="param">Parâmetro da inclusão</param>
		/// <returns>Pedido gerado</returns>
		SingleResponse<int> Criar(NovoPedidoParam param);

		/// <summary>
		/// Cria um pedido para ser utilizado pelo mobile em memória
		/// </summary>
		/// <param name="param">Parâmetro da inclusão</param>
		/// <returns>Pedido simplificado</returns>
		SingleResponse<PedidoMobileModel> CriarMobileMemoria(NovoPedidoParam param);

		/// <summary>
		/// Salva um pedido
		/// </summary>
		/// <param name="param">Parâmetro de edição</param>
		/// <returns>Código do pedido gerado</returns>
		SingleResponse<int> Salvar(SalvarPedidoParam param);

		/// <summary>
		/// Exclui um pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Parâmetro da exclusão</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse Excluir(int codPedido, ExclusaoPedidoParam param);

		/// <summary>
		/// Exclui um pedido se o mesmo não possui itens
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Parâmetro da exclusão</param>
		/// <returns>Resultado da operação</returns>
		SingleResponse<bool> ExcluirPedidoSemItens(int codPedido, ExcluirPedidoSemItensParam param);

		/// <summary>
		/// Valida a edição do pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Parâmetro de validação</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse ValidarEdicao(int codPedido, ValidacaoEdicaoParam param);

		/// <summary>
		/// Valida se há alguma impedimento para finalizar o pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Parametro de valdiação de finalização</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse ValidarFinalizacao(int codPedido, ValidacaoFinalizacaoParam param);

		/// <summary>
		/// Finaliza o pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Parâmetro de finalização</param>
		/// <returns>Resultado da operação</returns>
		SingleResponse<FinalizacaoVendaResp> Finalizar(int codPedido, FinalizacaoVendaParam param);

		/// <summary>
		/// Reabre o pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Parâmetro da reabertura</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse Reabrir(int codPedido, ReabrirVendaParam param);

		/// <summary>
		/// Retorna informações de delivery do pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resultado da operação</returns>
		SingleResponse<DeliveryInfoModel> SelecionarDeliveryInfo(int codPedido);

		/// <summary>
		/// Vincula um colaborador ao pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Parâmetro da vinculação</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse VincularColaborador(int codPedido, AtualizacaoColaboradorParam param);

		/// <summary>
		/// Vincula o cliente ao pedido e calcula os encargos
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Parâmetro da vinculação</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse VincularCliente(int codPedido, VincularClienteParam param);

		/// <summary>
		/// Remove um cliente do pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="incluirDelivery">Se deve incluir delivery, retira o fiado do pedido</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse DesvincularCliente(int codPedido, bool incluirDelivery);

		/// <summary>
		/// Vincula um endereço de cliente a um pedido de delivery
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="codEndereco">Código do cliente</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse VincularEnderecoDelivery(int codPedido, int codEndereco);

		/// <summary>
		/// Atualiza o tipo de entrega
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="tipo">Tipo da entrega</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse AtualizarTipoEntrega(int codPedido, EntregaTipos tipo);

		/// <summary>
		/// Altera a observação do pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="observacao">Observação do pedido</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse AtualizarObservacao(int codPedido, string observacao);

		/// <summary>
		/// Altera a observação do pedido de delivery
		/// </summary>
		/// <param name="codigo">Código do pedido</param>
		/// <param name="observacao">Observação</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse AtualizarObservacaoDelivery(int codigo, string observacao);

		/// <summary>
		/// Atualiza o status de um delivery
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Dados da atualização</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse AtualizarStatus(int codPedido, AtualizacaoStatusParam param);
		
		/// <summary>
		/// Atribui uma tag ao pedido caso não tenha sido definida antes
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="tag">Tag do pedido</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse AtribuirTag(int codPedido, string tag);
		
		/// <summary>
		/// Atualiza a taxa de desconto do delivery
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Dados da taxa de desconto</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse AtualizarTaxaDesconto(int codPedido, AtualizacaoTaxaDescontoParam param);

		/// <summary>
		/// Modifica a taxa de entrega
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="forcarAtualizacao">Forçar atualização da taxa</param>
		/// <param name="codEndereco">Código do endereço</param>
		/// <returns>Resultado da operação</returns>
		Task<SingleResponse<VerificacaoTaxaModel>> VerificarTaxaEntregaAsync(int codPedido, int codEndereco, bool forcarAtualizacao);

		/// <summary>
		/// Modifica a taxa de entrega
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="codTaxa">Código da taxa</param>
		/// <returns>Resultado da operação</returns>
		SingleResponse<string> ModificarTaxaEntrega(int codPedido, int? codTaxa);

		/// <summary>
		/// Verifica se algumas operações estão pemitidas
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Pedido com a verificação</returns>
		SingleResponse<OperacaoPermitidaPedido> VerificarOperacaoPermitida(int codPedido);

		/// <summary>
		/// Verificar se o pedido está ativo
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Pedido com a verificação</returns>
		SingleResponse<bool> VerificarAtivo(int codPedido);

		/// <summary>
		/// Remover solicitação de impressão Mobile
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse RemoverImpressaoMobile(int codPedido);

		/// <summary>
		/// Definer status para fechamento
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Parâmetro com os dados da definição</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse DefinirStatusFechamento(int codPedido, DefinicaoStatusFechamentoParam param);

		/// <summary>
		/// Verifica se uma mesa ou comanda está disponível
		/// </summary>
		/// <param name="mesaComanda">Número da mesa ou comanda</param>
		/// <returns>Resultado da operação</returns>
		SingleResponse<bool> VerificarMesaComandaDisponivel(int mesaComanda);

		/// <summary>
		/// Processa os pedidos mobile em aberto que possuem itens
		/// cuja tag seja informada no parâmetro.
		/// </summary>
		/// <param name="param">Parâmetro do processamento</param>
		/// <returns>Códigos dos pedidos processados</returns>
		ListResponse<int> ProcessarPedidosMobilePorTag(ProcessamentoMobileParam param);

		/// <summary>
		/// Verifica se o colaborador do caixa está configurado para ter acesso de manipular um pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resultado da operação</returns>
		SingleResponse<bool> VerificarCaixaAbertoPedido(int codPedido);

		/// <summary>
		/// Verifica se a entrega do pedido está pendente
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resultado da operação</returns>
		SingleResponse<bool> VerificarEntregaPendente(int codPedido);

		/// <summary>
		/// Atribui um documento ao cliente do pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Dados do documento</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse AtribuirDocumento(int codPedido, DocumentoClienteParam param);

		/// <summary>
		/// Atualiza a gorjeta do pedido e seu total
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Dados para recalcular a gorjeta</param>
		/// <returns>Código do pedido</returns>
		IExecutionResponse AtualizarGorjeta(int codPedido, RecalculoGorjetaParam param);

		/// <summary>
		/// Verifica se o pedido necessita de colaborador
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resultado da operação</returns>
		SingleResponse<bool> VerificarNecessidadeColaborador(int codPedido);

		/// <summary>
		/// Retorna um item do Pedido com informações simples
		/// </summary>
		/// <param name="codPedidoItem">Código do item do pedido</param>
		/// <returns>Dados simples do item do pedido</returns>
		SingleResponse<PedidoItemVisaoModel> SelecionarItemVisao(int codPedidoItem);

		/// <summary>
		/// Retorna todos os itens de um pedido com informações simples da estrutura
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Dados simples dos itens com as estruturas do pedido</returns>
		ListResponse<PedidoItemVisaoEstrutura> ListarItemVisaoEstrutura(int codPedido);

		/// <summary>
		/// Retorna as informações de um item e seu grupo da estrutura
		/// </summary>
		/// <param name="codPedidoItem">Código do item do pedido</param>
		/// <returns>Estrutura do Item</returns>
		SingleResponse<ItemEstruturaModel> SelecionarEstrutura(int codPedidoItem);

		/// <summary>
		/// Retorna todas as informações da estrutura de um pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Exibição das informações da estrutura do pedido</returns>
		ListResponse<ItemEstruturaModel> ListarEstrutura(int codPedido);

		/// <summary>
		/// Solicita a criação de um pedido item
		/// </summary>
		/// <param name="param">Parâmetro com os dados do item do pedido</param>
		/// <returns>Dados dos itens para criação</returns>
		SingleResponse<ItemModel> CriarItem(CriarItemParam param);

		/// <summary>
		/// Solicita a criação de um grupo de item
		/// </summary>
		/// <param name="param">Parâmetro com os dados do grupo</param>
		/// <returns>Dados do grupo para criação</returns>
		SingleResponse<ItemGrupoModel> CriarGrupo(CriarGrupoParam param);

		/// <summary>
		/// Cria os filhos dos combos
		/// </summary>
		/// <param name="filhos">Dados dos filhos do combo do produto do item do pedido</param>
		/// <returns>Dados do grupo para criação</returns>
		ListResponse<ItemGrupoModel> CriarFilhosCombo(List<ComboItemInfo> filhos);

		/// <summary>
		/// Solicita a criação de uma nova estrutura com os valores de outro tamanho
		/// </summary>
		/// <param name="estruturaAtual">Estrutura atual</param>
		/// <param name="param">Parâmetro com os dados da estrutura</param>
		/// <returns>Dados da estrutura para criação</returns>
		SingleResponse<ItemEstruturaModel> CriarEstruturaTamanho(ItemEstruturaModel estruturaAtual, CriacaoEstruturaTamanhoParam param);

		/// <summary>
		/// Solicita a criação de uma nova estrutura
		/// </summary>
		/// <param name="param">Parâmetro com os dados da estrutura</param>
		/// <returns>Dados da estrutura para criação</returns>
		SingleResponse<ItemEstruturaModel> CriarNovaEstrutura(CriarEstruturaItemParam param);

		/// <summary>
		/// Adiciona um item em um pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Parâmetro com os dados do item</param>
		/// <param name="estrutura">Estrutura do novo item</param>
		/// <returns>Códigos dos itens inseridos</returns>
		ListResponse<int> AdicionarItem(int codPedido, NovoItemParam param, ItemEstruturaModel estrutura);

		/// <summary>
		/// Adiciona itens em um pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Parâmetro com os dados do item</param>
		/// <param name="estruturas">Estruturas do novo item</param>
		/// <returns>Códigos dos itens inseridos</returns>
		ListResponse<int> AdicionarItens(int codPedido, NovoItemParam param, IEnumerable<ItemEstruturaModel> estruturas);

		/// <summary>
		/// Altera a quantidade do item
		/// </summary>
		/// <param name="codPedidoItem">Código do pedido do item</param>
		/// <param name="param">Parâmetro com os dados da alteração</param>
		/// <returns>Códigos do item do pedido</returns>
		SingleResponse<int> AlterarQuantidadeItem(int codPedidoItem, VendaAlteracaoQuantidadeItemParam param);

		/// <summary>
		/// Copia um item do pedido
		/// </summary>
		/// <param name="codPedidoItem">Código do pedido item</param>
		/// <param name="param">Parâmetro com os dados da cópia</param>
		/// <returns>Código dos itens copiados</returns>
		ListResponse<int> CopiarItem(int codPedidoItem, CopiarItemParam param);

		/// <summary>
		/// Edita um item do pedido
		/// </summary>
		/// <param name="codPedidoItem">Código do pedido item</param>
		/// <param name="param">Parâmetro com os dados da cópia</param>
		/// <param name="estruturas">Estruturas do novo item</param>
		/// <returns>Código do item editado</returns>
		SingleResponse<int> EditarItem(int codPedidoItem, VendaEdicaoItemParam param, IEnumerable<ItemEstruturaModel> estruturas);

		/// <summary>
		/// Exclui um item do pedido
		/// </summary>
		/// <param name="codPedidoItem">Código do item do pedido</param>
		/// <param name="param">Parâmetro de exclusão</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse ExcluirItem(int codPedidoItem, VendaExclusaoItemParam param);
		
		/// <summary>
		/// Seleciona a campanha que irá ser aplicada na venda
		/// </summary>
		/// <returns>Retorno da campanha</returns>
		ListResponse<int> SelecionarCampanhaAtiva();

		/// <summary>
		/// Seleciona todos os itens de um cauculo de pedido que já tem emissao de impressão
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Códigos dos itens que já tem impressões</returns>
		ListResponse<int> SelecionarItensImpressos(int codPedido);

		/// <summary>
		/// Retorna todos os itens que sejam principais pelo código do pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Lista de cod dos itens principais</returns>
		ListResponse<int> SelecionarItensPrincipais(int codPedido);
		
		/// <summary>
		/// Overload sibling of SelecionarItensPrincipais. It takes the same order code and returns
		/// the item codes as a list of ints. Callers that feed these codes into item operations
		/// such as AtualizarValorItem get item codes, not order codes.
		/// </summary>
		ListResponse<int> SelecionarItensPrincipaisTotalNulo(int codPedido);

		/// <summary>
		/// Verifica se algumas informações sobre o item são pemitidas
		/// </summary>
		/// <param name="codPedidoItem">Código do item do pedido</param>
		/// <returns>Pedido com a verificação</returns>
		SingleResponse<OperacaoPermitidaItem> VerificarOperacaoPermitidaItem(int codPedidoItem);

		/// <summary>
		/// Une os produtos do pedido origem para o pedido destino e exclui o pedido origem
		/// </summary>
		/// <param name="numeroPedidoDestino"></param>
		/// <param name="param">Parametro de junção de pedido</param>
		/// <returns>SingleResponse</returns>
		SingleResponse<int?> JuntarPedidos(int numeroPedidoDestino, JuncaoParam param);
		
		/// <summary>
		/// Retorna as quantidades de itens de um pedido fortmatadas para fichas de impressão
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Lista de quantidades de itens formatados</returns>
		SingleResponse<ItemFichaImpressa> RetornarQuantidadeItensFichas(int codPedido);

		/// <summary>
		/// Calcula a estrutura do item informado
		/// </summary>
		/// <param name="estrutura">Estrutura a ser calculada</param>
		/// <returns>Estrutura calculada</returns>
		SingleResponse<ItemEstruturaModel> CalcularValorEstrutura(ItemEstruturaModel estrutura);

		/// <summary>
		/// Verifica se há algum item no pedido com o cálculo pendente
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resultado da operação</returns>
		SingleResponse<bool?> VerificarCalculoPendente(int codPedido);

		/// <summary>
		/// Compara o item original com o item editado
		/// </summary>
		/// <param name="codItemOriginal">Código do item editado</param>
		/// <returns>Resultado da comparação</returns>
		SingleResponse<ComparacaoResult> CompararItemEditado(int codItemOriginal);
		
		/// <summary>
		/// Seleciona as respostas do item na edição do combo
		/// </summary>
		/// <param name="codPedidoItem">Código do pedido</param>
		/// <returns>Respostas do item</returns>
		ListResponse<RespostasEscolhidasEdicao> SelecionarRespostasItemEdicao(int codPedidoItem);

		/// <summary>
		/// Seleciona o resumo dos itens de um pedido
		/// </summary>
		/// <param name="codPedido">Pedido a ser selecionado</param>
		/// <returns>Resumo dos itens</returns>
		SingleResponse<ResumoItens> SelecionarResumoItens(int codPedido);

		/// <summary>
		/// Verifica se o operador do caixa está configurado e se há algum caixa aberto
		/// </summary>
		/// <param name="codUsuario">Código do usuário</param>
		/// <returns>Código do caixa caso esteja aberto</returns>
		SingleResponse<int?> VerificarCaixaAberto(int codUsuario);

		/// <summary>
		/// Overload of VerificarCaixaAberto keyed by the user's login string instead of the numeric
		/// user code. It returns the same nullable cash register code, so a successful response may
		/// hold no register. Keep both overloads in step when the rule for finding the operator's
		/// register changes.
		/// </summary>
		SingleResponse<int?> VerificarCaixaAberto(string login);

		/// <summary>
		/// Adiciona um pagamento ao pedido
		/// </summary>
		/// <param name="dto">Parâmetro do pagamento</param>
		/// <returns>Código do pagamento inserido</returns>
		SingleResponse<PagamentoDto> AdicionarPagamento(PagamentoDto dto);

		/// <summary>
		/// Finaliza todas a operações que necessitam p pedido já estar quitado
		/// </summary>
		IExecutionResponse ProcessarPosPagamento(int codPedido);

		/// <summary>
		/// Exclui um pagamento do pedido
		/// </summary>
		/// <param name="codPagamento">Código do pagamento</param>
		/// <param name="param">Parâmetro da exclusão</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse ExcluirPagamento(int codPagamento, ExclusaoPagamentoParam param);

		/// <summary>
		/// Lista os pagamentos de um pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="apenasAtivos">Ativo</param>
		/// <returns>Um lista contendo todos os pagamentos do pedido</returns>
		ListResponse<PagamentoDto> ListarPagamentos(int codPedido, bool apenasAtivos);

		/// <summary>
		/// Verifica se há pagamentos no pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resultado da operação</returns>
		SingleResponse<bool> VerificarPagamento(int codPedido);

		/// <summary>
		/// Verifica se há pagamento do item e seus filhos
		/// </summary>
		/// <param name="codPedidoItem">Código do item do pedido</param>
		/// <returns>Resultado da operação</returns>
		SingleResponse<bool> VerificarPagamentoItem(int codPedidoItem);

		/// <summary>
		/// Verifica se há pagamento do item e seus filhos de um caixa fechado
		/// </summary>
		/// <param name="codPedidoItem">Código do item do pedido</param>
		/// <returns>Resultado da operação</returns>
		SingleResponse<bool> VerificarPagamentoItemCaixaFechado(int codPedidoItem);

		/// <summary>
		/// Utiliza um cahsback dentro do total para ser usado como pagamento pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Parâmetro do uso do cashback</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse UtilizarCashback(int codPedido, UtilizacaoCashbackParam param);

		/// <summary>
		/// Estorna o cashback usado em um pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Parâmetro do estorno</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse EstornarCashback(int codPedido, EstornoExtratoParam param);

		/// <summary>
		/// Informa o total que já foi recebido do pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Valor que já foi recebido do pedido</returns>
		SingleResponse<decimal> CalcularTotalPago(int codPedido);

		/// <summary>
		/// Retorna as informações resumidas dos pagamentos de um pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resultado da operação</returns>
		SingleResponse<ResumoPagamentoInfo> ResumirPagamento(int codPedido);

		/// <summary>
		/// Verifica se é possível realizar o pagamento
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="valorPagamento">Valor a ser pago</param>
		/// <returns>Resultado da operação</returns>
		SingleResponse<decimal?> PermitirPagamento(int codPedido, decimal valorPagamento);

		/// <summary>
		/// Verifica se o pagamento foi realizado por pagamento online
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="info">Informações do pagamento</param>
		/// <returns>Resultado da operação</returns>
		SingleResponse<bool> VerificarPagamentoIntegrado(int codPedido, PagamentoInfoModel info);

		/// <summary>
		/// Retorna o resumo informações cadastrais de um pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resumo do pedido</returns>
		SingleResponse<ResumoVendaModel> SelecionarResumoVenda(int codPedido);

		/// <summary>
		/// Retorna o resumo de valores do pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resumo de valores do pedido</returns>
		SingleResponse<ResumoValoresModel> SelecionarResumoValores(int codPedido);

		/// <summary>
		/// Retorna as informações para impressão
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resumos informações para impressão</returns>
		SingleResponse<ResumoImpressao> SelecionarResumoImpressao(int codPedido);

		/// <summary>
		/// Verifica se o item possui impressão vinculada para cancelamento
		/// </summary>
		/// <param name="codPedidoItem">Código do Item do pedido</param>
		/// <returns>Resultado da operação</returns>
		SingleResponse<bool> VerificarCancelamentoImpressaoItem(int codPedidoItem);

		/// <summary>
		/// Verifica se o item já foi impresso
		/// </summary>
		/// <param name="codPedidoItem">Código do Item do pedido</param>
		/// <returns>Resultado da operação</returns>
		SingleResponse<bool> VerificarItemImpresso(int codPedidoItem);

		/// <summary>
		/// Atualiza um agendamento
		/// </summary>
		/// <param name="codigo">Código do pedido</param>
		/// <param name="datahora">Data e hora</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse AtualizarAgendamento(int codigo, DateTime? datahora);

		/// <summary>
		/// Retorna se o pedido possui resgate de presentes no fidelidade
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resultado da operação de resgate</returns>
		SingleResponse<InfoResgateModel> VerificarResgateFidelidade(int codPedido);

		/// <summary>
		/// Retorna a transação do fidelidade para o pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resultado da transação referente ao pedido</returns>
		SingleResponse<RetornoTransacaoFidelidade> RetornarTransacaoFidelidade(int codPedido);
		
		/// <summary>
		/// Atualiza os valores do item
		/// </summary>
		/// <param name="codPedidoItem">Código do item do pedido</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse AtualizarValorItem(int codPedidoItem);
		
		/// <summary>
		/// Atualiza os valores do pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Parâmetro com o usar apenas saldo positivo</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse AtualizarValores(int codPedido, AtualizacaoValorParam param);
		
		/// <summary>
		/// Lista todos os códigos de pedidos que estão com a flag aguardando impressão
		/// </summary>
		/// <returns>Retorna a Lista de inteiro contendo o código do pedido</returns>
		ListResponse<int> ListarAguardandoImpressao();

		/// <summary>
		/// Retorna as informações de um pedido de intgração
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="faultItens">Lançar erro se encontrar algum produto sem código externo</param>
		/// <returns>Retorna a Lista de inteiro contendo o código do pedido</returns>
		SingleResponse<IntegracaoInfoModel> ObterInfoIntegracao(int codPedido, bool faultItens);

		/// <summary>
		/// Retorna as informações de um pedido de de UNIQuod e PedidosEntrega de intgração
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Retorna a Lista de inteiro contendo o código do pedido</returns>
		SingleResponse<IntegracaoEntregaInfoModel> ObterInfoIntegracaoEntrega(int codPedido);

		/// <summary>
		/// Notifica o Front-box Desktop sobre alteração em pedidos
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Resultado da operação</param>
		/// <returns>Código do pedido</returns>
		IExecutionResponse NotificarAlteracao(int codPedido, ComumPedidoModels.MensagemNotificacaoParam param);

		/// <summary>
		/// Solicita impressão pela conta
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="confirma">Confirma a solicitação</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse SolicitarImpressaoConta(int codPedido, bool confirma);

		/// <summary>
		/// Marca como impresso os itens informados em um pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Parâmetro da impressão</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse MarcarItensComoImpressos(int codPedido, ItemPedidoImpressaoParam param);

		/// <summary>
		/// Retorna os valores totais utilizados e gerados de cashback caso existam
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resultado da operação</returns>
		SingleResponse<ResumoCashbackPedido> RetornarUsoCashbackPedido(int codPedido);

		/// <summary>
		/// Obtém a liberação de entrega delivery de acordo com as coordenadas informadas.
		/// </summary>
		/// <param name="latitude">Latitude do endereço.</param>
		/// <param name="longitude">Longitude do endereço.</param>
		/// <exception cref="NegocioException">Lança exceção caso a latittude ou longitude esteja nula, igual a zero e o tipo de integração seja API.</exception>
		/// <returns>Informações de liberação do delivery.</returns>
		Task<SingleResponse<LiberacaoDeliveryModel>> ObterLiberacaoDeliveryAsync(double latitude, double longitude);

		/// <summary>
		/// Obtém a liberação de entrega delivery de acordo com o código do pedido informado.
		/// </summary>
		/// <param name="codPedido"></param>
		/// <exception cref="NegocioException">Não foram encontradas informações de entrega do pedido informado.</exception>
		/// <returns>Informações de liberação do delivery.</returns>
		Task<SingleResponse<LiberacaoDeliveryModel>> ObterLiberacaoDeliveryAsync(int codPedido);

		/// <summary>
		/// Solicita uma entrega delivery.
		/// </summary>
		/// <param name="codigo">Código do pedido.</param>
		/// <param name="cotacaoId">Identificador da cotação.</param>
		/// <param name="formaPagamento">Forma de pagamento da corrida delivery.</param>
		/// <exception cref="NegocioException">Pedido não encontrado.</exception>
		/// <exception cref="NegocioException">Lançamento do delivery</exception>
		/// <returns>Resultado do lançamento do delivery.</returns>
		Task<SingleResponse<RetornoSolicitacaoDeliveryModel>> SolicitarEntregaDeliveryAsync(int codigo, string cotacaoId, DeliveryIntegration.Domain.Models.FormaPagamentoEntrega formaPagamento);

		/// <summary>
		/// Lista os itens do pedido com informações de devolução
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="codItem">Código do item do pedido</param>
		/// <returns>Lista de itens do pedido com informações de devolução</returns>
		ListResponse<PedidoItemDevolucao> SelecionarItensDevolucao(int? codPedido, int? codItem);

		/// <summary>
		/// Altera somente a taxa de entrega
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="valorTaxaEntrega">valor da taxa a alterar</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse AlterarSomenteValorTaxaEntrega(int codPedido, double? valorTaxaEntrega);

		/// <summary>
		/// Cria as mensagens no array de espeficicação no pedido, depois que o delivery iniciou finalizaçao com appEntregador
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse CriarMensagensAppEntregador(int codPedido);

		/// <summary>
		/// Listagem de mesas
		/// </summary>
		/// <returns>Lista de Mesas disponíveis, e mesas ocupadas por pedidos fechados</returns>
		SingleResponse<Mesas> ListarMesas(int? numeroMesaOuComanda);
		
		/// <summary>
		/// Obtém as ocorrências do delivery
		/// </summary>
		/// <param name="codigo">Código do pedido</param>
		/// <returns>Lista de ocorrências do delivery.</returns>
		Task<SingleResponse<RastreamentoPedidoResponseModel>> ObterRastreamentoEntregaAsync(int codigo);

		/// <summary>
		/// Verifica se o pagamento do pedido foi realizado por pagamento online
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resultado da operação</returns>
		SingleResponse<bool> VerificarPagamentoOnline(int codPedido);
		/// <summary>
		/// Mirrors RetornaPedidoEmAberto on IPedidoService with the same signature. The hub exposes
		/// it so callers working through IVendaHubService can find the open order for a table or
		/// tab without a second service. The result is a nullable order code, so a successful
		/// response can still carry no order.
		/// </summary>
		Task<SingleResponse<int?>> RetornaPedidoEmAberto(int mesaComanda);
	}
}
