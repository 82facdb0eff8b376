using System;

namespace CALVONO.Gestor.Dto
{

    /// <summary>
    /// Container de conteúdo com RK, SRK e LI.
    /// </summary>
    [Serializable]
    public class SContainer
    {
        /// <summary>
        /// LI.
        /// </summary>
        public string LI { get; set; } = null!;

        /// <summary>
        /// RK (em Base64).
        /// </summary>
        public string RK { get; set; } = null!;

        /// <summary>
        /// SRK (em Base64).
        /// </summary>
        public string SRK { get; set; } = null!;

        /// <summary>
        /// Retorna RK convertido de Base64 para bytes.
        /// </summary>
        public byte[] BRK => Convert.FromBase64String(RK);

        /// <summary>
        /// Retorna SRK convertido de Base64 para bytes.
        /// </summary>
        public byte[] BSRK => Convert.FromBase64String(SRK);
    }

    /// <summary>
    /// Pacote de conteúdo.
    /// </summary>
    [Serializable]
    public class SPackage
    {

        /// <summary>
        /// Dados do container.
        /// </summary>
        public CALVONO.Gestor.Dto.SContainer SContainer { get; set; } = null!;

        /// <summary>
        /// Conteúdo SSC em Base64.
        /// </summary>
        public string SSC { get; set; } = null!;

        /// <summary>
        /// Retorna SSC convertido de Base64 para bytes.
        /// </summary>
        public byte[] BSSC => Convert.FromBase64String(SSC);
    }
}
