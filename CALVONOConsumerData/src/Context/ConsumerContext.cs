/*
 * Entity Framework 6 context over the Consumer's Firebird database, split into partial classes,
 * with the DeliveryHub tables declared in the other part. Each constructor builds its own
 * DbConnection and passes it to DbContext with contextOwnsConnection true, so disposing the
 * context also disposes the connection. Each constructor also turns off save-time validation.
 * OnModelCreating hands the model to ConfigurarModelo, which sets table naming, join tables and
 * the relationships the entity annotations leave open. Two static helpers roll back pending
 * tracked changes for the whole context or one entity, reaching the database only for deleted
 * entries.
 */
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Linq;
using CALVONO.Consumer.Data.Entities;
using EntityFramework.Firebird;
using FirebirdSql.Data.FirebirdClient;

namespace CALVONO.Consumer.Data.Context
{
    /// <summary>
    /// Contexto do banco Firebird do Consumer (CONSUMER.FDB). Recebe a string de conexão do
    /// FirebirdClient; sem ela usa a do <see cref="ContextHelper"/>.
    /// </summary>
    [DbConfigurationType(typeof(ConsumerDbConfiguration))]
    public partial class ConsumerContext : DbContext
    {
        /// <summary>
        /// Chains to the string overload, so the FbConnection wrapping and the disabled validation
        /// apply here too. The connection string comes from ContextHelper.GetConnString().
        /// </summary>
        public ConsumerContext()
            : this(ContextHelper.GetConnString())
        {
        }

        /// <summary>
        /// The FbConnection is created but not opened. EF opens it when a query or SaveChanges
        /// needs it, and because the context owns it, it is disposed together with the context.
        /// </summary>
        public ConsumerContext(string connectionString)
            : base(new FbConnection(connectionString), true)
        {
            // Sem validação no SaveChanges: os serviços validam à mão (GetValidationResponse) e gravam '' e colunas [Required] preenchidas depois.
            Configuration.ValidateOnSaveEnabled = false;
        }

        public ConsumerContext(string connectionString, string providerName)
            : base(CriarConexao(connectionString, providerName), true)
        {
            // Repeated because this overload does not chain to the other one. Any new constructor
            // needs the same line, or SaveChanges would start checking the entities' annotations.
            Configuration.ValidateOnSaveEnabled = false;
        }

        /// <summary>
        /// Builds an unopened connection for the named ADO.NET provider. The Firebird invariant
        /// name gets FirebirdClientFactory.Instance directly, so Firebird works without being
        /// registered in DbProviderFactories. Any other name is looked up there, and GetFactory
        /// throws for a name that is not registered.
        /// </summary>
        private static DbConnection CriarConexao(string connectionString, string providerName)
        {
            var fabrica = providerName == FbProviderServices.ProviderInvariantName
                ? FirebirdClientFactory.Instance
                : DbProviderFactories.GetFactory(providerName);
            // CreateConnection returns an empty connection; the string is set on the next line,
            // before EF ever opens it.
            var conexao = fabrica.CreateConnection();
            conexao.ConnectionString = connectionString;
            return conexao;
        }

        /// <summary>
        /// EF6 calls this once per context type and caches the model for the AppDomain. Edits to
        /// ConfigurarModelo take effect only when a new AppDomain builds the model again.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The setup is an internal static method, so code in this assembly can apply the same
            // configuration to another DbModelBuilder.
            ConfigurarModelo(modelBuilder);
        }

