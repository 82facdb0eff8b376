/*
 * Pairs a numeric segment code with its name.
 */
namespace CALVONO.Gestor.Dto
{
    public class SegmentoDto
    {
        public int Codigo { get; set; }
        public string Nome { get; set; } = null!;
    }
}
