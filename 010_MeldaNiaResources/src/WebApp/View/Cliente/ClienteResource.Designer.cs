#pragma warning disable 1591

namespace MeldaNia.Resources.WebApp.View.Cliente {
    
    
    /// <summary>
    ///   Uma classe de recurso de tipo de alta segurança, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Essa classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ClienteResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ClienteResource() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MeldaNia.Resources.WebApp.View.Cliente.ClienteResource", typeof(ClienteResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso de tipo de alta segurança.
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
        
        public static string AvaliacaoPedido_Descricao_PlaceHolder {
            get {
                return ResourceManager.GetString("AvaliacaoPedido_Descricao_PlaceHolder", resourceCulture);
            }
        }
        
        public static string AvaliacaoPedido_Escolha_Avaliar {
            get {
                return ResourceManager.GetString("AvaliacaoPedido_Escolha_Avaliar", resourceCulture);
            }
        }
        
        public static string AvaliacaoPedido_Titulo_Opiniao {
            get {
                return ResourceManager.GetString("AvaliacaoPedido_Titulo_Opiniao", resourceCulture);
            }
        }
        
        public static string Cadastro_Titulo {
            get {
                return ResourceManager.GetString("Cadastro_Titulo", resourceCulture);
            }
        }
        
        public static string Editar_Titulo {
            get {
                return ResourceManager.GetString("Editar_Titulo", resourceCulture);
            }
        }
        
        public static string EditarDados_Titulo {
            get {
                return ResourceManager.GetString("EditarDados_Titulo", resourceCulture);
            }
        }
        
        public static string EditarSenha_Titulo {
            get {
                return ResourceManager.GetString("EditarSenha_Titulo", resourceCulture);
            }
        }
        
        public static string EsqueciSenha_Mensagem_Lembrete {
            get {
                return ResourceManager.GetString("EsqueciSenha_Mensagem_Lembrete", resourceCulture);
            }
        }
        
        public static string EsqueciSenha_Titulo {
            get {
                return ResourceManager.GetString("EsqueciSenha_Titulo", resourceCulture);
            }
        }
        
        public static string Frase_Avalie_seu_pedido {
            get {
                return ResourceManager.GetString("Frase_Avalie_seu_pedido", resourceCulture);
            }
        }
        
        public static string Frase_Continuam_com {
            get {
                return ResourceManager.GetString("Frase_Continuam_com", resourceCulture);
            }
        }
        
        public static string Frase_Escolha_uma_senha {
            get {
                return ResourceManager.GetString("Frase_Escolha_uma_senha", resourceCulture);
            }
        }
        
        public static string Frase_Historico_Pedidos {
            get {
                return ResourceManager.GetString("Frase_Historico_Pedidos", resourceCulture);
            }
        }
        
        public static string Login_Esqueceu_Senha_Clique {
            get {
                return ResourceManager.GetString("Login_Esqueceu_Senha_Clique", resourceCulture);
            }
        }
        
        public static string Login_Titulo_Entrar_1_Cadastro {
            get {
                return ResourceManager.GetString("Login_Titulo_Entrar_1_Cadastro", resourceCulture);
            }
        }
        
        public static string Login_Titulo_Entrar_2_Entre {
            get {
                return ResourceManager.GetString("Login_Titulo_Entrar_2_Entre", resourceCulture);
            }
        }
        
        public static string Login_Titulo_Fidelidade_Anonimo {
            get {
                return ResourceManager.GetString("Login_Titulo_Fidelidade_Anonimo", resourceCulture);
            }
        }
        
        public static string Palavra_Avaliar {
            get {
                return ResourceManager.GetString("Palavra_Avaliar", resourceCulture);
            }
        }
        
        public static string Palavra_Cadastrar {
            get {
                return ResourceManager.GetString("Palavra_Cadastrar", resourceCulture);
            }
        }
        
        public static string Palavra_Editar {
            get {
                return ResourceManager.GetString("Palavra_Editar", resourceCulture);
            }
        }
        
        public static string Palavra_Entrar_com {
            get {
                return ResourceManager.GetString("Palavra_Entrar_com", resourceCulture);
            }
        }
        
        public static string Palavra_Estrelas {
            get {
                return ResourceManager.GetString("Palavra_Estrelas", resourceCulture);
            }
        }
        
        public static string Palavra_Novo_Cadastro {
            get {
                return ResourceManager.GetString("Palavra_Novo_Cadastro", resourceCulture);
            }
        }
        
        public static string Palavra_Pedir_de_novo {
            get {
                return ResourceManager.GetString("Palavra_Pedir_de_novo", resourceCulture);
            }
        }
        
        public static string Palavra_Ver_Andamento {
            get {
                return ResourceManager.GetString("Palavra_Ver_Andamento", resourceCulture);
            }
        }
        
        public static string PedidoDetalhe_Acompanhar_Andamento {
            get {
                return ResourceManager.GetString("PedidoDetalhe_Acompanhar_Andamento", resourceCulture);
            }
        }
        
        public static string PedidoDetalhe_Data_Hora {
            get {
                return ResourceManager.GetString("PedidoDetalhe_Data_Hora", resourceCulture);
            }
        }
        
        public static string PedidoDetalhe_Nao_ha {
            get {
                return ResourceManager.GetString("PedidoDetalhe_Nao_ha", resourceCulture);
            }
        }
        
        public static string PedidoDetalhes_Titulo {
            get {
                return ResourceManager.GetString("PedidoDetalhes_Titulo", resourceCulture);
            }
        }
        
        public static string Pedidos_Titulo {
            get {
                return ResourceManager.GetString("Pedidos_Titulo", resourceCulture);
            }
        }
        
        public static string ResetSenha_Confirmacao_Senha {
            get {
                return ResourceManager.GetString("ResetSenha_Confirmacao_Senha", resourceCulture);
            }
        }
        
        public static string ResetSenha_Titulo {
            get {
                return ResourceManager.GetString("ResetSenha_Titulo", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
