using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using System;
using System.Collections.Generic;
using CALVONO.Common;
using CALVONO.Consumer.Data.Entities;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoModels;
using Consumer.ServiceAbstractions.Services.All;

namespace Consumer.ServiceAbstractions.Services.Pedidos.VendaModels
{
    /// <summary>
    /// InserirMensagem defaults to true; RecalcularPedido defaults to false.
    /// </summary>
    [Serializable]
    public class CopiarItemParam : OrigemBaseParam
    {
		public int CodigoPedidoDestino { get; set; }
        public decimal? NovaQuantidade { get; set; }
        public int? CodigoColaborador { get; set; }
        public bool RecalcularPedido { get; set; }

        /// <summary>
        /// Origem utilizada para a cópia do item
        /// </summary>
        public PedidoOrigens? Origem { get; set; }
        public bool InserirMensagem { get; set; } = true;

        /// <summary>
        /// By default promotions are applied and the current value is kept; each instance gets its
        /// own settings object.
        /// </summary>
        public ValorEstruturaParam Valor { get; set; } = new ValorEstruturaParam
        {
            IgnorarPromocao = false,
            ManterValorAtual = true
        };
    }

    public class CriarGrupoParam
    {
        public CriarItemParam CriarItem { get; set; }
    }

    /// <summary>
    /// Representa os parametros necessarios para a criação de um novo item de pedido
    /// </summary>
    public class CriarItemParam
    {
        /// <summary>
        /// Unlike CriarEstruturaItemParam, the product detail code is required here, not nullable.
        /// </summary>
        public int CodigoProdutoDetalhe { get; set; }

        public int? CodigoColaborador { get; set; }

        public decimal Quantidade { get; set; }

        public PedidoItemTipos? Tipo { get; set; }

        public PedidoOrigens? Origem { get; set; }

        public decimal? ValorUnitario { get; set; }

        public decimal? ValorItem { get; set; }

        public string Nome { get; set; }

        /// <summary>
        /// Parâmetros utilizados no cálculo de valore dos itens e itens filhos
        /// </summary>
        public ValorEstruturaParam Valor { get; set; } = new ValorEstruturaParam
        {
            IgnorarPromocao = false,
            ManterValorAtual = true
        };
    }

    /// <summary>
    /// Product and detail codes are both nullable, so either one can identify the item.
    /// </summary>
    public class CriarEstruturaItemParam
    {
        public int? CodigoProduto { get; set; }

        public int? CodigoProdutoDetalhe { get; set; }

        public int? CodigoColaborador { get; set; }

        public decimal Quantidade { get; set; }

        public decimal? ValorUnitario { get; set; }

        public decimal? ValorItem { get; set; }

        // Parâmetro que será posto como passado por parâmetro nos itens dos complementos da estrutura
        public bool CalcularTotais{ get; set; }

        public PedidoOrigens? Origem { get; set; }

        /// <summary>
        /// Parâmetros utilizados no cálculo de valore dos itens e itens filhos
        /// </summary>
        public ValorEstruturaParam Valor { get; set; } = new ValorEstruturaParam
        {
            IgnorarPromocao = false,
            ManterValorAtual = true
        };
    }

    public class ProvedorOrigemModel
    {
        public ProvedorOrigemModel() { }
        /// <summary>
        /// Codigo is short; a caller passing an int must cast it.
        /// </summary>
        public ProvedorOrigemModel(short codigo)
        {
            this.Codigo = codigo;
        }
        public ProvedorOrigemModel(short codigo, string nome)
        {
            this.Codigo = codigo;
            this.Nome = nome;
        }

        public short Codigo { get; set; }
        public string Nome { get; set; }
    }

    /// <summary>
    /// By default, calculation is on and targets items with a null total.
    /// </summary>
    public class OpcoesCalculoItem
    {        
        public TiposCalculoItem TipoCalculo { get; set; } = TiposCalculoItem.TotalNulo;
        public bool Calcular { get; set; } = true;

		/// <summary>
		/// Limitar o cálculo dos itens do pedido apenas para os novos itens com valores nulos
		/// Data que será usada para limitar cálculo de itens (Campo InseridoEm, coluna 'Data')
		/// </summary>
		public Nullable<DateTime> InseridosPartirDe { get; set; }
    }

    /// <summary>
	/// Modelo de dados para as operadoras de POS do cliente, separado por operadora e POS
	/// </summary>
	public class OperadorasPosModel
	{		
		/// <summary>
		/// Both dictionaries are uninitialized and may be null.
		/// </summary>
		public Dictionary<int, string> Operadoras { get; set; }
		public Dictionary<int, string> Pos { get; set; }
	}
	
