namespace Consumer.Impressao
{
    /// <summary>
    /// Printable widths in millimetres: 74 gives 42 columns, 58 gives 32.
    /// </summary>
    public static class CupomInfos
    {
        public const int LarguraPadrao = 74;
        public const int LarguraMinima = 58;
    }
}
