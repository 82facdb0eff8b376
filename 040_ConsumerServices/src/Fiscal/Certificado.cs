/*
 * Holds one settable description text and nothing else.
 */
namespace Consumer.Services.Fiscal
{
    public class Certificado
    {
        public string Descricao { get; set; }
    }
}
