/*
 * Holds a category name and a supplier name for printing a paid bill.
 */
namespace Consumer.ServiceAbstractions.Services.Resumos.CupomModels.Commom
{
    public class ImpressaoContaPaga
    {
        public string Categoria { get; set; }
        public string Fornecedor { get; set; }
    }
}
