/*
 * Item kind codes 0 to 27, plus aliases. ComboOpcao shares 6 with ComboItemOpcao, and SIMPLE,
 * COMBO, PIZZAS, FRACAO and DECORATIVE_ITEM share the values of Padrao (20), Combo (13), Pizza
 * (16), Metade (17) and Complemento (9). Because an alias shares its value, ToString on such a
 * value may return either name, so compare values rather than names.
 */
namespace DeliveryIntegration.Domain.Enumerators
{
    public enum ItemTypeForConsumer
    {
        /// <summary>
        /// 0 - Categoria
        /// </summary>
        Categoria = 0,
        Produto = 1,
        ProdutoDetalhe = 2,
        Tamanho = 3,
        TamanhoPergunta = 4,
        ComboItemPergunta = 5,
        ComboItemOpcao = 6,
        WizardPergunta = 7,
        WizardOpcao = 8,
        Complemento = 9,
        ComboOpcao = ComboItemOpcao,
        Turno = 10,
        TurnoPedido = 11,
        ComboItem = 12,
        Combo = 13,
        WebPedido = 14,
        WebOpcao = 15,
        Pizza = 16,
        Metade = 17,
        OpcionalPizza = 18,
        Adicional = 19,
        Padrao = 20,
        OPTION_PRINCIPAL = 21,
        OPTION_COMPLEMENTO = 22,
        OPTION_ADICIONAIS = 23,
        CODIGOPRODUTOTIPO_PRINCIPAL = 24,
        CODIGOPRODUTOTIPO_TAMANHO = 25,
        CODIGOPRODUTOTIPO_C1 = 26,
        CODIGOPRODUTOTIPO_INVALIDO = 27,
        SIMPLE = Padrao,
        COMBO = Combo,
        PIZZAS = Pizza,
        FRACAO = Metade,
        DECORATIVE_ITEM = Complemento
    }
}
