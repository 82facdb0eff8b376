#pragma warning disable 1591

namespace Consumer.Resources.App.Data {
    /// <summary>
    ///  Classe de recurso forte para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Essa classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder.
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente.
    // com a opção /str ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class DRERes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DRERes() {
        }
        
        /// <summary>
        ///  Retorna a instância do ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.App.Data.DRERes", typeof(DRERes).Assembly);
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
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Abr.
        /// </summary>
        public static string ABR {
            get {
                return ResourceManager.GetString("ABR", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Ago.
        /// </summary>
        public static string AGO {
            get {
                return ResourceManager.GetString("AGO", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Além de uma explicação rápida sobre cada um dos aspectos listados abaixo, clique para exibir o menu com outras opções. Em caso de dúvida, acesse o link &quot;Saiba mais&quot;..
        /// </summary>
        public static string AlemDeUmaExplicacaoRapida {
            get {
                return ResourceManager.GetString("AlemDeUmaExplicacaoRapida", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Ano.
        /// </summary>
        public static string Ano {
            get {
                return ResourceManager.GetString("Ano", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a A soma do valor de estoque inicial e das entradas menos o valor do estoque final..
        /// </summary>
        public static string ASomaDoValorDeEstoqueInicialEDas {
            get {
                return ResourceManager.GetString("ASomaDoValorDeEstoqueInicialEDas", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a CUSTO DA MERCADORIA VENDIDA.
        /// </summary>
        public static string CustoDaMercadoriaVendida {
            get {
                return ResourceManager.GetString("CustoDaMercadoriaVendida", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Custos.
        /// </summary>
        public static string Custos {
            get {
                return ResourceManager.GetString("Custos", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a DESPESAS FINANCEIRAS.
        /// </summary>
        public static string DespesasFinanceiras {
            get {
                return ResourceManager.GetString("DespesasFinanceiras", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Despesas geradas a partir do módulo financeiro - carteiras e despesas.
        /// </summary>
        public static string DespesasGeradasaPartirDoMOduloFinanceiro {
            get {
                return ResourceManager.GetString("DespesasGeradasaPartirDoMOduloFinanceiro", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Despesas geradas a partir do módulo financeiro - contas.
        /// </summary>
        public static string DespesasGeradasAPartirDoModuloFinanceiroContas {
            get {
                return ResourceManager.GetString("DespesasGeradasAPartirDoModuloFinanceiroContas", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Despesas geradas a partir do módulo financeiro - contas a pagar e notas fiscais.
        /// </summary>
        public static string DespesasGeradasAPartirDoModuloFinanceiroContasaPagar {
            get {
                return ResourceManager.GetString("DespesasGeradasAPartirDoModuloFinanceiroContasaPagar", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Despesas geradas a partir do módulo financeiro - contas a pagar - compras vinculadas às categorias e subcategorias.
        /// </summary>
        public static string DespesasGeradasAPartirDoModuloFinanceiroContasAPagarVinculadas {
            get {
                return ResourceManager.GetString("DespesasGeradasAPartirDoModuloFinanceiroContasAPagarVinculadas", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Despesas geradas - contas a pagar vinculadas às categorias.
        /// </summary>
        public static string DespesasGeradasContasAPagarVinculadasAsCategorias {
            get {
                return ResourceManager.GetString("DespesasGeradasContasAPagarVinculadasAsCategorias", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a DESPESAS OPERACIONAIS.
        /// </summary>
        public static string DespesasOperacionais {
            get {
                return ResourceManager.GetString("DespesasOperacionais", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Dez.
        /// </summary>
        public static string DEZ {
            get {
                return ResourceManager.GetString("DEZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a DRE SIMPLIFICADO.
        /// </summary>
        public static string DRESimplificado {
            get {
                return ResourceManager.GetString("DRESimplificado", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Em caso de dúvidas clique no link &quot;Saiba mais&quot;..
        /// </summary>
        public static string EmCasoDeDuvidasCliqueNoIcone {
            get {
                return ResourceManager.GetString("EmCasoDeDuvidasCliqueNoIcone", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Exportar para Excel.
        /// </summary>
        public static string ExportarExcel {
            get {
                return ResourceManager.GetString("ExportarExcel", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Fev.
        /// </summary>
        public static string FEV {
            get {
                return ResourceManager.GetString("FEV", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a IMPOSTOS E DEVOLUÇÕES.
        /// </summary>
        public static string ImpostosEDevolucoes {
            get {
                return ResourceManager.GetString("ImpostosEDevolucoes", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Imprimir.
        /// </summary>
        public static string Imprimir {
            get {
                return ResourceManager.GetString("Imprimir", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a IRPJ E CSLL.
        /// </summary>
        public static string IRCSLL {
            get {
                return ResourceManager.GetString("IRCSLL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Jan.
        /// </summary>
        public static string JAN {
            get {
                return ResourceManager.GetString("JAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Jul.
        /// </summary>
        public static string JUL {
            get {
                return ResourceManager.GetString("JUL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Jun.
        /// </summary>
        public static string JUN {
            get {
                return ResourceManager.GetString("JUN", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a LUCRO/PREJUIZO BRUTO.
        /// </summary>
        public static string LucroPrejuIzoBruto {
            get {
                return ResourceManager.GetString("LucroPrejuIzoBruto", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a LUCRO/PREJUÍZO LÍQUIDO.
        /// </summary>
        public static string LucroPrejuizoLiquido {
            get {
                return ResourceManager.GetString("LucroPrejuizoLiquido", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a LUCRO/PREJUÍZO OPERACIONAL.
        /// </summary>
        public static string LucroPrejuizoOperacional {
            get {
                return ResourceManager.GetString("LucroPrejuizoOperacional", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Mai.
        /// </summary>
        public static string MAI {
            get {
                return ResourceManager.GetString("MAI", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Mar.
        /// </summary>
        public static string MAR {
            get {
                return ResourceManager.GetString("MAR", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a % MARGEM BRUTA.
        /// </summary>
        public static string MargemBruta {
            get {
                return ResourceManager.GetString("MargemBruta", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a % MARGEM/BRUTA DE LUCRO/PREJUÍZO.
        /// </summary>
        public static string MargemBrutaDeLucroPrejuIzo {
            get {
                return ResourceManager.GetString("MargemBrutaDeLucroPrejuIzo", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a % MARGEM OPERACIONAL.
        /// </summary>
        public static string MargemOperacional {
            get {
                return ResourceManager.GetString("MargemOperacional", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a % MARGEM OPERACIONAL/DE LUCRO/PREJUÍZO.
        /// </summary>
        public static string MargemOperacionalDeLucroPrejuizo {
            get {
                return ResourceManager.GetString("MargemOperacionalDeLucroPrejuizo", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Nov.
        /// </summary>
        public static string NOV {
            get {
                return ResourceManager.GetString("NOV", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a O estoque final da última vez somente será atualizado ao fechar a janela. Feche a janela e emita o DRE novamente..
        /// </summary>
        public static string OEstoqueFinalSomenteSerAAtualizado {
            get {
                return ResourceManager.GetString("OEstoqueFinalSomenteSerAAtualizado", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Out.
        /// </summary>
        public static string OUT {
            get {
                return ResourceManager.GetString("OUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a OUTRAS DESPESAS.
        /// </summary>
        public static string OutrasDespesas {
            get {
                return ResourceManager.GetString("OutrasDespesas", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a OUTRAS RECEITAS.
        /// </summary>
        public static string OutrasReceitas {
            get {
                return ResourceManager.GetString("OutrasReceitas", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Pesquisar.
        /// </summary>
        public static string Pesquisar {
            get {
                return ResourceManager.GetString("Pesquisar", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a RECEITA OPERACIONAL BRUTA.
        /// </summary>
        public static string ReceitaOperacionalBruta {
            get {
                return ResourceManager.GetString("ReceitaOperacionalBruta", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a RECEITA OPERACIONAL LÍQUIDA.
        /// </summary>
        public static string ReceitaOperacionalLiquida {
            get {
                return ResourceManager.GetString("ReceitaOperacionalLiquida", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Receitas de pedidos.
        /// </summary>
        public static string ReceitasDePedidos {
            get {
                return ResourceManager.GetString("ReceitasDePedidos", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Receitas geradas a partir do módulo financeiro - carteiras e receitas.
        /// </summary>
        public static string ReceitasGeradasAPartirDoModuloFinanceiro {
            get {
                return ResourceManager.GetString("ReceitasGeradasAPartirDoModuloFinanceiro", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Receitas geradas a partir do módulo principal - contas a receber e notas fiscais
        ///.
        /// </summary>
        public static string ReceitasGeradasAPartirDoModuloPrincipal {
            get {
                return ResourceManager.GetString("ReceitasGeradasAPartirDoModuloPrincipal", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a RESULTADO DA RECEITA OPERACIONAL.
        /// </summary>
        public static string ResultadoDaReceitaOperacional {
            get {
                return ResourceManager.GetString("ResultadoDaReceitaOperacional", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a RESULTADO DA RECEITA OPERACIONAL BRUTA.
        /// </summary>
        public static string ResultadoDaReceitaOperacionalBruta {
            get {
                return ResourceManager.GetString("ResultadoDaReceitaOperacionalBruta", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a RESULTADO DO LUCRO/PREJUÍZO BRUTO.
        /// </summary>
        public static string ResultadoDoLucroPrejuizoBruto {
            get {
                return ResourceManager.GetString("ResultadoDoLucroPrejuizoBruto", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a RESULTADO DO LUCRO/PREUIZO OPERACIONAL (SUBTRAINDO DESPESAS OPERACIONAIS )/ ANTES DA TRIBUTAÇÃO.
        /// </summary>
        public static string ResultadoDoLucroPrejuizoOperacionalSubtraindo {
            get {
                return ResourceManager.GetString("ResultadoDoLucroPrejuizoOperacionalSubtraindo", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Saiba mais.
        /// </summary>
        public static string SaibaMais {
            get {
                return ResourceManager.GetString("SaibaMais", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Set.
        /// </summary>
        public static string SET {
            get {
                return ResourceManager.GetString("SET", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Soma das receitas de vendas (que não foi gerada a partir do módulo financeiro), devolução, financeiro e também as NFe de Importações e NFe Quadro 15. Essas mesmas receitas são contabilizadas quando se tratando de tributações e impostos..
        /// </summary>
        public static string SomadasreceitasdeVendas {
            get {
                return ResourceManager.GetString("SomadasreceitasdeVendas", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Soma de todos os custos envolvidos no processo.
        ///.
        /// </summary>
        public static string SomaDeTodosOsCustos {
            get {
                return ResourceManager.GetString("SomaDeTodosOsCustos", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Pesquisa uma cadeia de caracteres localizada semelhante a Total.
        /// </summary>
        public static string TOTAL {
            get {
                return ResourceManager.GetString("TOTAL", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
