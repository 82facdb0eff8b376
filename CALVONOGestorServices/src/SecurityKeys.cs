namespace CALVONO.Gestor.Services
{
    /// <summary>
    /// Material passed to the licence manager and to the local cache encryption. The maker's own
    /// values are not part of this repository: they are left empty here, so no key exists that
    /// could make a licence package valid.
    /// </summary>
    public static class SecurityKeys
    {
        public static readonly string K1 = string.Empty;
        public static readonly string K2 = string.Empty;
        public static readonly string K3 = string.Empty;
        public static readonly string DelimitadorEsquerda = "[";
        public static readonly string DelimitadorDireita = "]";
    }
}
