/*
 * Input for EtiquetaService.Salvar, where Codigo 0 creates a new row and other values update.
 */
namespace Consumer.Services.Produto
{
    public class EtiquetaViewModel
    {
        public int Codigo { get; set; }

        public string Nome { get; set; }

        public string Tipo { get; set; }
    }
}
