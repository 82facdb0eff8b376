namespace CALVONO.Common
{
    /// <summary>
    /// Siglas das UFs, como vêm nos documentos fiscais.
    /// </summary>
    public static class UFSiglasBr
    {
        public const string RioJaneiro = "RJ";
        public const string SantaCatarina = "SC";
    }
}
