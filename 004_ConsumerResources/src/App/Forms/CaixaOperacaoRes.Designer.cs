namespace Consumer.Resources.App.Forms {
    
    
    /// <summary>
    ///   Uma classe de recurso de tipo de alta tipagem para busca de strings localizadas etc.
    /// </summary>
    // Esta classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen
    // novamente com a opção /str ou recrie seu projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class CaixaOperacaoRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CaixaOperacaoRes() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache, usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.App.Forms.CaixaOperacaoRes", typeof(CaixaOperacaoRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   buscas de recurso que usam essa classe de recurso de tipo de alta tipagem.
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
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Aberto por.
        /// </summary>
        public static string AbertoPor {
            get {
                return ResourceManager.GetString("AbertoPor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Abertura Caixa Totem.
        /// </summary>
        public static string AberturaTotem {
            get {
                return ResourceManager.GetString("AberturaTotem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Alterar.
        /// </summary>
        public static string AlterarSaldoInicial {
            get {
                return ResourceManager.GetString("AlterarSaldoInicial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a CxFech.
        /// </summary>
        public static string Caixa {
            get {
                return ResourceManager.GetString("Caixa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Caixa Aberto com Sucesso.
        /// </summary>
        public static string CaixaAbertoSucesso {
            get {
                return ResourceManager.GetString("CaixaAbertoSucesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Caixa de.
        /// </summary>
        public static string CaixaDe {
            get {
                return ResourceManager.GetString("CaixaDe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Caixa do Histórico.
        /// </summary>
        public static string CaixaDeHistorico {
            get {
                return ResourceManager.GetString("CaixaDeHistorico", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Fechar Caixa.
        /// </summary>
        public static string CaixaFechado {
            get {
                return ResourceManager.GetString("CaixaFechado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Caixa Fechado com Sucesso.
        /// </summary>
        public static string CaixaFechadoSucesso {
            get {
                return ResourceManager.GetString("CaixaFechadoSucesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Realizada alteração na conta a pagar.
        /// </summary>
        public static string ContaPagarExcluida {
            get {
                return ResourceManager.GetString("ContaPagarExcluida", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Excluído.
        /// </summary>
        public static string Excluido {
            get {
                return ResourceManager.GetString("Excluido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Erro de inconsistência na exclusão, entre em contato com o suporte!.
        /// </summary>
        public static string ImpossivelExcluirLancamento {
            get {
                return ResourceManager.GetString("ImpossivelExcluirLancamento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Impossível visualizar este pedido!.
        /// </summary>
        public static string ImpossivelVisualizarPedido {
            get {
                return ResourceManager.GetString("ImpossivelVisualizarPedido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Imprimir formato cupom.
        /// </summary>
        public static string ImprimirFormatoCupom {
            get {
                return ResourceManager.GetString("ImprimirFormatoCupom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Imprimir papel comum.
        /// </summary>
        public static string ImprimirPapelComum {
            get {
                return ResourceManager.GetString("ImprimirPapelComum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Imprimir resumo abertura.
        /// </summary>
        public static string ImprimirResumoAbertura {
            get {
                return ResourceManager.GetString("ImprimirResumoAbertura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Imprimir resumo fechamento.
        /// </summary>
        public static string ImprimirResumoFechamento {
            get {
                return ResourceManager.GetString("ImprimirResumoFechamento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Imprimir resumo com observação.
        /// </summary>
        public static string ImprimirResumoObs {
            get {
                return ResourceManager.GetString("ImprimirResumoObs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Lançamento Excluído com sucesso.
        /// </summary>
        public static string LancamentoExcluido {
            get {
                return ResourceManager.GetString("LancamentoExcluido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Pedidos Abertos.
        /// </summary>
        public static string PedidosAbertos {
            get {
                return ResourceManager.GetString("PedidosAbertos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Resumo Abertura.
        /// </summary>
        public static string ResumoAbertura {
            get {
                return ResourceManager.GetString("ResumoAbertura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Acréscimos:.
        /// </summary>
        public static string ResumoAcrescimos {
            get {
                return ResourceManager.GetString("ResumoAcrescimos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Resumo de Caixa.
        /// </summary>
        public static string ResumoCaixa {
            get {
                return ResourceManager.GetString("ResumoCaixa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a - Suprimento:.
        /// </summary>
        public static string ResumoContaCorrente {
            get {
                return ResourceManager.GetString("ResumoContaCorrente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Descontos:.
        /// </summary>
        public static string ResumoDescontoAplicado {
            get {
                return ResourceManager.GetString("ResumoDescontoAplicado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Somente Dinheiro:.
        /// </summary>
        public static string ResumoDinheiroCheque {
            get {
                return ResourceManager.GetString("ResumoDinheiroCheque", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Entradas Caixa:.
        /// </summary>
        public static string ResumoEntradasCaixa {
            get {
                return ResourceManager.GetString("ResumoEntradasCaixa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Exlusões/Estornos:.
        /// </summary>
        public static string ResumoExlusoesEstornos {
            get {
                return ResourceManager.GetString("ResumoExlusoesEstornos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Resumo Fechamento.
        /// </summary>
        public static string ResumoFechamento {
            get {
                return ResourceManager.GetString("ResumoFechamento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Resumo com Observações.
        /// </summary>
        public static string ResumoObs {
            get {
                return ResourceManager.GetString("ResumoObs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Observações:.
        /// </summary>
        public static string ResumoObservacoes {
            get {
                return ResourceManager.GetString("ResumoObservacoes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Pedidos:.
        /// </summary>
        public static string ResumoPedidos {
            get {
                return ResourceManager.GetString("ResumoPedidos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Saídas:.
        /// </summary>
        public static string ResumoSaidasCaixa {
            get {
                return ResourceManager.GetString("ResumoSaidasCaixa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Saldo Final:.
        /// </summary>
        public static string ResumoSaldoFinal {
            get {
                return ResourceManager.GetString("ResumoSaldoFinal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Saldo Final Informado:.
        /// </summary>
        public static string ResumoSaldoFinalInformado {
            get {
                return ResourceManager.GetString("ResumoSaldoFinalInformado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Saldo Inicial:.
        /// </summary>
        public static string ResumoSaldoInicial {
            get {
                return ResourceManager.GetString("ResumoSaldoInicial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Saídas:.
        /// </summary>
        public static string ResumoSangriaDespesa {
            get {
                return ResourceManager.GetString("ResumoSangriaDespesa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Sem Registro de Saídas.
        /// </summary>
        public static string ResumoSemRegistroSaida {
            get {
                return ResourceManager.GetString("ResumoSemRegistroSaida", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Exlcuir/Estornar Somente Dinheiro:.
        /// </summary>
        public static string ResumoSomenteDinheiro {
            get {
                return ResourceManager.GetString("ResumoSomenteDinheiro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Totais:.
        /// </summary>
        public static string ResumoTotal {
            get {
                return ResourceManager.GetString("ResumoTotal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Total de Entradas:.
        /// </summary>
        public static string ResumoTotalEntradas {
            get {
                return ResourceManager.GetString("ResumoTotalEntradas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Excluir/Estornar Tudo:.
        /// </summary>
        public static string ResumoTudo {
            get {
                return ResourceManager.GetString("ResumoTudo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Valor divergente.
        /// </summary>
        public static string ResumoValorDivergente {
            get {
                return ResourceManager.GetString("ResumoValorDivergente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Saldo Inicial.
        /// </summary>
        public static string SaldoInicial {
            get {
                return ResourceManager.GetString("SaldoInicial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Sem registro de entradas.
        /// </summary>
        public static string SemRegistroEntrada {
            get {
                return ResourceManager.GetString("SemRegistroEntrada", resourceCulture);
            }
        }
    }
}
