using System.Data.Common;
using System.Data.Entity;
using System.Linq;
using CALVONO.Consumer.Data.Entities;
using FirebirdSql.Data.FirebirdClient;

namespace CALVONO.Consumer.Data.Context
{
    /// <summary>
    /// Contexto do banco Firebird do Consumer (CONSUMER.FDB). Recebe a string de conexão do
    /// FirebirdClient; sem ela usa a do <see cref="ContextHelper"/>.
    /// </summary>
    public partial class ConsumerContext : DbContext
    {
        static ConsumerContext()
        {
            Database.SetInitializer<ConsumerContext>(null);
        }

        public ConsumerContext()
            : this(ContextHelper.GetConnString())
        {
        }

        public ConsumerContext(string connectionString)
            : base(new FbConnection(connectionString), true)
        {
        }

        public ConsumerContext(string connectionString, string providerName)
            : base(CriarConexao(connectionString, providerName), true)
        {
        }

        private static DbConnection CriarConexao(string connectionString, string providerName)
        {
            var conexao = DbProviderFactories.GetFactory(providerName).CreateConnection();
            conexao.ConnectionString = connectionString;
            return conexao;
        }

        /// <summary>
        /// Desfaz todas as alterações pendentes do contexto.
        /// </summary>
        public static void UndoingChangesDbContextLevel(DbContext context)
        {
            foreach (var entry in context.ChangeTracker.Entries().ToList())
                DesfazerEntrada(entry);
        }

        /// <summary>
        /// Desfaz as alterações pendentes de uma entidade.
        /// </summary>
        public static void UndoingChangesDbEntityLevel(DbContext context, object entity)
        {
            DesfazerEntrada(context.Entry(entity));
        }

        private static void DesfazerEntrada(System.Data.Entity.Infrastructure.DbEntityEntry entry)
        {
            switch (entry.State)
            {
                case EntityState.Added:
                    entry.State = EntityState.Detached;
                    break;
                case EntityState.Modified:
                    entry.CurrentValues.SetValues(entry.OriginalValues);
                    entry.State = EntityState.Unchanged;
                    break;
                case EntityState.Deleted:
                    entry.Reload();
                    break;
            }
        }

