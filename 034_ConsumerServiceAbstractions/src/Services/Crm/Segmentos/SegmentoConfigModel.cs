/*
 * Read shape of a segment rule, where the operator is a string instead of a FilterOperators value.
 */
namespace Consumer.ServiceAbstractions.Services.Crm.Segmentos;

public class SegmentoConfigModel
{
    public int Codigo { get; set; }
    public string Parametro { get; set; }
    public string Operador { get; set; }
    public string Valor { get; set; }
}
