using System.ComponentModel;

namespace CALVONO.Common
{
    /***********************
    CSE-Entrega
    ************************/
    public enum MeioPagamentoFiscal : short
    {
        [Description("Dinheiro")]
        Dinheiro = 1,

        [Description("Cheque")]
        Cheque = 2,

        [Description("Cartão de Crédito")]
        CartaoCredito = 3,

        [Description("Cartão de Débito")]
        CartaoDebito = 4,

        [Description("Crédito Loja")]
        CreditoLoja = 5,

        [Description("Vale Alimentação")]
        ValeAlimentacao = 10,

        [Description("Vale Refeição")]
        ValeRefeicao = 11,

        [Description("Vale Presente")]
        ValePresente = 12,

        [Description("Vale Combustível")]
        ValeCombustivel = 13,

        [Description("Depósito Bancário")]
        DepositoBancario = 16,

        [Description("Pix")]
        PagamentoInstantaneoPix = 17,

        [Description("Transferência bancária, Carteira Digital")]
        TransferenciaBancaria = 18,

        [Description("Programa de fidelidade, Cashback, Crédito Virtual")]
        ProgramaFidelidade = 19,

        [Description("Sem pagamento")]
        SemPagamento = 90,

        [Description("Outros")]
        Outros = 99
    }

    /***********************
    CSE-Delivery
    ************************/
    public enum EntregaTipos : short
    {
        [Description("Entregar no endereço")]
        DeliveryEntregarNoEndereco = 1,
        [Description("Retirar no local")]
        RetirarNoLocal = 2,
        [Description("Consumir no local")]
        ConsumirNoLocal = 3,

        // Nomes que os callers usam (a entrega pelo entregador/motoboy é a entrega no endereço).
        [Description("Entregar no endereço")]
        Entrega = DeliveryEntregarNoEndereco,
        [Description("Entregar no endereço")]
        Entregador = DeliveryEntregarNoEndereco,
        [Description("Entregar no endereço")]
        Moto = DeliveryEntregarNoEndereco,
        [Description("Retirar no local")]
        Retirar = RetirarNoLocal,
        // Sem tipo de entrega (código nulo).
        NaoDefinido = 0
    }

    /***********************
    EMP-EmpresaEmpresaUsuarioDesmanche
    ************************/
    public enum PlataformaVendaProdutos
    {
        QualquerUma = 0,
        DesktopPdv = 1,
        ComandaMobile = 2,
        CardapioDigital = 3,
        Online = 4,
        Totem = 5,

        // Nomes que os callers usam, pela marca de venda do produto que cada um filtra (DESKTOP,
        // COMANDAMOBILE, CARDAPIODIGITAL, MELDANIA); sem plataforma não há filtro.
        Desktop = DesktopPdv,
        PDVDesktop = DesktopPdv,
        WebComandaFrente = DesktopPdv,
        WebComanda = ComandaMobile,
        DeliveryWeb = CardapioDigital,
        DeliveryApp = Online,
        MeldaNia = Online,
        Nenhum = QualquerUma,
        Nenhuma = Nenhum,

        // Sem código conhecido no programa (README, "Enum members without a known code").
        Balconista = 6,
        PDV = 12,
        PedidoComum = 14,
        PizzaOnline = 15,
        Principal = 16
    }

    /// <summary>
    /// Descriptions are one-letter codes, not captions.
    /// </summary>
    public enum OpcoesOrdenacaoProduto
    {
        [Description("A")]
        Alfabetica = 0,
        [Description("M")]
        Manual = 1,

        // Nomes que os callers usam.
        [Description("M")]
        Ordem = Manual
    }

    public enum VersoesSistema
    {
        ConsumerRede = 1,
        Consumer1Computador = 2
    }

    /// <summary>
    /// Descriptions are user-facing captions.
    /// </summary>
    public enum StatusOptions
    {
        [Description("Informação")]
        Info = 0,
        [Description("Sucesso")]
        Success = 1,
        [Description("Erro")]
        Error = 2
    }

    /***********
     * FORMAS PAGAMENTO
     **********/
    public enum FormasPagamento : short
    {
        Dinheiro = 1,
        Cheque = 2,
        CartaoCredito = 3,
        CartaoDebito = 4,
        CreditoLoja = 5,
        ValeAlimentacao = 10,
        ValeRefeicao = 11,
        ValePresente = 12,
        ValeCombustivel = 13,
        CieloOnline = 15,
        iFoodOnline = 14,
        PagSeguroOnline = 16,
        DepositoBancario = 17,
        PixPagtoInstantaneo = 18,
        TransferenciaBancaria = 19,
        ProgramaFidelidade = 20,
        PixOnline = 21,
        Outros = 99,
    }

    /***************
     * CREDENCIADORAS CARTAO
     ***************/
    public enum CredenciadorasCartao : short
    {
        Outros = 999,

        // Nomes que os callers usam.
        NaoDefinido = 0
    }

    /***************
     * OPERADORAS CARTAO (OPERADORACARTAO.CODIGO)
     ***************/
    public enum CodigoCartao : short
    {
        // Pix has no card operator: it goes under Outras (99), the code OperadoraCartaoService falls back to.
        Pix = 99
    }
}
