/*
 * Freight modality codes in a byte; after four the numbering jumps to nine.
 */
namespace MelvoLix.NFe
{
    public enum ModalidadesFrete : byte
    {
        PorContaRemetente = 0,

        PorContaDestinatario = 1,

        PorContaTerceiros = 2,

        ProprioPorContaRemetente = 3,

        ProprioPorContaDestinatario = 4,

        SemOcorrenciaTransporte = 9,
        /// <summary>
        /// This alias equals nine, so both names parse to the same value and compare equal.
        /// </summary>
        SemTransporte = SemOcorrenciaTransporte
    }
}
