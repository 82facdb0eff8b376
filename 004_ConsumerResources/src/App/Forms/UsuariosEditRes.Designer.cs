#pragma warning disable 1591

namespace Consumer.Resources.App.Forms {
    /// <summary>
    ///  Classe de recurso forte para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Essa classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder.
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente.
    // com a opção /str ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class UsuariosEditRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UsuariosEditRes() {
        }
        
        /// <summary>
        ///  Retorna a instância do ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.App.Forms.UsuariosEditRes", typeof(UsuariosEditRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///  Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///  pesquisas de recursos que usam essa classe de recurso fortemente tipado.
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
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Deseja excluir o vínculo entre o usuário e o APP do entregador?.
        /// </summary>
        public static string DesejaExcluirVinculoAppEntregador {
            get {
                return ResourceManager.GetString("DesejaExcluirVinculoAppEntregador", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Detalhe da Validação!.
        /// </summary>
        public static string DetalheValidacao {
            get {
                return ResourceManager.GetString("DetalheValidacao", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Digite um ou mais percentuais!.
        /// </summary>
        public static string DigitePercentual {
            get {
                return ResourceManager.GetString("DigitePercentual", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a O entregador está cadastrado no APP mas não está com os dados sincronizados!.
        /// </summary>
        public static string EntregadorCadastradoAppNaoSincronizado {
            get {
                return ResourceManager.GetString("EntregadorCadastradoAppNaoSincronizado", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a O entregador está cadastrado no APP e com os dados sincronizados!.
        /// </summary>
        public static string EntregadorCadastradoSincronizado {
            get {
                return ResourceManager.GetString("EntregadorCadastradoSincronizado", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a O entregador não está cadastrado no APP!.
        /// </summary>
        public static string EntregadorNaoCadastrado {
            get {
                return ResourceManager.GetString("EntregadorNaoCadastrado", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Não foi possível localizar o APP!.
        /// </summary>
        public static string EntregadorNaoLocalizadoApp {
            get {
                return ResourceManager.GetString("EntregadorNaoLocalizadoApp", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Entregador excluído com sucesso!.
        /// </summary>
        public static string Excluido {
            get {
                return ResourceManager.GetString("Excluido", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a A atualização do seu APP será feita quando a conexão voltar!.
        /// </summary>
        public static string ExclusaoAdicionadaFila {
            get {
                return ResourceManager.GetString("ExclusaoAdicionadaFila", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Desculpe, mas o login {0} possui um vínculo de APP. É necessário desativar o entregador do módulo de combo antes de excluí-lo aqui!.
        /// </summary>
        public static string ImpossivelAlterarUsuario {
            get {
                return ResourceManager.GetString("ImpossivelAlterarUsuario", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Impossível excluir a mesma conta que estão logada!.
        /// </summary>
        public static string ImpossivelExcluirProprioUsuario {
            get {
                return ResourceManager.GetString("ImpossivelExcluirProprioUsuario", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Impossível excluir usuário{0} que possui aspectos vinculados.
        ///Para excluir, você pode remover todo vínculo e posterioemnte fazer a exclusão, ou Desativar esse usuário!{0}{0}Se você remover os vínculos, o usuário será enviado para alteração e você precisará informar os vínculos corretos antes de salvar o registro e sincronizar com o(s) E-Commerce!.
        /// </summary>
        public static string ImpossivelExcluirUsuario {
            get {
                return ResourceManager.GetString("ImpossivelExcluirUsuario", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Impossível excluir usuário! Existem aspectos vinculados.
        ///Você pode decidir remover o vínculo deste usuário e posteriormente fazer a exclusão..
        /// </summary>
        public static string ImpossivelExcluirUsuarioComVinculos {
            get {
                return ResourceManager.GetString("ImpossivelExcluirUsuarioComVinculos", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a O usuário ({0}) não pode ser excluído pois possui um vínculo de APP!.
        /// </summary>
        public static string ImpossivelExcluirUsuarioVinculoAppEntregador {
            get {
                return ResourceManager.GetString("ImpossivelExcluirUsuarioVinculoAppEntregador", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Impossível inserir espaços no login!.
        /// </summary>
        public static string ImpossivelnserirEspacosLogin {
            get {
                return ResourceManager.GetString("ImpossivelnserirEspacosLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Desculpe, o vínculo de APP exige que seja vinculado no mínimo um colaborador a este login!.
        /// </summary>
        public static string ImpossivelSalvarSemAtendente {
            get {
                return ResourceManager.GetString("ImpossivelSalvarSemAtendente", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Já existente um login cadastrado igual ao que você informou!.
        /// </summary>
        public static string JaExisteUsuario {
            get {
                return ResourceManager.GetString("JaExisteUsuario", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Impossível desativar esse usuário pois ele é o único Privilegiado!.
        /// </summary>
        public static string NaoPermitidoDesativarPrivilegio {
            get {
                return ResourceManager.GetString("NaoPermitidoDesativarPrivilegio", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Impossível desativar o mesmo usuário que estárá logado!.
        /// </summary>
        public static string NaoPermitidoDesativarProprioUsuario {
            get {
                return ResourceManager.GetString("NaoPermitidoDesativarProprioUsuario", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Infelizmente a normalização do login não remove a existência de espaços ou pontuações. Não será possível salvar os dados!.
        /// </summary>
        public static string NaoPermitidoInserirEspacos {
            get {
                return ResourceManager.GetString("NaoPermitidoInserirEspacos", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Operação cancelada!.
        /// </summary>
        public static string OperacaoCancelada {
            get {
                return ResourceManager.GetString("OperacaoCancelada", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Operação cancelada pelo usuário!.
        /// </summary>
        public static string OperacaoCanceladaUsuario {
            get {
                return ResourceManager.GetString("OperacaoCanceladaUsuario", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Para que a alteração seja refletida no seu APP é necessário sincronizar as alterações.
        ///Deseja efetuar a sincronização agora?.
        /// </summary>
        public static string ParaSincronizarRegistro {
            get {
                return ResourceManager.GetString("ParaSincronizarRegistro", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Para realizar essa operação é necessário selecionar o(a) usuário(a)!.
        /// </summary>
        public static string SelecioneUsuario {
            get {
                return ResourceManager.GetString("SelecioneUsuario", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Senha de confirmação incorreta. Verifique e tente novamente!.
        /// </summary>
        public static string SenhaConfirmacaoInvalida {
            get {
                return ResourceManager.GetString("SenhaConfirmacaoInvalida", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a A senha do {0} foi redefinida com sucesso.
        ///A senha do {0} no aplicativo foi redefinida com sucesso.
        /// </summary>
        public static string SenhaRedefinidaSucesso {
            get {
                return ResourceManager.GetString("SenhaRedefinidaSucesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a A senha do usuário padrão é 12345678!.
        /// </summary>
        public static string SenhaUsuarioInvalida {
            get {
                return ResourceManager.GetString("SenhaUsuarioInvalida", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a O registro em que você deseja editar está na fila de sincronização!.
        /// </summary>
        public static string SincronizarAppEntregador {
            get {
                return ResourceManager.GetString("SincronizarAppEntregador", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
