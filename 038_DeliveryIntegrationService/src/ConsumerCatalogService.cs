/*
 * Reads and writes catalog data (combo items and their options, tags, products, product details
 * and complements, size and custom-product records, and question wizards), each through a
 * repository field inherited from BaseConsumerCatalogService. Most Adicionar methods work as
 * upserts: they truncate text fields, look for a stored row by GUID or by a natural key, insert
 * when none is found, and otherwise copy the stored CODIGO, and usually DATAINSERT, onto the
 * incoming object before passing it to the matching Editar method. Most Editar methods stamp
 * DATAUPDATE with DateTime.Now and call AddOrUpdate. Excluir methods delete by id, and Listar
 * methods turn repository queries into lists. Two paths reach across entities: AdicionarProdutos
 * falls back to a case-insensitive name match when no GUID matches, and AdicionarWizard upserts
 * the detail's PRODUTODETALHEWIZARD header before inserting a new wizard.
 */
using Consumer.CommonObjects.Logging;
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Interfaces;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace DeliveryIntegration.Service
{
	/// <summary>
	/// Declares no fields of its own; every repository used here is inherited from the base class,
	/// which receives the logger and repository factory through the constructor.
	/// </summary>
	public class ConsumerCatalogService : BaseConsumerCatalogService, IConsumerCatalogService
	{
		/// <summary>
		/// Upserts by CODIGOGUID. Example: an item whose GUID is already stored with CODIGO 12
		/// leaves with CODIGO 12 and the stored DATAINSERT, so EditarComboItem hands AddOrUpdate
		/// row 12 rather than a new row; an unknown GUID gets DATAINSERT set to now and is
		/// inserted.
		/// </summary>
		public COMBOITEM AdicionarComboItem(COMBOITEM comboItem)
		{
			// Truncate(255) runs before both branches, so the insert and the edit path store the
			// same shortened name.
			comboItem.NOME = comboItem.NOME.Truncate(255);
			var comboItemSaved = _comboItemRepositorio.Search(c => c.CODIGOGUID.Equals(comboItem.CODIGOGUID));

			if (comboItemSaved.IsNull())
			{
				comboItem.DATAINSERT = DateTime.Now;
				return _comboItemRepositorio.Insert(comboItem);
			}
			else
			{
				// Keeping the stored DATAINSERT stops the edit from replacing the creation time
				// with whatever the caller sent.
				comboItem.CODIGO = comboItemSaved.CODIGO;
				comboItem.DATAINSERT = comboItemSaved.DATAINSERT;
				return EditarComboItem(comboItem);
			}
		}
		/// <summary>
		/// Only DATAUPDATE is set here; CODIGO, DATAINSERT and every other field go to AddOrUpdate
		/// as the caller left them, so a direct call must already carry the right CODIGO.
		/// </summary>
		public COMBOITEM EditarComboItem(COMBOITEM comboItem)
		{
			comboItem.DATAUPDATE = DateTime.Now;
			return _comboItemRepositorio.AddOrUpdate(comboItem);
		}

		public Boolean ExcluirComboItem(int id)
		{
			// The bool returned is the Result of whatever Delete gives back for this id, so
			// success is decided by the repository.
			var comboItem = _comboItemRepositorio.Delete(id);
			return comboItem.Result;
		}
		public IList<COMBOITEM> ListarComboItem()
		{
			// The CODIGO > 0 filter leaves out rows with zero or negative keys, and ToList runs
			// the query here instead of in the caller.
			var result = _comboItemRepositorio.SearchAll(pd => pd.CODIGO > 0);
			return result.ToList();
		}

		public IList<COMBOITEM> ListarComboItemPeloCodigoProdutoDetalhe(int codigoProdutoDetalhe)
		{
			var result = _comboItemRepositorio.SearchAll(pd => pd.CODIGOPRODUTODETALHE == codigoProdutoDetalhe);
			return result.ToList();
		}



		public COMBOITEMOPCAO AdicionarComboItemOpcao(COMBOITEMOPCAO comboItemOpcao)
		{
			// CODIGO is copied from the found row, as in the other upserts, so the edit
			// updates the stored row.
			var comboItemOpcaoSaved = _comboItemOpcaoRepositorio.Search(c => c.CODIGOGUID.Equals(comboItemOpcao.CODIGOGUID));
			if (comboItemOpcaoSaved.IsNull())
			{
				comboItemOpcao.DATAINSERT = DateTime.Now;
				return _comboItemOpcaoRepositorio.Insert(comboItemOpcao);
			}
			else
			{
				// CODIGO and DATAINSERT are carried over from the stored row.
				comboItemOpcao.CODIGO = comboItemOpcaoSaved.CODIGO;
				comboItemOpcao.DATAINSERT = comboItemOpcaoSaved.DATAINSERT;
				return EditarComboItemOpcao(comboItemOpcao);
			}
		}
		public COMBOITEMOPCAO EditarComboItemOpcao(COMBOITEMOPCAO comboItemOpcao)
		{
			comboItemOpcao.DATAUPDATE = DateTime.Now;
			return _comboItemOpcaoRepositorio.AddOrUpdate(comboItemOpcao);
		}

		public Boolean ExcluirComboItemOpcao(int id)
		{
			var comboItemOpcao = _comboItemOpcaoRepositorio.Delete(id);
			return comboItemOpcao.Result;
		}

		public IList<COMBOITEMOPCAO> ListarComboItemOpcao()
		{
			// Filters on the parent key CODIGOCOMBOITEM rather than CODIGO, so options not linked
			// to a combo item (key 0 or below) are left out.
			var result = _comboItemOpcaoRepositorio.SearchAll(pd => pd.CODIGOCOMBOITEM > 0);
			return result.ToList();
		}

		/// <summary>
		/// The argument is matched against CODIGOCOMBOITEM, so this returns all options of one
		/// combo item, not one option by its own CODIGO.
		/// </summary>
		public IList<COMBOITEMOPCAO> ListarComboItemOpcaoPeloId(int codigoComboItem)
		{
			var result = _comboItemOpcaoRepositorio.SearchAll(pd => pd.CODIGOCOMBOITEM == codigoComboItem);
			return result.ToList();
		}


		/// <summary>
		/// Same GUID upsert as combo items, but no timestamps are set and only CODIGO is carried
		/// over on the edit path, so DATAINSERT is whatever the caller sent.
		/// </summary>
		public ETIQUETAS AdicionarEtiqueta(ETIQUETAS etiquetas)
		{
			etiquetas.DESCRICAO = etiquetas.DESCRICAO.Truncate(50);
			var etiquetasSaved = _etiquetasRepositorio.Search(c => c.CODIGOGUID.Equals(etiquetas.CODIGOGUID));

			if (etiquetasSaved.IsNull())
			{
				return _etiquetasRepositorio.Insert(etiquetas);
			}
			else
			{
				etiquetas.CODIGO = etiquetasSaved.CODIGO;
				return EditarEtiqueta(etiquetas);
			}
		}
		public ETIQUETAS EditarEtiqueta(ETIQUETAS etiquetas)
		{
			return _etiquetasRepositorio.AddOrUpdate(etiquetas);
		}

		public Boolean ExcluirEtiqueta(int id)
		{
			var etiquetas = _etiquetasRepositorio.Delete(id);
			return etiquetas.Result;
		}
		public ETIQUETAS ListarEtiquetaPeloId(int id)
		{
			// Returns a single tag found by CODIGO through Search, not a list.
			return _etiquetasRepositorio.Search(pd => pd.CODIGO == id);
		}
		public IList<ETIQUETAS> ListarEtiqueta()
		{
			// SelectAll applies no filter, unlike most Listar methods here, which require CODIGO >
			// 0.
			var result = _etiquetasRepositorio.SelectAll();
			return result.ToList();
		}


		/// <summary>
		/// Product upsert with two lookups: first by CODIGOGUID, then, when that finds nothing, by
		/// name within the same product type and tag. Example: an incoming "Pizza" with a new GUID,
		/// type 2 and tag 7 takes the CODIGO of an active stored "PIZZA" of type 2 and tag 7 and is
		/// edited onto it instead of becoming a second product.
		/// </summary>
		public PRODUTOS AdicionarProdutos(PRODUTOS produto)
		{
			produto.NOME = produto.NOME.Truncate(100);
			produto.DESCRICAO = produto.DESCRICAO.Truncate(500);
			produto.MODOPREPARO = produto.MODOPREPARO.Truncate(5000);

			// A product sent without DESCONTINUADO is stored as "N", the value ListarProdutos
			// requires by default; otherwise the row would drop out of default listings and out of
			// the name-duplicate search.
			if (produto.DESCONTINUADO.IsNull())
			{
				produto.DESCONTINUADO = "N";
			}

			var produtoSaved = _produtoRepositorio.Search(c => c.CODIGOGUID == produto.CODIGOGUID);


			if (produtoSaved.IsNull())
			{
				//Caso o codigo integração seja diferente verifica se o codigo guid já existe
				produtoSaved = RetornaProdutoNomeDuplicado(produto.NOME, produto.CODIGOPRODUTOTIPO, produto.CODIGOETIQUETA);
			}

			// Reached with a GUID match, a name match, or neither; only when both lookups came
			// back empty is a new row inserted.
			if (produtoSaved.IsNull())
			{
				return _produtoRepositorio.Insert(produto);
			}
			else
			{
				// Only CODIGO is taken from the stored row; DATAINSERT is not carried over on this
				// path.
				produto.CODIGO = produtoSaved.CODIGO;
				return EditarProdutos(produto);
			}
		}
		/// <summary>
		/// Loads the default product list (DESCONTINUADO "N") and filters it in memory: the row
		/// must differ from codigoProduto, have a tag whose DATADELETE is null, share the product
		/// type, share the tag when codigoCategoria is positive, and have the same name ignoring
		/// case. Example: codigoCategoria 0 drops the tag condition, and a null codigoProduto, as
		/// AdicionarProdutos passes, excludes no row, since every listed row has CODIGO &gt; 0. The
		/// first match is returned, or null when none matches.
		/// </summary>
		private PRODUTOS RetornaProdutoNomeDuplicado(string nome, Int32? codigoProdutoTipo, int codigoCategoria, Int32? codigoProduto = null)
		{
			/* Caso seja o mesmo nome mas com o codigo GUID diferente, verifica se o nome do produto já existe
			 * Caso for atualiza os dados do produto */
			var produtoNomeDuplicado = ListarProdutos().Where(p => p.CODIGO != codigoProduto)
													   .Where(p => p.ETIQUETAS.DATADELETE == null
															&& p.DESCONTINUADO != "S"
															&& p.CODIGOPRODUTOTIPO == codigoProdutoTipo
															&& (codigoCategoria > 0 ? p.CODIGOETIQUETA == codigoCategoria : true)
															&& p.NOME.ToLower() == nome.ToLower()).FirstOrDefault();
			return produtoNomeDuplicado;
		}

		public PRODUTOS EditarProdutos(PRODUTOS produto)
		{
			// Unlike most Editar methods, sets no DATAUPDATE; the object goes to AddOrUpdate as
			// received.
			return _produtoRepositorio.AddOrUpdate(produto);
		}

		public Boolean ExcluirProdutos(int id)
		{
			var produtos = _produtoRepositorio.Delete(id);
			return produtos.Result;
		}
		/// <summary>
		/// With exibirExcluidos true every product with a positive CODIGO is returned; the default
		/// returns only rows whose DESCONTINUADO is exactly "N", so "S", null or any other value is
		/// hidden.
		/// </summary>
		public IList<PRODUTOS> ListarProdutos(Boolean exibirExcluidos = false)
		{
			if (exibirExcluidos)
			{
				var result = _produtoRepositorio.SearchAll(pd => pd.CODIGO > 0);
				return result.ToList();
			}

			else
			{
				var result = _produtoRepositorio.SearchAll(pd => pd.CODIGO > 0 && pd.DESCONTINUADO == "N");
				return result.ToList();
			}
		}

		public PRODUTOS ListarProdutosPeloId(int id)
		{
			return _produtoRepositorio.Search(pd => pd.CODIGO == id);
		}

		public PRODUTODETALHE AdicionarProdutoDetalhe(PRODUTODETALHE produto)
		{
			//caso não haja uma delivery integração para splitar, insere que é compatível com todos
			produto.DESKTOP = true;
			// DESKTOP and MELDANIA are forced to true on every call, so values sent by the caller
			// for these flags are discarded on both the insert and the edit path.
			produto.MELDANIA = true;
			produto.CODIGOBARRA = produto.CODIGOBARRA.Truncate(14);

			var produtoSaved = _produtoDetalheRepositorio.Search(c => c.CODIGOGUID.Equals(produto.CODIGOGUID));

			if (produtoSaved.IsNull())
			{
				return _produtoDetalheRepositorio.Insert(produto);
			}
			else
			{
				produto.CODIGO = produtoSaved.CODIGO;
				produto.DATAINSERT = produtoSaved.DATAINSERT;
				return EditarProdutoDetalhe(produto);
			}
		}
		public PRODUTODETALHE EditarProdutoDetalhe(PRODUTODETALHE produto)
		{
			produto.DATAUPDATE = DateTime.Now;
			return _produtoDetalheRepositorio.AddOrUpdate(produto);
		}

		public Boolean ExcluirProdutoDetalhe(int id)
		{
			var produtos = _produtoDetalheRepositorio.Delete(id);
			return produtos.Result;
		}
		public PRODUTODETALHE ListarProdutoDetalhePeloId(int id)
		{
			return _produtoDetalheRepositorio.Search(pd => pd.CODIGO == id);
		}
		public IList<PRODUTODETALHE> ListarProdutoDetalhe()
		{
			var result = _produtoDetalheRepositorio.SearchAll(pd => pd.CODIGO > 0);
			return result.ToList();
		}

		/// <summary>
		/// Upserts by the pair CODIGOPRODUTODETALHE and CODIGOPRODUTODETALHECOMPLEMENTO instead of
		/// a GUID, so sending the same pair twice reaches the stored row the second time. No
		/// timestamps are set on either path.
		/// </summary>
		public PRODUTODETALHECOMPLEMENTO AdicionarProdutoDetalheComplemento(PRODUTODETALHECOMPLEMENTO complemento)
		{
			var complementoSaved = _produtoDetalheComplementoRepositorio.Search(c =>
			c.CODIGOPRODUTODETALHE.Equals(complemento.CODIGOPRODUTODETALHE)
			&&
			c.CODIGOPRODUTODETALHECOMPLEMENTO.Equals(complemento.CODIGOPRODUTODETALHECOMPLEMENTO));

			if (complementoSaved.IsNull())
			{
				return _produtoDetalheComplementoRepositorio.Insert(complemento);
			}
			else
			{
				complemento.CODIGO = complementoSaved.CODIGO;
				return EditarProdutoDetalheComplemento(complemento);
			}
		}
		public PRODUTODETALHECOMPLEMENTO EditarProdutoDetalheComplemento(PRODUTODETALHECOMPLEMENTO complemento)
		{
			return _produtoDetalheComplementoRepositorio.AddOrUpdate(complemento);
		}

		public Boolean ExcluirProdutoDetalheComplemento(int id)
		{
			var complemento = _produtoDetalheComplementoRepositorio.Delete(id);
			return complemento.Result;
		}
		public IList<PRODUTODETALHECOMPLEMENTO> ListarProdutoDetalheComplemento()
		{
			var result = _produtoDetalheComplementoRepositorio.SelectAll();
			return result.ToList();
		}
		public IList<PRODUTODETALHECOMPLEMENTO> ListarProdutoDetalheComplementoPeloCodigoProdutoDetalhe(int codigoProdutoDetalhe)
		{
			// Filters by the owning detail key, returning every complement attached to one product
			// detail.
			var result = _produtoDetalheComplementoRepositorio.SearchAll(pdc => pdc.CODIGOPRODUTODETALHE.Equals(codigoProdutoDetalhe));
			return result.ToList();
		}


		/// <summary>
		/// Keyed by CODIGOPRODUTODETALHE, so every call for the same product detail reaches the
		/// same stored row. STATUS is forced to 1 and TITULO to the fixed "Perguntas" on every
		/// call, overwriting caller values; AdicionarWizard relies on this to set STATUS for a
		/// detail.
		/// </summary>
		public PRODUTODETALHEWIZARD AdicionarProdutoDetalheWizard(PRODUTODETALHEWIZARD produtodetalhewizard)
		{
			produtodetalhewizard.STATUS = 1;
			produtodetalhewizard.TITULO = "Perguntas";
			produtodetalhewizard.TITULO = produtodetalhewizard.TITULO.Truncate(60);
			var produtodetalhewizardSaved = _produtoDetalheWizardRepositorio.Search(c => c.CODIGOPRODUTODETALHE.Equals(produtodetalhewizard.CODIGOPRODUTODETALHE));

			if (produtodetalhewizardSaved.IsNull())
			{
				produtodetalhewizard.DATAINSERT = DateTime.Now;
				return _produtoDetalheWizardRepositorio.Insert(produtodetalhewizard);
			}
			else
			{
				produtodetalhewizard.CODIGOPRODUTODETALHE = produtodetalhewizardSaved.CODIGOPRODUTODETALHE;
				// The stored DATAINSERT is kept, so repeated calls from AdicionarWizard for one
				// detail do not reset its creation time.
				produtodetalhewizard.DATAINSERT = produtodetalhewizardSaved.DATAINSERT;
				return EditarProdutoDetalheWizard(produtodetalhewizard);
			}
		}
		public PRODUTODETALHEWIZARD EditarProdutoDetalheWizard(PRODUTODETALHEWIZARD produtodetalhewizard)
		{
			produtodetalhewizard.DATAUPDATE = DateTime.Now;
			return _produtoDetalheWizardRepositorio.AddOrUpdate(produtodetalhewizard);
		}

		public Boolean ExcluirProdutoDetalheWizard(int id)
		{
			var produtodetalhewizard = _produtoDetalheWizardRepositorio.Delete(id);
			return produtodetalhewizard.Result;
		}
		public IList<PRODUTODETALHEWIZARD> ListarProdutoDetalheWizard()
		{
			// Filters on the detail key rather than CODIGO, leaving out headers not linked to a
			// product detail.
			var result = _produtoDetalheWizardRepositorio.SearchAll(pd => pd.CODIGOPRODUTODETALHE > 0);
			return result.ToList();
		}



		/// <summary>
		/// GUID upsert for custom-product records with Truncate(30) on DESCRICAO; the edit path
		/// keeps the stored CODIGO and DATAINSERT.
		/// </summary>
		public PRODUTOPERSONALIZADO AdicionarProdutoPersonalizado(PRODUTOPERSONALIZADO tipoPersonalizado)
		{
			tipoPersonalizado.DESCRICAO = tipoPersonalizado.DESCRICAO.Truncate(30);
			var tipoPersonalizadoSaved = _produtoPersonalizadoRepositorio.Search(c => c.CODIGOGUID.Equals(tipoPersonalizado.CODIGOGUID));

			if (tipoPersonalizadoSaved.IsNull())
			{
				tipoPersonalizado.DATAINSERT = DateTime.Now;
				return _produtoPersonalizadoRepositorio.Insert(tipoPersonalizado);
			}
			else
			{
				tipoPersonalizado.CODIGO = tipoPersonalizadoSaved.CODIGO;
				tipoPersonalizado.DATAINSERT = tipoPersonalizadoSaved.DATAINSERT;
				return EditarProdutoPersonalizado(tipoPersonalizado);
			}
		}
		public PRODUTOPERSONALIZADO EditarProdutoPersonalizado(PRODUTOPERSONALIZADO tipoPersonalizado)
		{
			tipoPersonalizado.DATAUPDATE = DateTime.Now;
			return _produtoPersonalizadoRepositorio.AddOrUpdate(tipoPersonalizado);
		}

		public Boolean ExcluirProdutoPersonalizado(int id)
		{
			var tipoPersonalizado = _produtoPersonalizadoRepositorio.Delete(id);
			return tipoPersonalizado.Result;
		}
		public PRODUTOPERSONALIZADO ListarProdutoPersonalizadoPeloId(int id)
		{
			return _produtoPersonalizadoRepositorio.Search(pd => pd.CODIGO == id);
		}
		public IList<PRODUTOPERSONALIZADO> ListarProdutoPersonalizado()
		{
			var result = _produtoPersonalizadoRepositorio.SearchAll(pd => pd.CODIGO > 0);
			return result.ToList();
		}

		/// <summary>
		/// Only forwards the logger and repository factory to the base class, which holds every
		/// repository field used in this class.
		/// </summary>
		public ConsumerCatalogService(ILogger logger, IDHRepositoryFactory repFactory)
			: base(logger, repFactory)
		{

		}
		/// <summary>
		/// Truncate(30) is applied to both DESCRICAO and SIGLA before the GUID lookup. The insert
		/// path leaves DATAINSERT as sent, while the edit path copies it from the stored row.
		/// </summary>
		public PRODUTOTAMANHO AdicionarProdutoTamanho(PRODUTOTAMANHO tamanhoTipo)
		{
			tamanhoTipo.DESCRICAO = tamanhoTipo.DESCRICAO.Truncate(30);
			tamanhoTipo.SIGLA = tamanhoTipo.SIGLA.Truncate(30);

			var tamanhoTipoSaved = _produtoTamanhoRepositorio.Search(c => c.CODIGOGUID.Equals(tamanhoTipo.CODIGOGUID));

			if (tamanhoTipoSaved.IsNull())
			{
				return _produtoTamanhoRepositorio.Insert(tamanhoTipo);
			}
			else
			{
				tamanhoTipo.CODIGO = tamanhoTipoSaved.CODIGO;
				tamanhoTipo.DATAINSERT = tamanhoTipoSaved.DATAINSERT;
				return EditarProdutoTamanho(tamanhoTipo);
			}
		}
		public PRODUTOTAMANHO EditarProdutoTamanho(PRODUTOTAMANHO tamanhoTipo)
		{
			tamanhoTipo.DATAUPDATE = DateTime.Now;
			return _produtoTamanhoRepositorio.AddOrUpdate(tamanhoTipo);
		}

		public Boolean ExcluirProdutoTamanho(int id)
		{
			var tamanhoTipo = _produtoTamanhoRepositorio.Delete(id);
			return tamanhoTipo.Result;
		}

		public IList<PRODUTOTAMANHO> ListarProdutoTamanho()
		{
			var result = _produtoTamanhoRepositorio.SearchAll(pd => pd.CODIGO > 0);
			return result.ToList();
		}
		public PRODUTOTAMANHO ListarProdutoTamanhoPeloId(int id)
		{
			return _produtoTamanhoRepositorio.Search(pd => pd.CODIGO == id);
		}

		/// <summary>
		/// Método que adiciona um WIZARD
		/// </summary>
		/// <param name="wizard"></param>
		/// <returns></returns>
		public WIZARD AdicionarWizard(WIZARD wizard)
		{
			// Looks up by the pair CODIGOWIZARDPERGUNTA and CODIGOPRODUTODETALHE, so a repeated
			// question and detail pair goes to the edit path instead of adding a row.
			var wizardSaved = _wizardRepositorio.Search(c => c.CODIGOWIZARDPERGUNTA.Equals(wizard.CODIGOWIZARDPERGUNTA)
																  && c.CODIGOPRODUTODETALHE.Equals(wizard.CODIGOPRODUTODETALHE));

			if (wizardSaved.IsNull())
			{
				//atualiza a coluna status do ProdutoDetalheWizard para que a wizard seja liberada na consulta para o PDV
				AdicionarProdutoDetalheWizard(new PRODUTODETALHEWIZARD() { CODIGOPRODUTODETALHE = wizard.CODIGOPRODUTODETALHE });

				// The header upsert above runs first; if it throws, the wizard row is not
				// inserted. Only new pairs touch the header, while the edit path below leaves
				// PRODUTODETALHEWIZARD unchanged.
				wizard.DATAINSERT = DateTime.Now;
				return _wizardRepositorio.Insert(wizard);
			}
			else
			{
				wizard.CODIGO = wizardSaved.CODIGO;
				wizard.DATAINSERT = wizardSaved.DATAINSERT;
				return EditarWizard(wizard);
			}
		}

		//<summary>
		/// Método que edita um WIZARD
		/// </summary>
		/// <param name="wizard"></param>
		/// <returns></returns>
		public WIZARD EditarWizard(WIZARD wizard)
		{
			wizard.DATAUPDATE = DateTime.Now;
			return _wizardRepositorio.AddOrUpdate(wizard);
		}
		//<summary>
		/// Método que exclui um WIZARD pelo Id
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public Boolean ExcluirWizard(int id)
		{
			var wizard = _wizardRepositorio.Delete(id);
			return wizard.Result;
		}

		//<summary>
		/// Método que lista um Wizard
		/// </summary>
		/// <returns></returns>
		public IList<WIZARD> ListarWizard()
		{
			var result = _wizardRepositorio.SearchAll(pd => pd.CODIGO > 0);
			return result.ToList();
		}

		//<summary>
		/// Método que lista um WIZARD pelo Id
		/// </summary>
		/// <param name="codigo"></param>
		/// <returns></returns>
		public IList<WIZARD> ListarWizardPeloId(int codigo)
		{
			// Matches CODIGO exactly but returns a list, so callers take the row from the list.
			var result = _wizardRepositorio.SearchAll(pd => pd.CODIGO.Equals(codigo));
			return result.ToList();
		}

		//<summary>
		/// Método que lista um WIZARD pelo codigo produto detalhe
		/// </summary>
		/// <param name="codigoProdutoDetalhe"></param>
		/// <returns></returns>
		public IList<WIZARD> ListarWizardPeloProdutoDetalhe(int codigoProdutoDetalhe)
		{
			// Calls ListarWizard, which loads every wizard with a positive CODIGO, and filters by
			// detail in memory, so the work grows with the whole wizard table rather than with one
			// detail's rows.
			return ListarWizard().Where(w => w.CODIGOPRODUTODETALHE.Equals(codigoProdutoDetalhe)).ToList();
		}


		/// <summary>
		/// Método que adiciona um WIZARDOPCOES
		/// </summary>
		/// <param name="wizardOpcoes"></param>
		/// <returns></returns>
		public WIZARDOPCOES AdicionarWizardOpcoes(WIZARDOPCOES wizardOpcoes)
		{
			// Each text field gets its own Truncate limit (40, 40 and 255) before the lookup, so
			// both branches store shortened values.
			wizardOpcoes.OBSERVACAO = wizardOpcoes.OBSERVACAO.Truncate(40);
			wizardOpcoes.OBSERVACAOCUPOM = wizardOpcoes.OBSERVACAOCUPOM.Truncate(40);
			wizardOpcoes.DESCRICAO = wizardOpcoes.DESCRICAO.Truncate(255);

			// Matches on CODIGO or CODIGOGUID, so either key alone leads to the edit path.
			// Example: an option sent with the stored CODIGO 5 but a new GUID edits row 5, and the
			// object passed to AddOrUpdate keeps the new GUID.
			var wizardOpcoesSaved = _wizardOpcoesRepositorio.Search(c => c.CODIGO.Equals(wizardOpcoes.CODIGO) || c.CODIGOGUID.Equals(wizardOpcoes.CODIGOGUID));

			if (wizardOpcoesSaved.IsNull())
			{
				wizardOpcoes.DATAINSERT = DateTime.Now;
				return _wizardOpcoesRepositorio.Insert(wizardOpcoes);
			}
			else
			{
				wizardOpcoes.CODIGO = wizardOpcoesSaved.CODIGO;
				wizardOpcoes.DATAINSERT = wizardOpcoesSaved.DATAINSERT;
				return EditarWizardOpcoes(wizardOpcoes);
			}
		}

		//<summary>
		/// Método que edita um WIZARDOPCOES
		/// </summary>
		/// <param name="wizardOpcoes"></param>
		/// <returns></returns>
		public WIZARDOPCOES EditarWizardOpcoes(WIZARDOPCOES wizardOpcoes)
		{
			wizardOpcoes.DATAUPDATE = DateTime.Now;
			return _wizardOpcoesRepositorio.AddOrUpdate(wizardOpcoes);
		}

		//<summary>
		/// Método que exclui um WIZARDOPCOES pelo Id
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public Boolean ExcluirWizardOpcoes(int id)
		{
			var wizardOpcoes = _wizardOpcoesRepositorio.Delete(id);
			return wizardOpcoes.Result;
		}

		//<summary>
		/// Método que lista um WIZARDOPCOES
		/// </summary>
		/// <returns></returns>
		public IList<WIZARDOPCOES> ListarWizardOpcoes()
		{
			var result = _wizardOpcoesRepositorio.SearchAll(pd => pd.CODIGO > 0);
			return result.ToList();
		}

		//<summary>
		/// Método que lista um WIZARDOPCOES pelo Id
		/// </summary>
		/// <param name="codigo"></param>
		/// <returns></returns>
		public IList<WIZARDOPCOES> ListarWizardOpcoesPeloId(int codigo)
		{
			var result = _wizardOpcoesRepositorio.SearchAll(pd => pd.CODIGO.Equals(codigo));
			return result.ToList();
		}

		public IList<WIZARDOPCOES> ListarWizardOpcoesPeloWizardPergunta(int codigoWizardPergunta)
		{
			// Returns every option belonging to one question, matched by CODIGOWIZARDPERGUNTA.
			var result = _wizardOpcoesRepositorio.SearchAll(pd => pd.CODIGOWIZARDPERGUNTA.Equals(codigoWizardPergunta));
			return result.ToList();
		}

		/// <summary>
		/// Método que adiciona um WIZARDPERGUNTAS
		/// </summary>
		/// <param name="wizardPerguntas"></param>
		/// <returns></returns>
		public WIZARDPERGUNTAS AdicionarWizardPerguntas(WIZARDPERGUNTAS wizardPerguntas)
		{
			// Truncate(80) on DESCRICAO, then the same CODIGO-or-GUID match as
			// AdicionarWizardOpcoes, so a known CODIGO with a new GUID still edits the stored
			// question.
			wizardPerguntas.DESCRICAO = wizardPerguntas.DESCRICAO.Truncate(80);
			var wizardPerguntasSaved = _wizardPerguntasRepositorio.Search(c => c.CODIGO.Equals(wizardPerguntas.CODIGO) || c.CODIGOGUID.Equals(wizardPerguntas.CODIGOGUID));

			if (wizardPerguntasSaved.IsNull())
			{
				wizardPerguntas.DATAINSERT = DateTime.Now;
				return _wizardPerguntasRepositorio.Insert(wizardPerguntas);
			}
			else
			{
				wizardPerguntas.CODIGO = wizardPerguntasSaved.CODIGO;
				wizardPerguntas.DATAINSERT = wizardPerguntasSaved.DATAINSERT;
				return EditarWizardPerguntas(wizardPerguntas);
			}
		}

		//<summary>
		/// Método que edita um WIZARDPERGUNTAS
		/// </summary>
		/// <param name="wizardPerguntas"></param>
		/// <returns></returns>
		public WIZARDPERGUNTAS EditarWizardPerguntas(WIZARDPERGUNTAS wizardPerguntas)
		{
			wizardPerguntas.DATAUPDATE = DateTime.Now;
			return _wizardPerguntasRepositorio.AddOrUpdate(wizardPerguntas);
		}

		//<summary>
		/// Método que exclui um WIZARDPERGUNTAS
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public Boolean ExcluirWizardPerguntas(int id)
		{
			var wizardPerguntas = _wizardPerguntasRepositorio.Delete(id);
			return wizardPerguntas.Result;
		}

		//<summary>
		/// Método que lista um WIZARDPERGUNTAS
		/// </summary>
		/// <returns></returns>
		public IList<WIZARDPERGUNTAS> ListarWizardPerguntas()
		{
			var result = _wizardPerguntasRepositorio.SearchAll(pd => pd.CODIGO > 0);
			return result.ToList();
		}

		//<summary>
		/// Método que lista um WIZARDPERGUNTAS pelo Id
		/// </summary>
		/// <param name="codigo"></param>
		/// <returns></returns>
		public WIZARDPERGUNTAS ListarWizardPerguntasPeloId(int codigo)
		{
			// FirstOrDefault reduces the filtered query to one question, or the default value when
			// no row has that CODIGO.
			var result = _wizardPerguntasRepositorio.SearchAll(pd => pd.CODIGO.Equals(codigo)).FirstOrDefault();
			return result;
		}
	}
}
