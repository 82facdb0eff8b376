/*
 * Per-item permission flags that all start true, so every operation is allowed until a caller
 * turns some off.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    public class OperacaoPermitidaItem
    {
        public bool PermiteAumentar { get; set; } = true;
        public bool PermiteDiminuir { get; set; } = true;
        public bool PermiteDuplicar { get; set; } = true;
        public bool PermiteEditar { get; set; } = true;
        public bool PermiteExcluir { get; set; } = true;
        public bool PermiteAlterarQuantidadeValor { get; set; } = true;

        /// <summary>
        /// Turns off all six flags at once; no method here turns them back on.
        /// </summary>
        public void NegarTodos()
        {
            PermiteAumentar = false;
            PermiteDiminuir = false;
            PermiteDuplicar = false;
            PermiteEditar = false;
            PermiteExcluir = false;
            PermiteAlterarQuantidadeValor = false;
        }
    }

}
