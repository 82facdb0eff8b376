/*
 * Image print item; it declares no members, so instances carry no data.
 */
namespace Consumer.Impressao.Itens
{
    public class ImagemImpressao
    {
    }
}