    public class PedidoItemDevolucao
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public decimal? Quantidade { get; set; }
    }

    public class PedidoMobileViewModel
    {
        public int Codigo { get; set; }
        public int Numero { get; set; }
        public int? Senha { get; set; }
    }

    public class AtualizacaoTaxaDescontoParam
    {
        public PercentualValor TaxaServico { get; set; }

        public PercentualValor Desconto { get; set; }
    }

	/// <summary>
	/// CalculoItens is always a fresh instance; ValidarEdicao defaults to true.
	/// </summary>
	public class AtualizacaoValorParam: OrigemBaseParam
	{
		public OpcoesCalculoItem CalculoItens { get; set; } = new OpcoesCalculoItem();

		/// <summary>
		/// Identifica se vai validar ajustar os valores, caso pedido seja uma venda direta,
		/// caso seja identificado uma venda direta, os valores serão ajustados para refletir a venda direta
		/// </summary>
		public bool ValidarEdicao { get; set; } = true;

		/// <summary>
		/// Indica se a transação será iniciada no momento da atualização.
		/// Caso outra transação já esteja aberta, não será iniciado uma nova
		/// </summary>
		public bool IniciarTransacao { get; set; }

		/// <summary>
		/// Registra se houver os Logs de Info na operação de Atualização por performance
		/// </summary>
		public bool RegistrarLogsInfo { get; set; }
	}

	public class ProcessamentoMobileParam : OrigemBaseParam
	{
        /// <summary>
        /// Lista de Tags que serão consultadas na tabela de Opções e PedidoItens
        /// </summary>
        public string[] Tags { get; set; }

        /// <summary>
        /// Indica se vai validar ajustar os valores, caso pedido seja uma venda direta,
        /// caso seja identificado uma venda direta, os valores serão ajustados para refletir a venda direta
        /// </summary>
        public bool ValidarEdicao { get; set; } = true;
        /// <summary>
        /// Defaults to 10 when not supplied.
        /// </summary>
        public int Quantidade { get; set; } = 10;
    }

    public class ReabrirVendaParam : OrigemBaseParam
    {
        /// <summary>
        /// Código do usuário Admin para validar se possui autorização
        /// </summary>
        public int CodigoUsuarioAdmin { get; set; }
    }

    public class FinalizacaoVendaResp
    {
        public bool PontuouFidelidade { get; set; }
    }

    public class RecalculoGorjetaParam: BaseParam
    {
    }

    /// <summary>
    /// Para fins de estorno
    /// </summary>
    public class ResumoImpressao
    {
        public ResumoCliente Cliente { get; set; }
        public ResumoEndereco Endereco { get; set; }
        public ResumoPedido Pedido { get; set; }
        public List<ResumoItemPai> Itens { get; set; }
    }
    public class ResumoPedido
    {
        public int Codigo { get; set; }
        public string TipoEntrega { get; set; }
        public string FormaPagamento { get; set; }
        public string Observacao { get; set; }
        public decimal ValorItens { get; set; }
        public decimal? ValorServico { get; set; }
        public decimal? ValorEntrega { get; set; }
        public decimal? ValorIva { get; set; }
        public decimal? ValorDesconto { get; set; }
        public decimal? ValorDescontoIcmsDeson { get; set; }
        public decimal ValorTotal { get; set; }
    }
    public class ResumoItemFilho
    {
        /// <summary>
        /// Complementos starts empty, so recursive walks need no null check at this level.
        /// </summary>
        public ResumoItemFilho()
        {
            this.Complementos = new List<ResumoItemFilho>();
        }

        public string Nome { get; set; }
        public decimal Quantidade { get; set; }
        public string Observacao { get; set; }
        public List<ResumoItemFilho> Complementos { get; set; }
    }
    /// <summary>
    /// A parent adds child parents on top of the inherited complements; Filhos is not initialized
    /// and may be null.
    /// </summary>
    public class ResumoItemPai : ResumoItemFilho
    {
        public List<ResumoItemPai> Filhos { get; set; }
    }
    public class ResumoCliente
    {
        public string Nome { get; set; }
        public string Telefone { get; set; }
    }
    public class ResumoEndereco
    {
        public string Logradouro { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string Referencia { get; set; }
        public string Cidade { get; set; }
        public string UF { get; set; }
        public string Cep { get; set; }
    }
}
