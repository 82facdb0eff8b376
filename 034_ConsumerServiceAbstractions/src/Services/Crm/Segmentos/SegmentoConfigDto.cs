/*
 * One rule of a segment: a parameter name, an operator from FilterOperators and a value kept as a
 * string. Both strings are capped at 255 characters when validated.
 */
using Consumer.Abstractions.Data.Filters;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Crm.Segmentos;

public class SegmentoConfigDto
{
    public int Codigo { get; set; }
    public short CodigoSegmento { get; set; }

    [StringLength(255)]
    public string Parametro { get; set; }
    public FilterOperators Operador { get; set; }

    [StringLength(255)]
    public string Valor { get; set; }
}
