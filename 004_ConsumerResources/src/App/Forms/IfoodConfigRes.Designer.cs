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
    public class IfoodConfigRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal IfoodConfigRes() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.App.Forms.IfoodConfigRes", typeof(IfoodConfigRes).Assembly);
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
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Somente o cardápio do iFood será atualizado na Cyranix, Deseja continuar?.
        /// </summary>
        public static string AdminPublicarCardapio {
            get {
                return ResourceManager.GetString("AdminPublicarCardapio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Cadastrando....
        /// </summary>
        public static string Cadastrando {
            get {
                return ResourceManager.GetString("Cadastrando", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Cardapio foi publicado com sucesso!.
        /// </summary>
        public static string CardapioPublicadoComSucesso {
            get {
                return ResourceManager.GetString("CardapioPublicadoComSucesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Credenciais do IFOOD validas!.
        /// </summary>
        public static string CredenciaisIFoodValidas {
            get {
                return ResourceManager.GetString("CredenciaisIFoodValidas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Exportação realizada com sucesso.
        /// </summary>
        public static string ExportacaoRealizadaSucesso {
            get {
                return ResourceManager.GetString("ExportacaoRealizadaSucesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Exportar.
        /// </summary>
        public static string Exportar {
            get {
                return ResourceManager.GetString("Exportar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Impossivel comunicar com IFOOD com estas credenciais, verifique se elas estão corretas e altere caso estejam erradas.
        /// </summary>
        public static string ImpossivelComunicarIfoodComEstasCredenciais {
            get {
                return ResourceManager.GetString("ImpossivelComunicarIfoodComEstasCredenciais", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Impossivel inicializar monitor de pedidos do IFOOD, contate o suporte da Cyranix e verifique se as credenciais do iFood estãoo corretas! Uma tentativa de exportação será feita automaticamente em 60 segundos! Tentativa {0}/3.
        /// </summary>
        public static string ImpossivelInicializarMonitorDePedidosDoIfood {
            get {
                return ResourceManager.GetString("ImpossivelInicializarMonitorDePedidosDoIfood", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Erro.
        /// </summary>
        public static string ItemErro {
            get {
                return ResourceManager.GetString("ItemErro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Sucesso.
        /// </summary>
        public static string ItemSuceso {
            get {
                return ResourceManager.GetString("ItemSuceso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Listando cardapio do iFood....
        /// </summary>
        public static string ListandoCardapio {
            get {
                return ResourceManager.GetString("ListandoCardapio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Listando Categorias....
        /// </summary>
        public static string ListandoCategorias {
            get {
                return ResourceManager.GetString("ListandoCategorias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Listando Combos....
        /// </summary>
        public static string ListandoCombos {
            get {
                return ResourceManager.GetString("ListandoCombos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Listando Produtos....
        /// </summary>
        public static string ListandoProdutos {
            get {
                return ResourceManager.GetString("ListandoProdutos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Listando Produtos por Tamanho....
        /// </summary>
        public static string ListandoProdutosPorTamanho {
            get {
                return ResourceManager.GetString("ListandoProdutosPorTamanho", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Ativado.
        /// </summary>
        public static string OpAtivado {
            get {
                return ResourceManager.GetString("OpAtivado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Pausado.
        /// </summary>
        public static string OpPausado {
            get {
                return ResourceManager.GetString("OpPausado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Pausar / Ativar.
        /// </summary>
        public static string PausarAtivar {
            get {
                return ResourceManager.GetString("PausarAtivar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Preencha o ID do cliente para continuar.
        /// </summary>
        public static string PreenchaMerchantIDParaContinuar {
            get {
                return ResourceManager.GetString("PreenchaMerchantIDParaContinuar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Preparando cardápio.
        /// </summary>
        public static string PreparandoCardapio {
            get {
                return ResourceManager.GetString("PreparandoCardapio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Publicação foi finalizada, verifique se o cardápio do iFood foi atualizado!.
        /// </summary>
        public static string PublicacaoFoiFinalizada {
            get {
                return ResourceManager.GetString("PublicacaoFoiFinalizada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Publicar.
        /// </summary>
        public static string Publicar {
            get {
                return ResourceManager.GetString("Publicar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Salvar.
        /// </summary>
        public static string Salvar {
            get {
                return ResourceManager.GetString("Salvar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Selecione um tamanho do produto.
        /// </summary>
        public static string SelecioneTamanho {
            get {
                return ResourceManager.GetString("SelecioneTamanho", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Suas credenciais serão removidas ao clicar em Salvar, deseja continuar?.
        /// </summary>
        public static string SuasCredenciaisSeraoRemovidas {
            get {
                return ResourceManager.GetString("SuasCredenciaisSeraoRemovidas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Todos itens serão pausados, ao clicar em Salvar, deseja continuar?.
        /// </summary>
        public static string TodosItensSeraoPausados {
            get {
                return ResourceManager.GetString("TodosItensSeraoPausados", resourceCulture);
            }
        }
    }
}
