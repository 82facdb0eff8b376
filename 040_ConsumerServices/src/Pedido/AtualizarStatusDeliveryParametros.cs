/*
 * Options for a delivery status update: flags that default to true for saving changes and queueing
 * a message, and a callback to confirm changing a whole group.
 */
using System;

namespace Consumer.Services.Pedido
{
    public class AtualizarStatusDeliveryParametros
    {
        public bool ExecutarSaveChanges { get; set; } = true;
        public bool InsereMensagemFila { get; set; } = true;

        public Func<bool> ConfirmarAlteracaoGrupo { get; set; }

        public static string ConfirmaAlteracaoGrupoTexto = "Esse pedido pertence a um grupo de pedidos.\n\n Deseja alterar o status de todos os pedidos?";
    }
}
