/*
 * Holds a stock record: an integer code, a final decimal quantity and an insertion time.
 */
using System;

namespace Consumer.Services.Fiscal.UFs.SC
{
    public class EstoqueDto
    {
        public int Codigo { get; set; }
        public decimal QtdFinal { get; set; }
        public DateTime InseridaEm { get; set; }
    }
}
