/*
 * Parameters for creating a new order. The defaults are origin 1, one person and tag M-NV. It also
 * holds the user, optional client, collaborator and creator codes, the item lists and a machine
 * id.
 */
using Consumer.Services.Estoque;
using CALVONO.Consumer.Data.Entities;
using System.Collections.Generic;

namespace Consumer.Services.Pedido
{
    public class CriarNovoParam
    {
        public int CodigoOrigem { get; set; } = 1;
        public int Numero { get; set; }
        public int CodigoUsuario { get; set; }
        public int QtdPessoas { get; set; } = 1;
        public string Tag { get; set; } = "M-NV";
        public string Nome { get; set; }
        public int? CodigoCliente { get; set; }
        public int? CodigoColaborador { get; set; }
        public int? CodigoUsuarioCriador { get; set; }
        public List<ITENSPEDIDO> Items { get; set; }
        public List<ItemSemEstoque> ItensSemEstoque { get; set; }
        public string MaquinaId { get; set; }
    }
}
