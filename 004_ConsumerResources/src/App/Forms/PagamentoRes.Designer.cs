namespace Consumer.Resources.App.Forms {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Esta classe foi criada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen
    // novamente com a opção /str, ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class PagamentoRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PagamentoRes() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.App.Forms.PagamentoRes", typeof(PagamentoRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso fortemente tipada.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AplicarTaxaDesconto {
            get {
                return ResourceManager.GetString("AplicarTaxaDesconto", resourceCulture);
            }
        }
        
        public static string Bandeira {
            get {
                return ResourceManager.GetString("Bandeira", resourceCulture);
            }
        }
        
        public static string CashbackNaoSeraSalvo {
            get {
                return ResourceManager.GetString("CashbackNaoSeraSalvo", resourceCulture);
            }
        }
        
        public static string ClienteBloqueado {
            get {
                return ResourceManager.GetString("ClienteBloqueado", resourceCulture);
            }
        }
        
        public static string DesejaEstornarPagamento {
            get {
                return ResourceManager.GetString("DesejaEstornarPagamento", resourceCulture);
            }
        }
        
        public static string DesejaImprimirCupom {
            get {
                return ResourceManager.GetString("DesejaImprimirCupom", resourceCulture);
            }
        }
        
        public static string ErroAlterarQuantidadePessoas {
            get {
                return ResourceManager.GetString("ErroAlterarQuantidadePessoas", resourceCulture);
            }
        }
        
        public static string ErroConexaoNeverStop {
            get {
                return ResourceManager.GetString("ErroConexaoNeverStop", resourceCulture);
            }
        }
        
        public static string ErroEmissaoFiscal {
            get {
                return ResourceManager.GetString("ErroEmissaoFiscal", resourceCulture);
            }
        }
        
        public static string FinalizarEntregueIFood {
            get {
                return ResourceManager.GetString("FinalizarEntregueIFood", resourceCulture);
            }
        }
        
        public static string FinalizarEntregueMeldaNia {
            get {
                return ResourceManager.GetString("FinalizarEntregueMeldaNia", resourceCulture);
            }
        }
        
        public static string FormaPagamento {
            get {
                return ResourceManager.GetString("FormaPagamento", resourceCulture);
            }
        }
        
        public static string FormasPagamentoNaoEncontradas {
            get {
                return ResourceManager.GetString("FormasPagamentoNaoEncontradas", resourceCulture);
            }
        }
        
        public static string ImpossivelProsseguir {
            get {
                return ResourceManager.GetString("ImpossivelProsseguir", resourceCulture);
            }
        }
        
        public static string LimiteInsuficiente {
            get {
                return ResourceManager.GetString("LimiteInsuficiente", resourceCulture);
            }
        }
        
        public static string NaoSelecionado {
            get {
                return ResourceManager.GetString("NaoSelecionado", resourceCulture);
            }
        }
        
        public static string ObsLancAut {
            get {
                return ResourceManager.GetString("ObsLancAut", resourceCulture);
            }
        }
        
        public static string ObsLevarMaquina {
            get {
                return ResourceManager.GetString("ObsLevarMaquina", resourceCulture);
            }
        }
        
        public static string ObsPagoOnline {
            get {
                return ResourceManager.GetString("ObsPagoOnline", resourceCulture);
            }
        }
        
        public static string Ops {
            get {
                return ResourceManager.GetString("Ops", resourceCulture);
            }
        }
        
        public static string PagamentoCaixaFechado {
            get {
                return ResourceManager.GetString("PagamentoCaixaFechado", resourceCulture);
            }
        }
        
        public static string PagamentoExcluidoSucesso {
            get {
                return ResourceManager.GetString("PagamentoExcluidoSucesso", resourceCulture);
            }
        }
        
        public static string PagamentoRegistradoSucesso {
            get {
                return ResourceManager.GetString("PagamentoRegistradoSucesso", resourceCulture);
            }
        }
        
        public static string PedidoAlteradoDurantePagamento {
            get {
                return ResourceManager.GetString("PedidoAlteradoDurantePagamento", resourceCulture);
            }
        }
        
        public static string PedidoFinalizadoSucesso {
            get {
                return ResourceManager.GetString("PedidoFinalizadoSucesso", resourceCulture);
            }
        }
        
        public static string Pessoa {
            get {
                return ResourceManager.GetString("Pessoa", resourceCulture);
            }
        }
        
        public static string SaldoCashbackAlterado {
            get {
                return ResourceManager.GetString("SaldoCashbackAlterado", resourceCulture);
            }
        }
        
        public static string SaldoFinalAtualizado {
            get {
                return ResourceManager.GetString("SaldoFinalAtualizado", resourceCulture);
            }
        }
        
        public static string SelecioneFormaPagamento {
            get {
                return ResourceManager.GetString("SelecioneFormaPagamento", resourceCulture);
            }
        }
        
        public static string Senha {
            get {
                return ResourceManager.GetString("Senha", resourceCulture);
            }
        }
        
        public static string TelaEmissaoFechada {
            get {
                return ResourceManager.GetString("TelaEmissaoFechada", resourceCulture);
            }
        }
        
        public static string TextoNumeroPedido {
            get {
                return ResourceManager.GetString("TextoNumeroPedido", resourceCulture);
            }
        }
        
        public static string TextoPagamento {
            get {
                return ResourceManager.GetString("TextoPagamento", resourceCulture);
            }
        }
        
        public static string TextoPedido {
            get {
                return ResourceManager.GetString("TextoPedido", resourceCulture);
            }
        }
        
        public static string TotalRecebidoMenorTotalConta {
            get {
                return ResourceManager.GetString("TotalRecebidoMenorTotalConta", resourceCulture);
            }
        }
        
        public static string UsuarioExcluiuPagamento {
            get {
                return ResourceManager.GetString("UsuarioExcluiuPagamento", resourceCulture);
            }
        }
        
        public static string ValorFinalAtualizado {
            get {
                return ResourceManager.GetString("ValorFinalAtualizado", resourceCulture);
            }
        }
        
        public static string ValorPagoSuperiorValorConta {
            get {
                return ResourceManager.GetString("ValorPagoSuperiorValorConta", resourceCulture);
            }
        }
    }
}
