namespace Consumer.Common.Formatting
{
    /// <summary>
    /// Formatação de texto de um canal de mensagens (negrito, itálico, contato).
    /// </summary>
    public interface ITextFormatting
    {
        string ToContact(string text);
        string ToBold(string boldContent);
        string ToItalic(string content);
        string ToMonospaceEscaped(string content);
    }
}
