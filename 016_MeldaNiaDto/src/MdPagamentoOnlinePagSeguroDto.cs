/*
 * Holds a PagSeguro account email and token for online payments.
 */
namespace MeldaNia.Dto
{
    public class MdPagamentoOnlinePagSeguroDto
    {
        public string Email { get; set; }
        public string Token { get; set; }
    }
}
