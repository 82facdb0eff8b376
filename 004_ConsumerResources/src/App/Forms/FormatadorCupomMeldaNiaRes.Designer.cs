#pragma warning disable 1591

namespace Consumer.Resources.App.Forms {
    /// <summary>
    ///   Uma classe de recurso de tipo de alta força, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Essa classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str ou recrie novamente o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class FormatadorCupomMeldaNiaRes {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal FormatadorCupomMeldaNiaRes() {
        }

        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.App.Forms.FormatadorCupomMeldaNiaRes", typeof(FormatadorCupomMeldaNiaRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso de tipo de alta força.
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
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a AGENDADO PARA:.
        /// </summary>
        public static string AgendadoPara {
            get {
                return ResourceManager.GetString("AgendadoPara", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a ANÁLISE ANTIFRAUDE:.
        /// </summary>
        public static string AnaliseAntifraude {
            get {
                return ResourceManager.GetString("AnaliseAntifraude", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a NÃO INFORMADA.
        /// </summary>
        public static string AnaliseAntifraudeNaoInformada {
            get {
                return ResourceManager.GetString("AnaliseAntifraudeNaoInformada", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Bairro.
        /// </summary>
        public static string CliBairro {
            get {
                return ResourceManager.GetString("CliBairro", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a CEP.
        /// </summary>
        public static string CliCep {
            get {
                return ResourceManager.GetString("CliCep", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Cidade/UF.
        /// </summary>
        public static string CliCidade {
            get {
                return ResourceManager.GetString("CliCidade", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Complemento.
        /// </summary>
        public static string CliComplemento {
            get {
                return ResourceManager.GetString("CliComplemento", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a E-mail.
        /// </summary>
        public static string CliEmail {
            get {
                return ResourceManager.GetString("CliEmail", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Endereço.
        /// </summary>
        public static string CliEndereco {
            get {
                return ResourceManager.GetString("CliEndereco", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Nome.
        /// </summary>
        public static string CliNome {
            get {
                return ResourceManager.GetString("CliNome", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Referência.
        /// </summary>
        public static string CliRef {
            get {
                return ResourceManager.GetString("CliRef", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Telefone.
        /// </summary>
        public static string CliTelefone {
            get {
                return ResourceManager.GetString("CliTelefone", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a DADOS CLIENTE.
        /// </summary>
        public static string DadosCliente {
            get {
                return ResourceManager.GetString("DadosCliente", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a DADOS DE ENTREGA.
        /// </summary>
        public static string DadosEntrega {
            get {
                return ResourceManager.GetString("DadosEntrega", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Data.
        /// </summary>
        public static string Data {
            get {
                return ResourceManager.GetString("Data", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a ENTREGA REALIZADA PELO CLIENTE.
        /// </summary>
        public static string EntregaCliente {
            get {
                return ResourceManager.GetString("EntregaCliente", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Escala de risco.
        /// </summary>
        public static string EscalaRisco {
            get {
                return ResourceManager.GetString("EscalaRisco", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Forma de pagamento.
        /// </summary>
        public static string FormaPagamento {
            get {
                return ResourceManager.GetString("FormaPagamento", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Incluir na nota este CPF/CNPJ:.
        /// </summary>
        public static string IncluirDocumento {
            get {
                return ResourceManager.GetString("IncluirDocumento", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Descrição.
        /// </summary>
        public static string ItDescricao {
            get {
                return ResourceManager.GetString("ItDescricao", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a ITENS DO PEDIDO.
        /// </summary>
        public static string ItensPedido {
            get {
                return ResourceManager.GetString("ItensPedido", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Valor.
        /// </summary>
        public static string ItPreco {
            get {
                return ResourceManager.GetString("ItPreco", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Qtd.
        /// </summary>
        public static string ItQtd {
            get {
                return ResourceManager.GetString("ItQtd", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Obs:.
        /// </summary>
        public static string Obs {
            get {
                return ResourceManager.GetString("Obs", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a OBSERVAÇÃO:.
        /// </summary>
        public static string Observacao {
            get {
                return ResourceManager.GetString("Observacao", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a OBSERVAÇÕES.
        /// </summary>
        public static string Observacoes {
            get {
                return ResourceManager.GetString("Observacoes", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Autorização:.
        /// </summary>
        public static string PagAut {
            get {
                return ResourceManager.GetString("PagAut", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a NSU:.
        /// </summary>
        public static string PagNsu {
            get {
                return ResourceManager.GetString("PagNsu", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a TID:.
        /// </summary>
        public static string PagTid {
            get {
                return ResourceManager.GetString("PagTid", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a PEDIDO.
        /// </summary>
        public static string Pedido {
            get {
                return ResourceManager.GetString("Pedido", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Previsão de entrega:.
        /// </summary>
        public static string PrevisaoEntrega {
            get {
                return ResourceManager.GetString("PrevisaoEntrega", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Previsão de retirada:.
        /// </summary>
        public static string PrevisaoRetirada {
            get {
                return ResourceManager.GetString("PrevisaoRetirada", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Título:.
        /// </summary>
        public static string Titulo {
            get {
                return ResourceManager.GetString("Titulo", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Cupom desconto R$.
        /// </summary>
        public static string ToCupomDesconto {
            get {
                return ResourceManager.GetString("ToCupomDesconto", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Subtotal R$.
        /// </summary>
        public static string ToSubTotal {
            get {
                return ResourceManager.GetString("ToSubTotal", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Taxa de Entrega R$.
        /// </summary>
        public static string ToTaxaEntrega {
            get {
                return ResourceManager.GetString("ToTaxaEntrega", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Total R$.
        /// </summary>
        public static string ToTotal {
            get {
                return ResourceManager.GetString("ToTotal", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Transação online.
        /// </summary>
        public static string TransacaoOnline {
            get {
                return ResourceManager.GetString("TransacaoOnline", resourceCulture);
            }
        }

        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Troco:.
        /// </summary>
        public static string Troco {
            get {
                return ResourceManager.GetString("Troco", resourceCulture);
            }
        }
    }
}
