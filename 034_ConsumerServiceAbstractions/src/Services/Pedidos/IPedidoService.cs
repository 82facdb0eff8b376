using System.Threading.Tasks;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.RepositoriesCmd.VendaCmd;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using DeliveryIntegration.Domain.Models;
using CALVONO.Common;

namespace Consumer.ServiceAbstractions.Services.Pedidos
{
	/// <summary>
	/// Interface para realizar operações relacionados a pedido
	/// </summary>
	public interface IPedidoService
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
		/// Retorna um pedido com dados simplificados
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Pedido simplificado</returns>
		SingleResponse<PedidoVisaoModel> SelecionarVisao(int codPedido);

		/// <summary>
		/// Retorna qual a origem do pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Origem do pedido</returns>
		SingleResponse<PedidoOrigens> SelecionarOrigemPedido(int codPedido);

		/// <summary>
		/// Retorna o um resumo do pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Pedido</returns>
		SingleResponse<PedidoResumoModel> SelecionarResumo(int codPedido);

		/// <summary>
		/// Retorna o tipo de pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Tipo de pedido</returns>
		SingleResponse<PedidosTipo> SelecionarTipo(int codPedido);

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
		ListResponse<PedidoDeliveryInfo> PesquisarDeliveryInfo(PesquisaPedidoParam param);

		/// <summary>
		/// Retorna uma lista pedidos de acordo com os filtros informados
		/// </summary>
		/// <param name="param">Parâmetro da pesquisa</param>
		/// <returns>Histórico resumido dos pedidos</returns>
		ListResponse<PedidoHistoricoInfo> PesquisarHistorico(PesquisaPedidoHistoricoParam param);

		/// <summary>
		/// Retorna uma lista com os principais dados dos pedidos finalizados de um cliente e seu total
		/// </summary>
		/// <param name="codCliente">Código do cliente</param>
		/// <param name="param">Parâmetro da pesquisa</param>
		/// <returns>Lista com os principais dados dos pedidos finalizados de um cliente e seu total</returns>
		ListResponse<HistoricoPedidoModel> ListarHistorico(int codCliente, ListagemHistoricoParam param);

		/// <summary>
		/// Cria um pedido
		/// </summary>
		/// <param name="param">Parâmetro da inclusão</param>
		/// <returns>Código do pedido gerado</returns>
		SingleResponse<int> Criar(NovoPedidoParam param);

		/// <summary>
		/// Cria um pedido para ser utilizado pelo mobile
		/// </summary>
		/// <param name="param">Parâmetro da inclusão</param>
		/// <returns>Pedido simplificado</returns>
		SingleResponse<PedidoMobileModel> CriarMobile(NovoPedidoParam param);

		/// <summary>
		/// Salva um pedido
		/// </summary>
		/// <param name="dto">Dados para edição</param>
		/// <returns>Código do pedido gerado</returns>
		SingleResponse<int> Salvar(PedidoDto dto);

		/// <summary>
		/// Exclui um pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Parâmetro da exclusão</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse Excluir(int codPedido, ExclusaoPedidoParam param);

		/// <summary>
		/// Retorna os valores do pedido (Pedidos.Total, Pedidos.Subtotal, Pedidos.TotalServico)
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Pedido</returns>
		SingleResponse<ValolesVendaModel> SelecionarValores(int codPedido);

		/// <summary>
		/// Retorna a contagem de pedido do mês
		/// </summary>
		/// <param name="ano">Ano</param>
		/// <param name="mes">Mês</param>
		/// <returns>Contagem de pedidos do mês</returns>
		SingleResponse<int> ContarPedidoMes(int ano, int mes);

		/// <summary>
		/// Atualiza somente a soma dos itens
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse AtualizarSomaItens(int codPedido);

		/// <summary>
		/// Aplica o desconto no pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="percValor">Dados para atualização</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse AplicarDesconto(int codPedido, PercentualValor percValor);

		/// <summary>
		/// Modifica somente a taxa de desconto
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Percentual e/ou valor de desconto do pedido</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse ModificarDesconto(int codPedido, ModificacaoDescontoParam param);

		/// <summary>
		/// Aplica a taxa de serviço no pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="percValor">Dados para atualização</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse AplicarTaxaServico(int codPedido, PercentualValor percValor);

		/// <summary>
		/// Calcula o desconto de uma taxa aplicada de um pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse CalcularTaxaDesconto(int codPedido);

		/// <summary>
		/// Atualiza os valores do pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse AtualizarValores(int codPedido);

		/// <summary>
		/// Valida a edição do pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Parâmetro de validação</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse ValidarEdicao(int codPedido, ValidarEdicaoPedidoParam param);

		/// <summary>
		/// Valida a finalização do pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse ValidarFinalizacao(int codPedido);

		/// <summary>
		/// Valida a reabertura do pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse ValidarReabertura(int codPedido);

		/// <summary>
		/// Verifica se o pedido está em aberto e se está sendo editado
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Parâmetro da verificação</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse VerificarEdicao(int codPedido, VerificacaoEdicaoParam param);

		/// <summary>
		/// Verifica o status do delivery
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse VerificarStatusDelivery(int codPedido);

		/// <summary>
		/// Finaliza um pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Parâmetro da finalização</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse Finalizar(int codPedido, FinalizacaoPedidoParam param);

		/// <summary>
		/// Reabre um pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse Reabrir(int codPedido);

		/// <summary>
		/// Altera o cliente do pedido caso seja caixa ou deixa pendente caso seja delivery
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Código do cliente e se possui ou não encargos</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse AlterarCliente(int codPedido, AtualizacaoClienteParam param);

