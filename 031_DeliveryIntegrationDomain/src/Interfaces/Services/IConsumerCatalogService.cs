/*
 * Declares the catalog operations over PRODUTODETALHE, PRODUTOS, ETIQUETAS, PRODUTOPERSONALIZADO,
 * PRODUTOTAMANHO, PRODUTODETALHECOMPLEMENTO, COMBOITEM, COMBOITEMOPCAO, WIZARD, WIZARDOPCOES,
 * WIZARDPERGUNTAS and PRODUTODETALHEWIZARD. Most groups share one shape: list, lookup, add and
 * edit return entities, and delete takes an int id and returns a bool. Several lookups return
 * lists filtered by a parent code instead of a single entity.
 */
using DeliveryIntegration.Domain.Entities;
using System.Collections.Generic;

namespace DeliveryIntegration.Domain.Interfaces.Services
{
    public interface IConsumerCatalogService
    {
        IList<PRODUTODETALHE> ListarProdutoDetalhe();
        /// <summary>
        /// Returns one entity for the id, unlike the complement, combo and wizard lookups further
        /// down, which return lists.
        /// </summary>
        PRODUTODETALHE ListarProdutoDetalhePeloId(int id);
        /// <summary>
        /// Add and edit return a PRODUTODETALHE rather than void, so the caller gets an entity back
        /// from the call.
        /// </summary>
        PRODUTODETALHE AdicionarProdutoDetalhe(PRODUTODETALHE produto);
        PRODUTODETALHE EditarProdutoDetalhe(PRODUTODETALHE produto);
        /// <summary>
        /// Delete reports its outcome only through the bool result, not by returning the entity.
        /// </summary>
        bool ExcluirProdutoDetalhe(int id);

        /// <summary>
        /// This is the only list method with a parameter; exibirExcluidos defaults to false, so a
        /// call with no argument passes false.
        /// </summary>
        IList<PRODUTOS> ListarProdutos(bool exibirExcluidos = false);
        PRODUTOS ListarProdutosPeloId(int id);
        PRODUTOS AdicionarProdutos(PRODUTOS produto);
        PRODUTOS EditarProdutos(PRODUTOS produto);
        bool ExcluirProdutos(int id);

        IList<ETIQUETAS> ListarEtiqueta();
        ETIQUETAS ListarEtiquetaPeloId(int id);
        ETIQUETAS AdicionarEtiqueta(ETIQUETAS etiquetas);
        ETIQUETAS EditarEtiqueta(ETIQUETAS etiquetas);
        bool ExcluirEtiqueta(int id);

        IList<PRODUTOPERSONALIZADO> ListarProdutoPersonalizado();
        PRODUTOPERSONALIZADO ListarProdutoPersonalizadoPeloId(int id);
        PRODUTOPERSONALIZADO AdicionarProdutoPersonalizado(PRODUTOPERSONALIZADO tipoPersonalizado);
        PRODUTOPERSONALIZADO EditarProdutoPersonalizado(PRODUTOPERSONALIZADO tipoPersonalizado);
        bool ExcluirProdutoPersonalizado(int id);

        IList<PRODUTOTAMANHO> ListarProdutoTamanho();
        PRODUTOTAMANHO ListarProdutoTamanhoPeloId(int id);
        PRODUTOTAMANHO AdicionarProdutoTamanho(PRODUTOTAMANHO tamanhoTipo);
        PRODUTOTAMANHO EditarProdutoTamanho(PRODUTOTAMANHO tamanhoTipo);
        bool ExcluirProdutoTamanho(int id);