        /// <summary>
        /// Relacionamentos que as anotações das entidades não definem sozinhas.
        /// </summary>
        internal static void ConfigurarModelo(DbModelBuilder modelBuilder)
        {
            // Without this, EF would derive a plural table name from each class name and miss the
            // existing tables. With it, PEDIDOS maps to table PEDIDOS and TAXAENTREGA to
            // TAXAENTREGA, just as the DbSet names below read.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
            // ETIQUETASCOMPLEMENTOS e ETIQUETASOBSERVACOES são as tabelas de ligação das categorias.
            modelBuilder.Ignore<ETIQUETASCOMPLEMENTOS>();
            // Ignoring both entity classes leaves those two tables to the many-to-many mappings
            // below, since EF cannot map an entity type and a join table onto the same table.
            modelBuilder.Ignore<ETIQUETASOBSERVACOES>();
            // ETIQUETAS to COMPLEMENTOS is many-to-many with no join entity. Adding a complemento
            // to etiqueta.COMPLEMENTOS inserts a (CODIGOETIQUETA, CODIGOCOMPLEMENTO) row on
            // SaveChanges, and removing it deletes that row. MapLeftKey names the column that
            // points at ETIQUETAS, and MapRightKey the column for the other side.
            modelBuilder.Entity<ETIQUETAS>().HasMany(e => e.COMPLEMENTOS).WithMany(c => c.ETIQUETAS)
                .Map(m => m.ToTable("ETIQUETASCOMPLEMENTOS").MapLeftKey("CODIGOETIQUETA").MapRightKey("CODIGOCOMPLEMENTO"));
            // Same shape for observações: CODIGOETIQUETA is the ETIQUETAS side of
            // ETIQUETASOBSERVACOES, and CODIGOOBSERVACAO the OBSERVACOES side.
            modelBuilder.Entity<ETIQUETAS>().HasMany(e => e.OBSERVACOES).WithMany(o => o.ETIQUETAS)
                .Map(m => m.ToTable("ETIQUETASOBSERVACOES").MapLeftKey("CODIGOETIQUETA").MapRightKey("CODIGOOBSERVACAO"));
            // Optional one-to-many with no navigation from PRODUTOS back to CFOP. The
            // PRODUTOS.CFOP column holds the key, and null means the product has no CFOP. The next
            // two lines do the same for the PIS and COFINS situations, each through a column named
            // like its table.
            modelBuilder.Entity<CFOP>().HasMany(e => e.PRODUTOS).WithOptional().HasForeignKey(p => p.CFOP);
            modelBuilder.Entity<SITUACAOTRIBUTARIAPIS>().HasMany(e => e.PRODUTOS).WithOptional().HasForeignKey(p => p.SITUACAOTRIBUTARIAPIS);
            modelBuilder.Entity<SITUACAOTRIBUTARIACOFINS>().HasMany(e => e.PRODUTOS).WithOptional().HasForeignKey(p => p.SITUACAOTRIBUTARIACOFINS);

            // HasRequired…WithOptional makes a one-to-zero-or-one link where the dependent uses
            // its own primary key as the foreign key. An ENTREGADOR row has the same key as its
            // CONTATOS row, so a contato is a courier at most once, and no courier exists without
            // a contato. The lines through NFITEMCOFINS follow the same rule for their pairs.
            modelBuilder.Entity<ENTREGADOR>().HasRequired(e => e.CONTATOS).WithOptional(c => c.ENTREGADOR);
            // DELIVERY likewise takes the key of its PEDIDOS row, so an order has at most one
            // delivery record and reaches it through pedido.DELIVERY.
            modelBuilder.Entity<DELIVERY>().HasRequired(e => e.PEDIDOS).WithOptional(p => p.DELIVERY);
            // Each order item has at most one ITEMPEDIDOFISCAL row, keyed by the item's own key.
            // Its situation codes are tied to their tables further down.
            modelBuilder.Entity<ITEMPEDIDOFISCAL>().HasRequired(e => e.ITENSPEDIDO).WithOptional(i => i.ITEMPEDIDOFISCAL);
            // The destination and intermediary data of a note each share the NFINFO key, one row
            // at most per note.
            modelBuilder.Entity<NFINFODEST>().HasRequired(e => e.NFINFO).WithOptional(n => n.NFINFODEST);
            modelBuilder.Entity<NFINFOINTERMED>().HasRequired(e => e.NFINFO).WithOptional(n => n.NFINFOINTERMED);
            // An NFITEM holds at most one ICMS, one PIS and one COFINS row, each keyed by the
            // NFITEM key.
            modelBuilder.Entity<NFITEMICMS>().HasRequired(e => e.NFITEM).WithOptional(n => n.NFITEMICMS);
            modelBuilder.Entity<NFITEMPIS>().HasRequired(e => e.NFITEM).WithOptional(n => n.NFITEMPIS);
            modelBuilder.Entity<NFITEMCOFINS>().HasRequired(e => e.NFITEM).WithOptional(n => n.NFITEMCOFINS);
            // Opposite direction: PRODUTODETALHEWIZARD is the dependent that takes the
            // PRODUTODETALHE key, and WithRequired() gives it no navigation back. A detail may
            // have no wizard row.
            modelBuilder.Entity<PRODUTODETALHE>().HasOptional(e => e.PRODUTODETALHEWIZARD).WithRequired();
            // An NFE has two required links, its situation through CODIGOSITUACAO and its
            // recipient document type through CODIGOTIPODOCUMENTO. Each principal lists its notes
            // in its NFE collection.
            modelBuilder.Entity<NFE>().HasRequired(e => e.SITUACAONFCE).WithMany(e => e.NFE).HasForeignKey(e => e.CODIGOSITUACAO);
            modelBuilder.Entity<NFE>().HasRequired(e => e.TIPODOCUMENTODESTINATARIO).WithMany(e => e.NFE).HasForeignKey(e => e.CODIGOTIPODOCUMENTO);
            // MeldaNia orders here, and iFood orders on the next line, reach the local order
            // through a nullable CODIGOPEDIDOCONSUMER. So such a row can exist without any PEDIDOS
            // row, and PEDIDOS keeps no collection of them.
            modelBuilder.Entity<MELDANIAPEDIDO>().HasOptional(e => e.PEDIDOS).WithMany().HasForeignKey(e => e.CODIGOPEDIDOCONSUMER);
            modelBuilder.Entity<IFOODPEDIDO>().HasOptional(e => e.PEDIDOS).WithMany().HasForeignKey(e => e.CODIGOPEDIDOCONSUMER);
            // Every iFood event belongs to one iFood order. The optional CONTATOS link through
            // CODIGOCONTATOCOLABORADOR has no navigation back.
            modelBuilder.Entity<IFOODPEDIDOEVENTO>().HasRequired(e => e.IFOODPEDIDO).WithMany(e => e.IFOODPEDIDOEVENTO).HasForeignKey(e => e.CODIGOPEDIDOIFOOD);
            modelBuilder.Entity<IFOODPEDIDOEVENTO>().HasOptional(e => e.CONTATOS).WithMany().HasForeignKey(e => e.CODIGOCONTATOCOLABORADOR);
            modelBuilder.Entity<IFOODPEDIDOITENS>().HasRequired(e => e.IFOODPEDIDO).WithMany(e => e.IFOODPEDIDOITENS).HasForeignKey(e => e.CODIGOPEDIDOIFOOD);
            // Self-reference for nested iFood items. IFOODPEDIDOITENS2 is the parent named by
            // CODIGOPAI, and IFOODPEDIDOITENS1 lists the children; a null CODIGOPAI marks a
            // top-level item. For example, two rows whose CODIGOPAI holds item A's key show up as
            // A.IFOODPEDIDOITENS1 with a count of 2.
            modelBuilder.Entity<IFOODPEDIDOITENS>().HasOptional(e => e.IFOODPEDIDOITENS2).WithMany(e => e.IFOODPEDIDOITENS1).HasForeignKey(e => e.CODIGOPAI);
            // The three tax situation codes of ITEMPEDIDOFISCAL are required foreign keys:
            // ICMSSITTRIBUTARIA, PISSITTRIBUTARIA and COFINSSITTRIBUTARIA. Each points at its own
            // table, whose ITEMPEDIDOFISCAL collection lists the items using that code.
            modelBuilder.Entity<ITEMPEDIDOFISCAL>().HasRequired(e => e.SITUACAOTRIBUTARIA).WithMany(e => e.ITEMPEDIDOFISCAL).HasForeignKey(e => e.ICMSSITTRIBUTARIA);
            modelBuilder.Entity<ITEMPEDIDOFISCAL>().HasRequired(e => e.SITUACAOTRIBUTARIAPIS).WithMany(e => e.ITEMPEDIDOFISCAL).HasForeignKey(e => e.PISSITTRIBUTARIA);
            modelBuilder.Entity<ITEMPEDIDOFISCAL>().HasRequired(e => e.SITUACAOTRIBUTARIACOFINS).WithMany(e => e.ITEMPEDIDOFISCAL).HasForeignKey(e => e.COFINSSITTRIBUTARIA);
            // Some foreign key properties already bear the principal's name: SITUACAOTRIBUTARIA
            // here, and later CFOP, ORIGEMMERCADORIA, PERMISSAO, NFCE, SITUACAONFCE,
            // REGIMETRIBUTARIO, VERSAOSAT, OPERADORACARTAO and CREDENCIADORACARTAO. Their
            // navigations carry a 1 suffix, because one entity can't have two members with the
            // same name.
            modelBuilder.Entity<CONFIGICMS>().HasRequired(e => e.SITUACAOTRIBUTARIA1).WithMany(e => e.CONFIGICMS).HasForeignKey(e => e.SITUACAOTRIBUTARIA);
            // A CAIXAOPERACAO must have a payment method, and through the link further down, a
            // CAIXA. PagamentoExtensions.Excluir adds a CAIXAOPERACAO only when the payment has
            // both CODIGOCAIXA and CODIGOFORMAPAGAMENTO, which matches both rules.
            modelBuilder.Entity<CAIXAOPERACAO>().HasRequired(e => e.FORMASPAGAMENTO).WithMany().HasForeignKey(e => e.CODIGOFORMAPAGAMENTO);
            // LOG refers to USUARIOS twice, once for the logged-in user (CODIGOUSUARIOLOGIN) and
            // once for the admin (CODIGOUSUARIOADMIN). With no inverse collections, each
            // relationship is given its own column, and both are required.
            modelBuilder.Entity<LOG>().HasRequired(e => e.USUARIOS).WithMany().HasForeignKey(e => e.CODIGOUSUARIOLOGIN);
            modelBuilder.Entity<LOG>().HasRequired(e => e.USUARIOS1).WithMany().HasForeignKey(e => e.CODIGOUSUARIOADMIN);
            // Two optional links from CONFIGNFCE to PRODUTOS. The PRODUTOS navigation goes with
            // PRODUTOGORJETA, and PRODUTOS1 with PRODUTOGORJETAEXCEDENTE.
            modelBuilder.Entity<CONFIGNFCE>().HasOptional(e => e.PRODUTOS).WithMany().HasForeignKey(e => e.PRODUTOGORJETA);
            modelBuilder.Entity<CONFIGNFCE>().HasOptional(e => e.PRODUTOS1).WithMany().HasForeignKey(e => e.PRODUTOGORJETAEXCEDENTE);
            modelBuilder.Entity<CONTACORRENTE>().HasRequired(e => e.CONTATOS).WithMany().HasForeignKey(e => e.CODIGOCLIENTE);
            // Self-reference between account entries. CONTACORRENTE2 is the entry named by
            // CODIGOCONTAESTORNADA, and CONTACORRENTE1 lists the entries that name this one; null
            // means it names none.
            modelBuilder.Entity<CONTACORRENTE>().HasOptional(e => e.CONTACORRENTE2).WithMany(e => e.CONTACORRENTE1).HasForeignKey(e => e.CODIGOCONTAESTORNADA);
            modelBuilder.Entity<PAGAMENTOSPREVISTOS>().HasOptional(e => e.FORMASPAGAMENTO).WithMany().HasForeignKey(e => e.CODIGOFORMAPAGAMENTO);
            modelBuilder.Entity<CONTASPAGAR>().HasOptional(e => e.CONTASBANCARIAS).WithMany(e => e.CONTASPAGAR).HasForeignKey(e => e.CODIGOCONTABANCARIA);
            // Account categories form a tree: CODIGOPAI names the parent CATEGORIACONTAS2, and
            // CATEGORIACONTAS1 holds the children. A null CODIGOPAI is a root.
            modelBuilder.Entity<CATEGORIACONTAS>().HasOptional(e => e.CATEGORIACONTAS2).WithMany(e => e.CATEGORIACONTAS1).HasForeignKey(e => e.CODIGOPAI);
            // Each ACESSO row needs both a permission (column PERMISSAO, navigation PERMISSAO1)
            // and a user (column USUARIO). USUARIOS has no collection back.
            modelBuilder.Entity<ACESSO>().HasRequired(e => e.PERMISSAO1).WithMany(e => e.ACESSO).HasForeignKey(e => e.PERMISSAO);
            modelBuilder.Entity<ACESSO>().HasRequired(e => e.USUARIOS).WithMany().HasForeignKey(e => e.USUARIO);
            modelBuilder.Entity<CAIXA>().HasRequired(e => e.USUARIOS).WithMany().HasForeignKey(e => e.CODIGOUSUARIO);
            // Every cash operation belongs to one CAIXA and is listed in caixa.CAIXAOPERACAO. The
            // CONTASPAGAR link is optional, so an operation need not come from a bill.
            modelBuilder.Entity<CAIXAOPERACAO>().HasRequired(e => e.CAIXA).WithMany(e => e.CAIXAOPERACAO).HasForeignKey(e => e.CODIGOCAIXA);
            modelBuilder.Entity<CAIXAOPERACAO>().HasOptional(e => e.CONTASPAGAR).WithMany(e => e.CAIXAOPERACAO).HasForeignKey(e => e.CODIGOCONTASPAGAR);
            // A campaign contact needs both its campaign and its contato. Each statement line
            // below belongs to one campaign contact and may also point at an order item, an order,
            // both or neither.
            modelBuilder.Entity<CAMPANHACONTATO>().HasRequired(e => e.CAMPANHA).WithMany(e => e.CAMPANHACONTATO).HasForeignKey(e => e.CODIGOCAMPANHA);
            modelBuilder.Entity<CAMPANHACONTATO>().HasRequired(e => e.CONTATOS).WithMany().HasForeignKey(e => e.CODIGOCONTATO);
            modelBuilder.Entity<CAMPANHAEXTRATO>().HasRequired(e => e.CAMPANHACONTATO).WithMany(e => e.CAMPANHAEXTRATO).HasForeignKey(e => e.CODIGOCAMPANHACONTATO);
            modelBuilder.Entity<CAMPANHAEXTRATO>().HasOptional(e => e.ITENSPEDIDO).WithMany(e => e.CAMPANHAEXTRATO).HasForeignKey(e => e.CODIGOITEMPEDIDO);
            modelBuilder.Entity<CAMPANHAEXTRATO>().HasOptional(e => e.PEDIDO).WithMany(e => e.CAMPANHAEXTRATO).HasForeignKey(e => e.CODIGOPEDIDO);
            modelBuilder.Entity<CATEGORIACONTAS>().HasOptional(e => e.GRUPODRE).WithMany(e => e.CATEGORIACONTAS).HasForeignKey(e => e.CODIGOGRUPODRE);
            modelBuilder.Entity<CONFIGICMS>().HasRequired(e => e.CFOP1).WithMany(e => e.CONFIGICMS).HasForeignKey(e => e.CFOP);
            modelBuilder.Entity<CONFIGICMS>().HasRequired(e => e.ORIGEMMERCADORIA1).WithMany(e => e.CONFIGICMS).HasForeignKey(e => e.ORIGEMMERCADORIA);
            modelBuilder.Entity<CONFIGICMS>().HasOptional(e => e.PRODUTO).WithMany().HasForeignKey(e => e.CODIGOPRODUTO);
            modelBuilder.Entity<CONFIGLOCAL>().HasOptional(e => e.COZINHAS).WithMany(e => e.CONFIGLOCAL).HasForeignKey(e => e.CODIGOCOZINHA);
            modelBuilder.Entity<CONFIGNFCE>().HasOptional(e => e.CREDENCIADORACARTAO1).WithMany(e => e.CONFIGNFCE).HasForeignKey(e => e.CREDENCIADORACARTAO);
            modelBuilder.Entity<CONFIGNFCE>().HasRequired(e => e.REGIMETRIBUTARIO1).WithMany(e => e.CONFIGNFCE).HasForeignKey(e => e.REGIMETRIBUTARIO);
            modelBuilder.Entity<CONFIGNFCE>().HasOptional(e => e.VERSAOSAT1).WithMany(e => e.CONFIGNFCE).HasForeignKey(e => e.VERSAOSAT);
            modelBuilder.Entity<CONNECTLOG>().HasOptional(e => e.USUARIOS).WithMany().HasForeignKey(e => e.CODIGOUSUARIO);
            modelBuilder.Entity<CONTACORRENTE>().HasOptional(e => e.PAGAMENTOS).WithMany().HasForeignKey(e => e.CODIGOPAGAMENTO);
            modelBuilder.Entity<CONTACORRENTE>().HasOptional(e => e.PEDIDOS).WithMany(e => e.CONTACORRENTE).HasForeignKey(e => e.CODIGOPEDIDO);
            modelBuilder.Entity<CONTACORRENTE>().HasOptional(e => e.USUARIOS).WithMany().HasForeignKey(e => e.CODIGOUSUARIO);
            // A bill must have a category, while its supplier and (above) its bank account are
            // optional.
            modelBuilder.Entity<CONTASPAGAR>().HasRequired(e => e.CATEGORIACONTAS).WithMany(e => e.CONTASPAGAR).HasForeignKey(e => e.CODIGOCATEGORIACONTAS);
            modelBuilder.Entity<CONTASPAGAR>().HasOptional(e => e.FORNECEDORES).WithMany(e => e.CONTASPAGAR).HasForeignKey(e => e.CODIGOFORNECEDOR);
            modelBuilder.Entity<CONTATOFUNCAO>().HasRequired(e => e.CONTATO).WithMany(e => e.CONTATOFUNCAO).HasForeignKey(e => e.CODIGOCONTATO);
            modelBuilder.Entity<CONTATOFUNCAO>().HasRequired(e => e.FUNCAO).WithMany(e => e.CONTATOFUNCAO).HasForeignKey(e => e.CODIGOFUNCAO);
            modelBuilder.Entity<CONTATOTAG>().HasRequired(e => e.CONTATO).WithMany(e => e.CONTATOTAG).HasForeignKey(e => e.CODIGOCONTATO);
            modelBuilder.Entity<CONTATOTAG>().HasRequired(e => e.TAG).WithMany(e => e.CONTATOTAG).HasForeignKey(e => e.CODIGOTAG);
            // Coupon schedules and coupon product details each require their coupon. Each detail
            // row also needs a PRODUTODETALHE, which has no collection back.
            modelBuilder.Entity<CUPOMAGENDA>().HasRequired(e => e.CUPOM).WithMany(e => e.CUPOMAGENDA).HasForeignKey(e => e.CODIGOCUPOM);
            modelBuilder.Entity<CUPOMPRODUTODETALHE>().HasRequired(e => e.PRODUTODETALHE).WithMany().HasForeignKey(e => e.CODIGOPRODUTODETALHE);
            modelBuilder.Entity<CUPOMPRODUTODETALHE>().HasRequired(e => e.CUPOM).WithMany(e => e.CUPOMPRODUTODETALHE).HasForeignKey(e => e.CODIGOCUPOM);
            // A stock row requires its product, and its user is optional. A stock movement below
            // may come from an order item and must name a product detail.
            modelBuilder.Entity<ESTOQUE>().HasRequired(e => e.PRODUTOS).WithMany().HasForeignKey(e => e.CODIGOPRODUTO);
            modelBuilder.Entity<ESTOQUE>().HasOptional(e => e.USUARIOS).WithMany().HasForeignKey(e => e.CODIGOUSUARIO);
            modelBuilder.Entity<ESTOQUEMOVIMENTACAO>().HasOptional(e => e.ITENSPEDIDO).WithMany(e => e.ESTOQUEMOVIMENTACAO).HasForeignKey(e => e.CODIGOITEMPEDIDO);
            modelBuilder.Entity<ESTOQUEMOVIMENTACAO>().HasRequired(e => e.PRODUTODETALHE).WithMany().HasForeignKey(e => e.CODIGOPRODUTODETALHE);
            modelBuilder.Entity<ESTOQUEMOVIMENTACAO>().HasOptional(e => e.USUARIOS).WithMany().HasForeignKey(e => e.CODIGOUSUARIO);
            modelBuilder.Entity<EVENTONFCE>().HasRequired(e => e.NFCE1).WithMany(e => e.EVENTONFCE).HasForeignKey(e => e.NFCE);
            modelBuilder.Entity<GRUPOENTREGA>().HasOptional(e => e.USUARIOS).WithMany().HasForeignKey(e => e.CODIGOUSUARIO);
            modelBuilder.Entity<HISTORICOCHAMADAS>().HasOptional(e => e.CONTATOS).WithMany().HasForeignKey(e => e.CODIGOCONTATO);
            modelBuilder.Entity<HISTORICOCHAMADAS>().HasOptional(e => e.CONTATOS1).WithMany().HasForeignKey(e => e.CODIGOCONTATO);
            modelBuilder.Entity<IFOODPEDIDOITENS>().HasOptional(e => e.ITENSPEDIDO).WithMany().HasForeignKey(e => e.CODIGOITEMPEDIDO);
            // An ITEMPEDIDOFICHA row needs an order item, a product detail and a COLABORADOR, all
            // three required. Only the item lists these rows in ITEMPEDIDOFICHA.
            modelBuilder.Entity<ITEMPEDIDOFICHA>().HasRequired(e => e.ITENSPEDIDO).WithMany(e => e.ITEMPEDIDOFICHA).HasForeignKey(e => e.CODIGOITEMPEDIDO);
            modelBuilder.Entity<ITEMPEDIDOFICHA>().HasRequired(e => e.PRODUTODETALHE).WithMany().HasForeignKey(e => e.CODIGOPRODUTODETALHE);
            modelBuilder.Entity<ITEMPEDIDOFICHA>().HasRequired(e => e.COLABORADOR).WithMany().HasForeignKey(e => e.CODIGOCOLABORADOR);
            // Every order item must name a PEDIDOORIGEM through CODIGOPEDIDOORIGEM, just as every
            // order does further down.
            modelBuilder.Entity<ITENSPEDIDO>().HasRequired(e => e.PEDIDOORIGEM).WithMany(e => e.ITENSPEDIDO).HasForeignKey(e => e.CODIGOPEDIDOORIGEM);
            modelBuilder.Entity<LOG>().HasOptional(e => e.ITENSPEDIDO).WithMany().HasForeignKey(e => e.CODIGOITEMPEDIDO);
            modelBuilder.Entity<LOG>().HasOptional(e => e.PEDIDOS).WithMany().HasForeignKey(e => e.CODIGOPEDIDO);
            modelBuilder.Entity<LOGALTERACAO>().HasOptional(e => e.USUARIOS).WithMany().HasForeignKey(e => e.CODIGOUSUARIO);
            // An NFCE requires its order through the column PEDIDO and may carry a situation
            // through SITUACAONFCE. PEDIDOS.NFCE lists the order's NFC-e rows.
            modelBuilder.Entity<NFCE>().HasRequired(e => e.PEDIDOS).WithMany(e => e.NFCE).HasForeignKey(e => e.PEDIDO);
            modelBuilder.Entity<NFCE>().HasOptional(e => e.SITUACAONFCE1).WithMany(e => e.NFCE).HasForeignKey(e => e.SITUACAONFCE);
            // An NFE must belong to an order through CODIGOPEDIDO, while an NFESOLICITACAO's order
            // and NFE are both optional.
            modelBuilder.Entity<NFE>().HasRequired(e => e.PEDIDOS).WithMany().HasForeignKey(e => e.CODIGOPEDIDO);
            modelBuilder.Entity<NFESOLICITACAO>().HasOptional(e => e.PEDIDOS).WithMany().HasForeignKey(e => e.CODIGOPEDIDO);
            modelBuilder.Entity<NFESOLICITACAO>().HasOptional(e => e.NFE).WithMany(e => e.NFESOLICITACAO).HasForeignKey(e => e.CODIGONFE);
            modelBuilder.Entity<PAGAMENTOPARCIAL>().HasRequired(e => e.ITENSPEDIDO).WithMany().HasForeignKey(e => e.CODIGOITEMPEDIDO);
            modelBuilder.Entity<PAGAMENTOPARCIAL>().HasOptional(e => e.PAGAMENTOS).WithMany().HasForeignKey(e => e.CODIGOPAGAMENTO);
            modelBuilder.Entity<PAGAMENTOSPREVISTOS>().HasOptional(e => e.PEDIDOS).WithMany().HasForeignKey(e => e.CODIGOPEDIDO);
            modelBuilder.Entity<PAGAMENTOSPREVISTOS>().HasOptional(e => e.USUARIOS).WithMany().HasForeignKey(e => e.CODIGOUSUARIO);
            modelBuilder.Entity<PAGAMENTOSPREVISTOS>().HasOptional(e => e.OPERADORACARTAO1).WithMany().HasForeignKey(e => e.OPERADORACARTAO);
            // PEDIDOCARDAPIO and PEDIDOGRUPOENTREGA each take the key of their order, so an order
            // has at most one of each. PEDIDOGRUPOENTREGA must also name a GRUPOENTREGA.
            modelBuilder.Entity<PEDIDOCARDAPIO>().HasRequired(e => e.PEDIDOS).WithOptional(e => e.PEDIDOCARDAPIO);
            modelBuilder.Entity<PEDIDOGRUPOENTREGA>().HasRequired(e => e.PEDIDOS).WithOptional(e => e.PEDIDOGRUPOENTREGA);
            modelBuilder.Entity<PEDIDOGRUPOENTREGA>().HasRequired(e => e.GRUPOENTREGA).WithMany(e => e.PEDIDOGRUPOENTREGA).HasForeignKey(e => e.CODIGOGRUPOENTREGA);
            // Every order needs a PEDIDOORIGEM. PedidoFuncoes.RetornarOrigem turns an origin code
            // into PedidoOrigens by a plain cast, so a code with no named member still converts
            // without error.
            modelBuilder.Entity<PEDIDOS>().HasRequired(e => e.PEDIDOORIGEM).WithMany(e => e.PEDIDOS).HasForeignKey(e => e.CODIGOPEDIDOORIGEM);
            modelBuilder.Entity<POS>().HasRequired(e => e.CREDENCIADORACARTAO).WithMany(e => e.POS).HasForeignKey(e => e.CODCREDENCIADORACARTAO);
            modelBuilder.Entity<PRODUTOCOMPLEMENTOETIQUETA>().HasRequired(e => e.ETIQUETAS).WithMany(e => e.PRODUTOCOMPLEMENTOETIQUETA).HasForeignKey(e => e.CODIGOETIQUETA);
            modelBuilder.Entity<PRODUTOCOMPLEMENTOETIQUETA>().HasRequired(e => e.PRODUTOS).WithMany().HasForeignKey(e => e.CODIGOPRODUTO);
            // PRODUTOFICHA links PRODUTODETALHE to itself twice. PRODUTODETALHE is the detail that
            // owns the sheet, seen from there as ITENSDAFICHA, and PRODUTODETALHEITEM is the
            // input, seen as FICHASDOINSUMO. Pairing each navigation with its inverse here stops
            // EF from guessing which collection belongs to which link.
            modelBuilder.Entity<PRODUTOFICHA>().HasRequired(e => e.PRODUTODETALHE).WithMany(e => e.ITENSDAFICHA).HasForeignKey(e => e.CODIGOPRODUTODETALHE);
            modelBuilder.Entity<PRODUTOFICHA>().HasRequired(e => e.PRODUTODETALHEITEM).WithMany(e => e.FICHASDOINSUMO).HasForeignKey(e => e.CODIGOPRODUTODETALHEITEM);
            // PRODUTOSPRECOS takes its product's key, so there is at most one price row per
            // product, and PRODUTOS has no navigation to it.
            modelBuilder.Entity<PRODUTOSPRECOS>().HasRequired(e => e.PRODUTOS).WithOptional();
            modelBuilder.Entity<PROMOCAOAGENDA>().HasRequired(e => e.PROMOCAO).WithMany(e => e.PROMOCAOAGENDA).HasForeignKey(e => e.CODIGOPROMOCAO);
            modelBuilder.Entity<PROMOCAOPRODUTODETALHE>().HasRequired(e => e.PRODUTODETALHE).WithMany().HasForeignKey(e => e.CODIGOPRODUTODETALHE);
            modelBuilder.Entity<PROMOCAOPRODUTODETALHE>().HasRequired(e => e.PROMOCAO).WithMany(e => e.PROMOCAOPRODUTODETALHE).HasForeignKey(e => e.CODIGOPROMOCAO);
            modelBuilder.Entity<SOLICEMICUPOMFISCAL>().HasRequired(e => e.PEDIDOS).WithMany().HasForeignKey(e => e.CODIGOPEDIDO);
            modelBuilder.Entity<SOLICEMICUPOMFISCAL>().HasOptional(e => e.NFCE).WithMany(e => e.SOLICEMICUPOMFISCAL).HasForeignKey(e => e.CODIGONFCE);
            // A fiscal payment request needs its order (CODPEDIDO) and its POS (CODPOS). Its
            // payments hang from it through the optional link configured further down.
            modelBuilder.Entity<SOLICPAGAMENTOFISCAL>().HasRequired(e => e.PEDIDOS).WithMany().HasForeignKey(e => e.CODPEDIDO);
            modelBuilder.Entity<SOLICPAGAMENTOFISCAL>().HasRequired(e => e.POS).WithMany(e => e.SOLICPAGAMENTOFISCAL).HasForeignKey(e => e.CODPOS);
            // A delivery fee may have CEP rows and polygon vertices, each tied to it by a required
            // CODIGOTAXAENTREGA. TaxaEntregaHelper.GetAreasMapeadas keeps only fees with at least
            // one TAXAENTREGAPOLIGONO row and orders their vertices by ORDEM.
            modelBuilder.Entity<TAXAENTREGACEP>().HasRequired(e => e.TAXAENTREGA).WithMany(e => e.TAXAENTREGACEP).HasForeignKey(e => e.CODIGOTAXAENTREGA);
            modelBuilder.Entity<TAXAENTREGAPOLIGONO>().HasRequired(e => e.TAXAENTREGA).WithMany(e => e.TAXAENTREGAPOLIGONO).HasForeignKey(e => e.CODIGOTAXAENTREGA);
            // WithRequired means every PAGAMENTOS row must name a category through
            // CODIGOCATEGORIACONTAS. PAGAMENTOS has no navigation to that category.
            modelBuilder.Entity<CATEGORIACONTAS>().HasMany(e => e.PAGAMENTOS).WithRequired().HasForeignKey(e => e.CODIGOCATEGORIACONTAS);
            modelBuilder.Entity<CLIENTEORIGEM>().HasMany(e => e.CONTATOS).WithOptional().HasForeignKey(e => e.CODIGOCLIENTEORIGEM);
            modelBuilder.Entity<COZINHAS>().HasMany(e => e.PRODUTOS).WithOptional().HasForeignKey(e => e.CODIGOCOZINHA);
            modelBuilder.Entity<CUPOM>().HasMany(e => e.PEDIDOS).WithOptional().HasForeignKey(e => e.CODIGOCUPOM);
            modelBuilder.Entity<ITEMPEDIDOTIPO>().HasMany(e => e.ITENSPEDIDO).WithOptional().HasForeignKey(e => e.CODIGOITEMPEDIDOTIPO);
            // ITEMPEDIDOTRANSF rows need their item through CODITEMPEDIDO, and only the item has a
            // navigation to them.
            modelBuilder.Entity<ITENSPEDIDO>().HasMany(e => e.ITEMPEDIDOTRANSF).WithRequired().HasForeignKey(e => e.CODITEMPEDIDO);
            // ITEMPEDIDOWIZARDOPCAO takes the key of its ITENSPEDIDO row, so an item has at most
            // one such row.
            modelBuilder.Entity<ITENSPEDIDO>().HasOptional(e => e.ITEMPEDIDOWIZARDOPCAO).WithRequired();
            // Many-to-many between order items and promotions through ITEMPEDIDOPROMOCAO.
            // CODIGOPROITEMPEDIDO holds the item key and CODIGOPROMOCAO the promotion, and the
            // table has no DbSet of its own.
            modelBuilder.Entity<ITENSPEDIDO>().HasMany(e => e.PROMOCAO).WithMany(p => p.ITENSPEDIDO)
                .Map(m => m.ToTable("ITEMPEDIDOPROMOCAO").MapLeftKey("CODIGOPROITEMPEDIDO").MapRightKey("CODIGOPROMOCAO"));
            modelBuilder.Entity<NFINFO>().HasMany(e => e.NFCE).WithOptional().HasForeignKey(e => e.CODNFINFO);
            modelBuilder.Entity<PRODUTODETALHE>().HasMany(e => e.PRODUTODETALHECOMPLEMENTOS_ProdVinculados).WithRequired().HasForeignKey(e => e.CODIGOPRODUTODETALHE);
            modelBuilder.Entity<PRODUTODETALHE>().HasMany(e => e.PRODUTODETALHECOMPLEMENTOS_ComplVinculados).WithRequired().HasForeignKey(e => e.CODIGOPRODUTODETALHE);
            // A payment may belong to a fiscal payment request through CODSOLICPAGAMENTOFISCAL,
            // which stays null otherwise.
            modelBuilder.Entity<SOLICPAGAMENTOFISCAL>().HasMany(e => e.PAGAMENTOS).WithOptional().HasForeignKey(e => e.CODSOLICPAGAMENTOFISCAL);
            // A contact may carry a delivery fee (contato.TAXAENTREGA), and a DELIVERY may name
            // one too. Both links are optional and use a column called CODIGOTAXAENTREGA.
            modelBuilder.Entity<TAXAENTREGA>().HasMany(e => e.CONTATOS).WithOptional(e => e.TAXAENTREGA).HasForeignKey(e => e.CODIGOTAXAENTREGA);
            modelBuilder.Entity<TAXAENTREGA>().HasMany(e => e.DELIVERY).WithOptional().HasForeignKey(e => e.CODIGOTAXAENTREGA);
            // DELIVERY.CODIGOTIPOENTREGA is the optional link to TIPOENTREGA.
            // TiposEntregaPedido.Delivery (1) is one value of that column.
            modelBuilder.Entity<TIPOENTREGA>().HasMany(e => e.DELIVERY).WithOptional().HasForeignKey(e => e.CODIGOTIPOENTREGA);
        }

