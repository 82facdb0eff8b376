/*
 * Print job states stored as short, from Cancelado (0) to Processado (3).
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoImpressaoModels;

public enum SituacoesImpressao : short
{
    Cancelado = 0
    , Cadastrado = 1
    , Autorizado = 2
    , Processado = 3
}
