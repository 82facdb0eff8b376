/*
 * Cancellation reason: numeric code, description and a text code.
 */
namespace DeliveryIntegration.Domain.Models
{
    public class CancellationType
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public string CodigoString { get; set; }

        public CancellationType() { }

        public CancellationType(int codigo, string descricao, string codigoString = null)
        {
            Codigo = codigo;
            Descricao = descricao;
            // A null codigoString falls back to the number, so (501, "x") gives "501"; the empty
            // constructor leaves it null.
            CodigoString = codigoString ?? codigo.ToString();
        }
    }
}