        /// <summary>
        /// Desfaz todas as alterações pendentes do contexto.
        /// </summary>
        public static void UndoingChangesDbContextLevel(DbContext context)
        {
            // ToList takes a snapshot first, because detaching Added entries while walking the
            // live Entries() would change the set being enumerated.
            foreach (var entry in context.ChangeTracker.Entries().ToList())
                DesfazerEntrada(entry);
        }

        /// <summary>
        /// Desfaz as alterações pendentes de uma entidade.
        /// </summary>
        public static void UndoingChangesDbEntityLevel(DbContext context, object entity)
        {
            // An entity the context doesn't track comes back as a Detached entry, which matches no
            // case and is left alone.
            DesfazerEntrada(context.Entry(entity));
        }

        /// <summary>
        /// Rolls back one entry according to its state. Unchanged and Detached entries match no
        /// case and stay as they are.
        /// </summary>
        private static void DesfazerEntrada(System.Data.Entity.Infrastructure.DbEntityEntry entry)
        {
            switch (entry.State)
            {
                case EntityState.Added:
                    // An added entity was never saved, so detaching it is enough: SaveChanges will
                    // no longer insert it, though the object keeps its values.
                    entry.State = EntityState.Detached;
                    break;
                case EntityState.Modified:
                    // Restore first. Setting Unchanged makes EF accept the current values as the
                    // new originals, so without SetValues the edits would stay in the object and
                    // only stop being saved.
                    entry.CurrentValues.SetValues(entry.OriginalValues);
                    entry.State = EntityState.Unchanged;
                    break;
                case EntityState.Deleted:
                    // Reload queries the database, overwrites the entity with the stored row and
                    // leaves it Unchanged. It is the only case here that reaches the database.
                    entry.Reload();
                    break;
            }
        }

