/*
 * Links a coupon, by its code, to one product detail.
 */
namespace MeldaNia.Dto
{
    public class MdCupomCardapioItemDto
    {
        public int CodigoFirebird { get; set; }
        public int CodigoCupomFirebird { get; set; }
        public int CodigoProdutoDetalhe { get; set; }
    }
}
