/*
 * Font styles for printed text: regular, bold and italic, numbered 0 to 2.
 */
namespace Consumer.Impressao
{
    public enum EstilosFonte
    {
        Regular = 0,
        Bold = 1,
        Italic = 2
    }
}
