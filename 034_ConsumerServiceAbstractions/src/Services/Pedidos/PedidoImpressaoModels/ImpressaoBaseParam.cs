using System;

using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoImpressaoModels
{
    /// <summary>
	/// Modelo base para os parametros da criação de impressões
	/// </summary>
	public abstract class ImpressaoBaseParam
    {        
		/// <summary>
		/// A parameterless constructor leaves CodigoContatoLogado null.
		/// </summary>
		public ImpressaoBaseParam()
        {

        }

        /// <summary>
        /// The int argument is widened into the nullable property, so this overload always sets a
        /// contact.
        /// </summary>
        public ImpressaoBaseParam( int codContatoLogado)
        {            
            this.CodigoContatoLogado = codContatoLogado;
        }
       
        /// <summary>
        /// Grava as impressões associadas ao contato (ex.:Colaborador)
        /// </summary>
        public int? CodigoContatoLogado { get; set; }        
    }

    /// <summary>
	/// Representam o modelodo de pedido de impressão com o codigo de acordo com a chave primaria da tabela
	/// </summary>
	public class ImpressaoCombinadaParam : ImpressaoBaseParam
    {
        /// <summary>
        /// Situação do pedido de impressão para a cozinha
        /// Valor padrão = SituacoesImpressao.Cadastrado
        /// </summary>
        public SituacoesImpressao SituacaoCozinha { get; set; } = SituacoesImpressao.Cadastrado;
        /// <summary>
        /// Situação do pedido de impressão para a conta
        /// Valor padrão = SituacoesImpressao.Cadastrado
        /// </summary>
        public SituacoesImpressao SituacaoConta { get; set; } = SituacoesImpressao.Cadastrado;

        /// <summary>
        /// Both the kitchen and the bill statuses start as Cadastrado.
        /// </summary>
        public ImpressaoCombinadaParam()
        { }

        public ImpressaoCombinadaParam( int codContatoLogado): base(codContatoLogado)
        {

        }
    }

	/// <summary>
	/// Representam o modelodo de pedido de impressão com o codigo de acordo com a chave primaria da tabela
	/// </summary>
	public class ImpressaoPedidoDto
    {        
		public int Codigo { get; set; }
		public int CodigoPedido { get; set; }
    }

	/// <summary>
	/// Representam o modelodo de pedido de impressão
	/// </summary>
	public class ImpressaoPedidoModel
	{		
		public int Codigo { get; set; }
		public System.DateTime InseridoEm { get; set; }
		public int CodigoPedido { get; set; }
		public Nullable<int> CodigoContatoLogado { get; set; }
		public int CodigoTipoImpressao { get; set; }        
	}

	/// <summary>
	/// Modelo para parametros da criação de pedidos de impressão
	/// </summary>
	public class NovaImpressaoParam : ImpressaoBaseParam
    {
		public TiposImpressao Tipo { get; set; }
        public OrigensImpressao Origem { get; set; }        
        public int? CodigoGrupoEntrega { get; set; }
        
        /// <summary>
        /// Situação do pedido de impressão
        /// Valor padrão = SituacoesImpressao.Cadastrado
        /// </summary>
        public SituacoesImpressao Situacao { get; set; } = SituacoesImpressao.Cadastrado;

        public NovaImpressaoParam()
        { }

        /// <summary>
        /// Leaves Tipo at the default value of its enum.
        /// </summary>
        public NovaImpressaoParam( int codContatoLogado): base(codContatoLogado)
        {            
        }

        /// <summary>
        /// Sets the contact and the print type together; Situacao stays Cadastrado.
        /// </summary>
        public NovaImpressaoParam(int codContatoLogado, TiposImpressao tipo) : base(codContatoLogado)
        {
            this.Tipo = tipo;
        }
    }
}
