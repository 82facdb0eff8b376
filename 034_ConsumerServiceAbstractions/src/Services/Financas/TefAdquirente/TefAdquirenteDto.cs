/*
 * Card acquirer records in two shapes, a full one and a list item.
 */
namespace Consumer.ServiceAbstractions.Services.Financas.TefAdquirente
{
    public class TefAdquirenteDto
    {
        public int Codigo { get; set; }
        public string Sigla { get; set; }
        /// <summary>
        /// Present only on TefAdquirenteDto; the item type below drops it and keeps code,
        /// abbreviation and CNPJ.
        /// </summary>
        public short? CodCredenciadoraCartao { get; set; }
        public string Cnpj { get; set; }
    }

    public class TefAdquirenteItemDto
    {
        public int Codigo { get; set; }
        public string Sigla { get; set; }
        public string Cnpj { get; set; }
    }
}