        IList<PRODUTODETALHECOMPLEMENTO> ListarProdutoDetalheComplemento();
        /// <summary>
        /// Filters by a PRODUTODETALHE code and returns a list; this group has no single-item
        /// lookup by its own id.
        /// </summary>
        IList<PRODUTODETALHECOMPLEMENTO> ListarProdutoDetalheComplementoPeloCodigoProdutoDetalhe(int id);
        /// <summary>
        /// The parameter name tamanhoTipo matches the size group's, but it carries a
        /// PRODUTODETALHECOMPLEMENTO.
        /// </summary>
        PRODUTODETALHECOMPLEMENTO AdicionarProdutoDetalheComplemento(PRODUTODETALHECOMPLEMENTO tamanhoTipo);
        PRODUTODETALHECOMPLEMENTO EditarProdutoDetalheComplemento(PRODUTODETALHECOMPLEMENTO tamanhoTipo);
        bool ExcluirProdutoDetalheComplemento(int id);

        IList<COMBOITEM> ListarComboItem();
        /// <summary>
        /// Returns every COMBOITEM for one codigoProdutoDetalhe, so callers must handle zero or
        /// several results.
        /// </summary>
        IList<COMBOITEM> ListarComboItemPeloCodigoProdutoDetalhe(int codigoProdutoDetalhe);
        COMBOITEM AdicionarComboItem(COMBOITEM comboItem);
        COMBOITEM EditarComboItem(COMBOITEM comboItem);
        bool ExcluirComboItem(int id);

        IList<COMBOITEMOPCAO> ListarComboItemOpcao();
        /// <summary>
        /// Despite the PeloId name, this takes codigoComboItem and returns a list of
        /// COMBOITEMOPCAO.
        /// </summary>
        IList<COMBOITEMOPCAO> ListarComboItemOpcaoPeloId(int codigoComboItem);
        COMBOITEMOPCAO AdicionarComboItemOpcao(COMBOITEMOPCAO comboItem);
        COMBOITEMOPCAO EditarComboItemOpcao(COMBOITEMOPCAO comboItem);
        bool ExcluirComboItemOpcao(int id);

        IList<WIZARD> ListarWizard();
        /// <summary>
        /// Returns IList&lt;WIZARD&gt; rather than a single WIZARD, like ListarWizardOpcoesPeloId
        /// below.
        /// </summary>
        IList<WIZARD> ListarWizardPeloId(int codigo);
        IList<WIZARD> ListarWizardPeloProdutoDetalhe(int codigoProdutoDetalhe);
        WIZARD AdicionarWizard(WIZARD wizard);
        WIZARD EditarWizard(WIZARD wizard);
        bool ExcluirWizard(int id);

        IList<WIZARDOPCOES> ListarWizardOpcoes();
        IList<WIZARDOPCOES> ListarWizardOpcoesPeloId(int codigo);
        /// <summary>
        /// Filters options by the WIZARDPERGUNTAS code they belong to.
        /// </summary>
        IList<WIZARDOPCOES> ListarWizardOpcoesPeloWizardPergunta(int codigoWizardPergunta);
        WIZARDOPCOES AdicionarWizardOpcoes(WIZARDOPCOES wizardOpcoes);
        WIZARDOPCOES EditarWizardOpcoes(WIZARDOPCOES wizardOpcoes);
        bool ExcluirWizardOpcoes(int id);

        IList<WIZARDPERGUNTAS> ListarWizardPerguntas();
        WIZARDPERGUNTAS ListarWizardPerguntasPeloId(int codigo);
        WIZARDPERGUNTAS AdicionarWizardPerguntas(WIZARDPERGUNTAS wizardPerguntas);
        WIZARDPERGUNTAS EditarWizardPerguntas(WIZARDPERGUNTAS wizardPerguntas);
        bool ExcluirWizardPerguntas(int id);

        /// <summary>
        /// This group has add, edit, delete and a full listing, but no lookup by id or by product
        /// detail.
        /// </summary>
        PRODUTODETALHEWIZARD AdicionarProdutoDetalheWizard(PRODUTODETALHEWIZARD produtodetalhewizard);
        PRODUTODETALHEWIZARD EditarProdutoDetalheWizard(PRODUTODETALHEWIZARD produtodetalhewizard);
        bool ExcluirProdutoDetalheWizard(int id);
        IList<PRODUTODETALHEWIZARD> ListarProdutoDetalheWizard();
    }
}