        /// <summary>
        /// One DbSet per table, named exactly as the table because pluralization is off. DbContext
        /// fills these properties when it is constructed, so they are set on any live context.
        /// </summary>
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
        /// <summary>
        /// PagamentoExtensions.Excluir adds an operation here with TIPO "E" and VALORSAIDA equal to
        /// the deleted payment's value. Nothing is written until the caller saves.
        /// </summary>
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
        /// <summary>
        /// ETIQUETASCOMPLEMENTOS and ETIQUETASOBSERVACOES have no DbSet. Their rows are reached
        /// only through ETIQUETAS.COMPLEMENTOS and ETIQUETAS.OBSERVACOES.
        /// </summary>
        public virtual DbSet<ETIQUETAS> ETIQUETAS { get; set; }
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
        /// <summary>
        /// PagamentoExtensions.Excluir queries this set for items whose CODIGOPAGAMENTO is the
        /// deleted payment and sets that column to null on each.
        /// </summary>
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
        /// <summary>
        /// PagamentoExtensions.Excluir marks a payment deleted by setting DATADELETE to the server
        /// time, rather than removing it from this set.
        /// </summary>
        public virtual DbSet<PAGAMENTOS> PAGAMENTOS { get; set; }
        public virtual DbSet<PAGAMENTOSPREVISTOS> PAGAMENTOSPREVISTOS { get; set; }
        public virtual DbSet<PAINELELETRONICO> PAINELELETRONICO { get; set; }
        public virtual DbSet<PEDIDOCARDAPIO> PEDIDOCARDAPIO { get; set; }
        public virtual DbSet<PEDIDOGRUPOENTREGA> PEDIDOGRUPOENTREGA { get; set; }
        public virtual DbSet<PEDIDOIMPRESSAO> PEDIDOIMPRESSAO { get; set; }
        public virtual DbSet<PEDIDOMESAS> PEDIDOMESAS { get; set; }
        public virtual DbSet<PEDIDOORIGEM> PEDIDOORIGEM { get; set; }
        /// <summary>
        /// PedidoFuncoes.RetornarSituacao checks DATADELETE, then DATAFECHAMENTO, then
        /// CODIGOCONTATOFIADO on these rows. So a deleted order is Excluido even when it also has a
        /// closing date.
        /// </summary>
        public virtual DbSet<PEDIDOS> PEDIDOS { get; set; }
        public virtual DbSet<PEDIDOSENHA> PEDIDOSENHA { get; set; }
        public virtual DbSet<PERMISSAO> PERMISSAO { get; set; }
        public virtual DbSet<POS> POS { get; set; }
        public virtual DbSet<PRODUTOCOMPLEMENTOETIQUETA> PRODUTOCOMPLEMENTOETIQUETA { get; set; }
        public virtual DbSet<PRODUTODETALHE> PRODUTODETALHE { get; set; }
        public virtual DbSet<PRODUTODETALHECOMPLEMENTO> PRODUTODETALHECOMPLEMENTO { get; set; }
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
        /// <summary>
        /// TaxaEntregaHelper keeps the active fees with polygons from this set in a static list.
        /// Edits made here reach it only on a call with forcarAtualizacao.
        /// </summary>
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
