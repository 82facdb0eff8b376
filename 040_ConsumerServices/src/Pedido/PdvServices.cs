/*
 * Lists PdvModel entries by reading every record from a PedidoRepository built over the given
 * DbContext, mapping its CODIGO to Id and its NOME to Observacao.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Consumer.Services.Pedido
{
    public class PdvServices
    {
        private Repositories.PedidoRepository _pedidoRepo;

        public PdvServices(DbContext db)
        {
            _pedidoRepo = new Repositories.PedidoRepository(db);
        }

        public List<PdvModel> Listar()
        {
            return _pedidoRepo.GetAll().Select(s => new PdvModel { Id = s.CODIGO, Observacao = s.NOME }).ToList();
        }
    }

    public class PdvModel
    {
        public int Id { get; set; }
        public string Observacao { get; set; }
    }
}
