/*
 * A delivery fee result made of an integer code and a nullable decimal value.
 */
namespace CALVONO.Common.Services.AreaEntrega
{
    public interface ITaxaEntrega
    {
        int Codigo { get; set; }

        decimal? Valor { get; set; }
    }
}