        public virtual DbSet<ACESSO> ACESSO { get; set; }
        public virtual DbSet<ACESSOSERVIDOR> ACESSOSERVIDOR { get; set; }
        public virtual DbSet<AGENDA> AGENDA { get; set; }
        public virtual DbSet<AGENDADIA> AGENDADIA { get; set; }
        public virtual DbSet<APARENCIA> APARENCIA { get; set; }
        public virtual DbSet<APPDELIVERYCONFIG> APPDELIVERYCONFIG { get; set; }
        public virtual DbSet<APPS> APPS { get; set; }
        public virtual DbSet<BALANCACONFIG> BALANCACONFIG { get; set; }
        public virtual DbSet<BINACONFIG> BINACONFIG { get; set; }
        public virtual DbSet<CAIXA> CAIXA { get; set; }
        public virtual DbSet<CAIXAOPERACAO> CAIXAOPERACAO { get; set; }
        public virtual DbSet<CAMPANHA> CAMPANHA { get; set; }
        public virtual DbSet<CAMPANHACONTATO> CAMPANHACONTATO { get; set; }
        public virtual DbSet<CAMPANHAEXTRATO> CAMPANHAEXTRATO { get; set; }
        public virtual DbSet<CAMPANHAITENSCOMPRA> CAMPANHAITENSCOMPRA { get; set; }
        public virtual DbSet<CAMPANHAITENSTROCA> CAMPANHAITENSTROCA { get; set; }
        public virtual DbSet<CANALENVIO> CANALENVIO { get; set; }
        public virtual DbSet<CATEGORIACONTAS> CATEGORIACONTAS { get; set; }
        public virtual DbSet<CFOP> CFOP { get; set; }
        public virtual DbSet<CLIENTEINTEGRACAO> CLIENTEINTEGRACAO { get; set; }
        public virtual DbSet<CLIENTEORIGEM> CLIENTEORIGEM { get; set; }
        public virtual DbSet<COMBOITEM> COMBOITEM { get; set; }
        public virtual DbSet<COMBOITEMOPCAO> COMBOITEMOPCAO { get; set; }
        public virtual DbSet<COMPLEMENTOS> COMPLEMENTOS { get; set; }
        public virtual DbSet<CONFIG> CONFIG { get; set; }
        public virtual DbSet<CONFIGESTACAO> CONFIGESTACAO { get; set; }
        public virtual DbSet<CONFIGICMS> CONFIGICMS { get; set; }
        public virtual DbSet<CONFIGLOCAL> CONFIGLOCAL { get; set; }
        public virtual DbSet<CONFIGNFCE> CONFIGNFCE { get; set; }
        public virtual DbSet<CONFIGURACAO> CONFIGURACAO { get; set; }
        public virtual DbSet<CONFIGURACAOTEXTO> CONFIGURACAOTEXTO { get; set; }
        public virtual DbSet<CONNECTCONFIG> CONNECTCONFIG { get; set; }
        public virtual DbSet<CONNECTLOG> CONNECTLOG { get; set; }
        public virtual DbSet<CONTACORRENTE> CONTACORRENTE { get; set; }
        public virtual DbSet<CONTASBANCARIAS> CONTASBANCARIAS { get; set; }
        public virtual DbSet<CONTASPAGAR> CONTASPAGAR { get; set; }
        public virtual DbSet<CONTATOFUNCAO> CONTATOFUNCAO { get; set; }
        public virtual DbSet<CONTATOS> CONTATOS { get; set; }
        public virtual DbSet<CONTATOTAG> CONTATOTAG { get; set; }
        public virtual DbSet<COZINHAS> COZINHAS { get; set; }
        public virtual DbSet<CREDENCIADORACARTAO> CREDENCIADORACARTAO { get; set; }
        public virtual DbSet<CRMCAMPANHA> CRMCAMPANHA { get; set; }
        public virtual DbSet<CRMCAMPANHACLIENTE> CRMCAMPANHACLIENTE { get; set; }
        public virtual DbSet<CRMCAMPANHAENVIO> CRMCAMPANHAENVIO { get; set; }
        public virtual DbSet<CRMCLIENTE> CRMCLIENTE { get; set; }
        public virtual DbSet<CRMSEGMENTO> CRMSEGMENTO { get; set; }
        public virtual DbSet<CRMSEGMENTOCONFIG> CRMSEGMENTOCONFIG { get; set; }
        public virtual DbSet<CRMSTATUSCAMPANHA> CRMSTATUSCAMPANHA { get; set; }
        public virtual DbSet<CRMTIPOCAMPANHA> CRMTIPOCAMPANHA { get; set; }
        public virtual DbSet<CUPOM> CUPOM { get; set; }
        public virtual DbSet<CUPOMAGENDA> CUPOMAGENDA { get; set; }
        public virtual DbSet<CUPOMPRODUTODETALHE> CUPOMPRODUTODETALHE { get; set; }
        public virtual DbSet<DELIVERY> DELIVERY { get; set; }
        public virtual DbSet<ENDERECO> ENDERECO { get; set; }
        public virtual DbSet<ENTREGADOR> ENTREGADOR { get; set; }
        public virtual DbSet<ESTACAO> ESTACAO { get; set; }
        public virtual DbSet<ESTOQUE> ESTOQUE { get; set; }
        public virtual DbSet<ESTOQUEMOVIMENTACAO> ESTOQUEMOVIMENTACAO { get; set; }
        public virtual DbSet<ETIQUETAS> ETIQUETAS { get; set; }
        public virtual DbSet<ETIQUETASCOMPLEMENTOS> ETIQUETASCOMPLEMENTOS { get; set; }
        public virtual DbSet<ETIQUETASOBSERVACOES> ETIQUETASOBSERVACOES { get; set; }
        public virtual DbSet<EVENTONFCE> EVENTONFCE { get; set; }
        public virtual DbSet<FDBSERVICE> FDBSERVICE { get; set; }
        public virtual DbSet<FILAMENSAGEM> FILAMENSAGEM { get; set; }
        public virtual DbSet<FORMAPAGAMENTOPRAZO> FORMAPAGAMENTOPRAZO { get; set; }
        public virtual DbSet<FORMASPAGAMENTO> FORMASPAGAMENTO { get; set; }
        public virtual DbSet<FORNECEDORES> FORNECEDORES { get; set; }
        public virtual DbSet<FUNCAO> FUNCAO { get; set; }
        public virtual DbSet<GRUPODRE> GRUPODRE { get; set; }
        public virtual DbSet<GRUPOENTREGA> GRUPOENTREGA { get; set; }
        public virtual DbSet<HISTORICOATUALIZACAO> HISTORICOATUALIZACAO { get; set; }
        public virtual DbSet<HISTORICOBACKUP> HISTORICOBACKUP { get; set; }
        public virtual DbSet<HISTORICOCHAMADAS> HISTORICOCHAMADAS { get; set; }
        public virtual DbSet<HISTORICOPUSH> HISTORICOPUSH { get; set; }
        public virtual DbSet<HISTORICORESTAURACAO> HISTORICORESTAURACAO { get; set; }
        public virtual DbSet<HISTORICOSMS> HISTORICOSMS { get; set; }
        public virtual DbSet<IFOODPEDIDO> IFOODPEDIDO { get; set; }
        public virtual DbSet<IFOODPEDIDOEVENTO> IFOODPEDIDOEVENTO { get; set; }
        public virtual DbSet<IFOODPEDIDOITENS> IFOODPEDIDOITENS { get; set; }
        public virtual DbSet<INDICADORPRODUCAO> INDICADORPRODUCAO { get; set; }
        public virtual DbSet<ITEMPEDIDOFICHA> ITEMPEDIDOFICHA { get; set; }
        public virtual DbSet<ITEMPEDIDOFISCAL> ITEMPEDIDOFISCAL { get; set; }
        public virtual DbSet<ITEMPEDIDOTIPO> ITEMPEDIDOTIPO { get; set; }
        public virtual DbSet<ITEMPEDIDOTRANSF> ITEMPEDIDOTRANSF { get; set; }
        public virtual DbSet<ITEMPEDIDOWIZARDOPCAO> ITEMPEDIDOWIZARDOPCAO { get; set; }
        public virtual DbSet<ITENSPEDIDO> ITENSPEDIDO { get; set; }
        public virtual DbSet<KEYDATA> KEYDATA { get; set; }
        public virtual DbSet<LOG> LOG { get; set; }
        public virtual DbSet<LOGALTERACAO> LOGALTERACAO { get; set; }
        public virtual DbSet<LOGGERAL> LOGGERAL { get; set; }
        public virtual DbSet<MELDANIAPEDIDO> MELDANIAPEDIDO { get; set; }
        public virtual DbSet<MESACOMANDABLOQUEADA> MESACOMANDABLOQUEADA { get; set; }
        public virtual DbSet<MODALIDADEBCICMS> MODALIDADEBCICMS { get; set; }
        public virtual DbSet<NFCE> NFCE { get; set; }
        public virtual DbSet<NFCEINUTILIZADA> NFCEINUTILIZADA { get; set; }
        public virtual DbSet<NFE> NFE { get; set; }
        public virtual DbSet<NFESERIE> NFESERIE { get; set; }
        public virtual DbSet<NFESOLICITACAO> NFESOLICITACAO { get; set; }
        public virtual DbSet<NFESOLICITACAOHIST> NFESOLICITACAOHIST { get; set; }
        public virtual DbSet<NFINFO> NFINFO { get; set; }
        public virtual DbSet<NFINFODEST> NFINFODEST { get; set; }
        public virtual DbSet<NFINFOINTERMED> NFINFOINTERMED { get; set; }
        public virtual DbSet<NFITEM> NFITEM { get; set; }
        public virtual DbSet<NFITEMCOFINS> NFITEMCOFINS { get; set; }
        public virtual DbSet<NFITEMICMS> NFITEMICMS { get; set; }
        public virtual DbSet<NFITEMPIS> NFITEMPIS { get; set; }
        public virtual DbSet<NFPAGAMENTO> NFPAGAMENTO { get; set; }
        public virtual DbSet<NFREFERENCIA> NFREFERENCIA { get; set; }
        public virtual DbSet<NFSERIE> NFSERIE { get; set; }
        public virtual DbSet<NFTIPO> NFTIPO { get; set; }
        public virtual DbSet<NOTIFICACAO> NOTIFICACAO { get; set; }
        public virtual DbSet<NOTIFICACAOLEITURA> NOTIFICACAOLEITURA { get; set; }
        public virtual DbSet<OBSERVACOES> OBSERVACOES { get; set; }
        public virtual DbSet<OPERADORACARTAO> OPERADORACARTAO { get; set; }
        public virtual DbSet<ORIGEMMERCADORIA> ORIGEMMERCADORIA { get; set; }
        public virtual DbSet<PAGAMENTOPARCIAL> PAGAMENTOPARCIAL { get; set; }
        public virtual DbSet<PAGAMENTOS> PAGAMENTOS { get; set; }
        public virtual DbSet<PAGAMENTOSPREVISTOS> PAGAMENTOSPREVISTOS { get; set; }
        public virtual DbSet<PAINELELETRONICO> PAINELELETRONICO { get; set; }
        public virtual DbSet<PEDIDOCARDAPIO> PEDIDOCARDAPIO { get; set; }
        public virtual DbSet<PEDIDOGRUPOENTREGA> PEDIDOGRUPOENTREGA { get; set; }
        public virtual DbSet<PEDIDOIMPRESSAO> PEDIDOIMPRESSAO { get; set; }
        public virtual DbSet<PEDIDOMESAS> PEDIDOMESAS { get; set; }
        public virtual DbSet<PEDIDOORIGEM> PEDIDOORIGEM { get; set; }
        public virtual DbSet<PEDIDOS> PEDIDOS { get; set; }
        public virtual DbSet<PEDIDOSENHA> PEDIDOSENHA { get; set; }
        public virtual DbSet<PERMISSAO> PERMISSAO { get; set; }
        public virtual DbSet<POS> POS { get; set; }
        public virtual DbSet<PRODUTOCOMPLEMENTOETIQUETA> PRODUTOCOMPLEMENTOETIQUETA { get; set; }
        public virtual DbSet<PRODUTODETALHE> PRODUTODETALHE { get; set; }
        public virtual DbSet<PRODUTODETALHECOMPLEMENTO> PRODUTODETALHECOMPLEMENTO { get; set; }
        public virtual DbSet<PRODUTODETALHESCOMPLEMENTO> PRODUTODETALHESCOMPLEMENTO { get; set; }
        public virtual DbSet<PRODUTODETALHEWIZARD> PRODUTODETALHEWIZARD { get; set; }
        public virtual DbSet<PRODUTOFICHA> PRODUTOFICHA { get; set; }
        public virtual DbSet<PRODUTONFRECLAS> PRODUTONFRECLAS { get; set; }
        public virtual DbSet<PRODUTOPERSONALIZADO> PRODUTOPERSONALIZADO { get; set; }
        public virtual DbSet<PRODUTOS> PRODUTOS { get; set; }
        public virtual DbSet<PRODUTOSOPCOES> PRODUTOSOPCOES { get; set; }
        public virtual DbSet<PRODUTOSPRECOS> PRODUTOSPRECOS { get; set; }
        public virtual DbSet<PRODUTOSTIPO> PRODUTOSTIPO { get; set; }
        public virtual DbSet<PRODUTOTAMANHO> PRODUTOTAMANHO { get; set; }
        public virtual DbSet<PRODUTOTIPO> PRODUTOTIPO { get; set; }
        public virtual DbSet<PROMOCAO> PROMOCAO { get; set; }
        public virtual DbSet<PROMOCAOAGENDA> PROMOCAOAGENDA { get; set; }
        public virtual DbSet<PROMOCAOPRODUTODETALHE> PROMOCAOPRODUTODETALHE { get; set; }
        public virtual DbSet<REGIMETRIBUTARIO> REGIMETRIBUTARIO { get; set; }
        public virtual DbSet<SERIEPORESTACAONFCE> SERIEPORESTACAONFCE { get; set; }
        public virtual DbSet<SINCRONIZACAOBACKUP> SINCRONIZACAOBACKUP { get; set; }
        public virtual DbSet<SITUACAOBACKUP> SITUACAOBACKUP { get; set; }
        public virtual DbSet<SITUACAONFCE> SITUACAONFCE { get; set; }
        public virtual DbSet<SITUACAOTRIBUTARIA> SITUACAOTRIBUTARIA { get; set; }
        public virtual DbSet<SITUACAOTRIBUTARIACOFINS> SITUACAOTRIBUTARIACOFINS { get; set; }
        public virtual DbSet<SITUACAOTRIBUTARIAPIS> SITUACAOTRIBUTARIAPIS { get; set; }
        public virtual DbSet<SOLICEMICUPOMFISCAL> SOLICEMICUPOMFISCAL { get; set; }
        public virtual DbSet<SOLICEMICUPOMFISCALHIST> SOLICEMICUPOMFISCALHIST { get; set; }
        public virtual DbSet<SOLICITACAOPAGAMENTO> SOLICITACAOPAGAMENTO { get; set; }
        public virtual DbSet<SOLICNFINFO> SOLICNFINFO { get; set; }
        public virtual DbSet<SOLICNFINFOHIST> SOLICNFINFOHIST { get; set; }
        public virtual DbSet<SOLICPAGAMENTOFISCAL> SOLICPAGAMENTOFISCAL { get; set; }
        public virtual DbSet<TAG> TAG { get; set; }
        public virtual DbSet<TAXAENTREGA> TAXAENTREGA { get; set; }
        public virtual DbSet<TAXAENTREGACEP> TAXAENTREGACEP { get; set; }
        public virtual DbSet<TAXAENTREGAPOLIGONO> TAXAENTREGAPOLIGONO { get; set; }
        public virtual DbSet<TEFADQUIRENTE> TEFADQUIRENTE { get; set; }
        public virtual DbSet<TEFCONFIG> TEFCONFIG { get; set; }
        public virtual DbSet<TEFTRANPAYGO> TEFTRANPAYGO { get; set; }
        public virtual DbSet<TIPODOCUMENTODESTINATARIO> TIPODOCUMENTODESTINATARIO { get; set; }
        public virtual DbSet<TIPOENTREGA> TIPOENTREGA { get; set; }
        public virtual DbSet<UNIDADECOMERCIALIZACAO> UNIDADECOMERCIALIZACAO { get; set; }
        public virtual DbSet<USUARIOS> USUARIOS { get; set; }
        public virtual DbSet<VERSAOSAT> VERSAOSAT { get; set; }
        public virtual DbSet<VWNFCE> VWNFCE { get; set; }
        public virtual DbSet<WIZARD> WIZARD { get; set; }
        public virtual DbSet<WIZARDOPCOES> WIZARDOPCOES { get; set; }
        public virtual DbSet<WIZARDPERGUNTAS> WIZARDPERGUNTAS { get; set; }
    }
}