		/// <summary>
		/// Altera o nome do colaborador que atendeu o pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Dados da atualização</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse AlterarColaborador(int codPedido, AtualizacaoColaboradorParam param);

		/// <summary>
		/// Altera a observação do pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="observacao">Observação do pedido</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse AlterarObservacao(int codPedido, string observacao);
		
		/// <summary>
		/// Atribui fiado no pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="codigoContato">Código do contato</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse AtribuirFiado(int codPedido, int codigoContato);

		/// <summary>
		/// Atribui uma tag ao pedido caso não tenha sido definida antes
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="tag">Tag do pedido</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse AtribuirTag(int codPedido, string tag);
		
		/// <summary>
		/// Atualiza o Mobile para novo item
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse AtualizarTagMobileNovoItem(int codPedido);

		/// <summary>
		/// Atualiza o Mobile para pedido processado
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse AtualizarTagMobileProcessado(int codPedido);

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
		/// Definer status para fechamento
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Parâmetro com os dados da definição</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse DefinirStatusFechamento(int codPedido, DefinicaoStatusFechamentoParam param);

		/// <summary>
		/// Solicita impressão pela conta
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="opcao">Opcão de impressão</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse SolicitarImpressaoConta(int codPedido, string opcao);

		/// <summary>
		/// Lista todos os itens cadastrados e disponíveis para venda
		/// </summary>
		/// <returns>Retorna a Lista de CardapioPedidoModel</returns>
		ListResponse<CardapioPedidoModel> PrepararCardapio();

		/// <summary>
		/// Lista todos os códigos de pedidos que estão com a flag aguardando impressão
		/// </summary>
		/// <returns>Retorna a Lista de inteiro contendo o código do pedido</returns>
		ListResponse<int> ListarAguardandoImpressao();

		/// <summary>
		/// Atribui um documento previamente informado ao cliente do pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse AtribuirDocumento(int codPedido);

		/// <summary>
		/// Atribui um documento ao cliente do pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="param">Dados do documento</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse AtribuirDocumento(int codPedido, DocumentoClienteParam param);

		/// <summary>
		/// Verifica se um modulo do pedido exige uma senha
		/// </summary>
		/// <param name="tipo">Tipo do pedido</param>
		/// <returns>Resultado da operação</returns>
		SingleResponse<bool> VerificarModuloSenha(PedidosTipo tipo);

		/// <summary>
		/// Verifica se o pedido informado exige uma senha
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resultado da operação</returns>
		SingleResponse<bool> VerificarSenha(int codPedido);

		/// <summary>
		/// Sorteia uma senha disponível para o pedido
		/// </summary>
		/// <returns>Resultado da operação</returns>
		SingleResponse<int> GerarSenha();

		/// <summary>
		/// Atribui a senha sorteada ao pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse AtribuirSenha(int codPedido);

		/// <summary>
		/// Verifica se o pedido dado, é elegivel para enviar o comando de push para o frontbox
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="origem">Origem da operação</param>
		/// <returns>Resultado da operação</returns>
		SingleResponse<bool> VerificarOrigemFechamento(int codPedido, Services.All.OrigemOperacao origem);

		/// <summary>
		/// Verifica se há itens que estão pendentes, nos principais ou kits caso sejam mobile
		/// </summary>
		/// <param name="codPedido">Código do pedido.</param>
		/// <returns></returns>
		SingleResponse<bool?> VerificarProcessamentoPendente(int codPedido);

		/// <summary>
		/// Verifica se uma mesa ou comanda está disponível
		/// </summary>
		/// <param name="mesaComanda">Número da mesa ou comanda</param>
		/// <returns>Resultado da operação</returns>
		SingleResponse<bool> VerificarMesaComandaDisponivel(int mesaComanda);

		/// <summary>
		/// Lista os pedidos para a remoção da serialização
		/// </summary>
		/// <param name="param">Parâmetro da pesquisa</param>
		/// <returns>Lista de pedidos</returns>
		ListResponse<PedidoJsonInfo> SelecionarPedidosRemoverJson(PesquisaPedidoJsonParam param);

		/// <summary>
		/// Limpar json
		/// </summary>
		/// <param name="pedido">pedido</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse LimparJson(PedidoJsonInfo pedido);

		/// <summary>
		/// Remover solicitação de impressão Mobile
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse RemoverImpressaoMobile(int codPedido);

		/// <summary>
		/// Aplica taxa de entrega no Pedido
		/// </summary>
		/// <param name="codPedido">Código do pedido</param>
		/// <param name="valorTaxaEntrega">Valor da taxa de entrega</param>
		/// <returns>Resultado da operação</returns>
		IExecutionResponse AplicarTaxaEntrega(int codPedido, double? valorTaxaEntrega);

		/// <summary>
		/// Listagem de mesas
		/// </summary>
		/// <returns>Lista de Mesas disponíveis, e mesas ocupadas por pedidos fechados</returns>
		SingleResponse<Mesas> ListarMesas(int? numeroMesaOuComanda);

		/// <summary>
		/// Asynchronous lookup of an order by table or tab number, the same number that
		/// VerificarMesaComandaDisponivel takes. The result is a nullable int, so a successful
		/// response can still carry no order code. Callers must check for null before using the
		/// value as a codPedido.
		/// </summary>
		Task<SingleResponse<int?>> RetornaPedidoEmAberto(int mesaComanda);

		/// <summary>
		/// Retorna um pedido para visualização no CRM
		/// </summary>
		/// <param name="param">Parâmetro da pesquisa</param>
		/// <returns>Pedido CRM</returns>
		ListResponse<PedidoCrmModel> PesquisarInfoCrm(PesquisaCrmParam param);
	}
}
