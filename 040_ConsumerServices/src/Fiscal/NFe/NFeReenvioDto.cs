/*
 * Two property-only classes with no logic: the first groups numeric identifiers with a nested
 * NFInfoDto, the second carries two strings.
 */
using Consumer.Services.Fiscal.Info;

namespace Consumer.Services.Fiscal.NFe
{
    public class NFeReenvioDto
    {
        public long Codigo { get; set; }
        public int CodNF { get; set; }
        public short Serie { get; set; }
        public int NumNF { get; set; }
        /// <summary>
        /// Nullable, so an instance may carry no order code.
        /// </summary>
        public int? CodPedido { get; set; }
        public NFInfoDto NFInfo { get; set; }
    }
    public class ExcluirRegistroNotaParam
    {
        public string Justificativa { get; set; }
        public string Usuario { get; set; }
    }
}
