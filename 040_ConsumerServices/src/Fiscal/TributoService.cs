/*
 * Looks up a product's ICMS, PIS and COFINS tax settings and builds InfoIcms, InfoPis and
 * InfoCofins from them. ICMS comes from a CONFIGICMS record found by SelecionarIcms, while PIS and
 * COFINS are copied straight from PRODUTOS columns. The Reclassificacao methods return fixed
 * settings and do not touch the database. No method here catches exceptions. Each lookup failure
 * ends either as a failed response or as a thrown exception, depending on the method.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using CALVONO.Common;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Linq;
using MelvoLix;

namespace Consumer.Services.Fiscal
{
	public class TributoService : ServiceContext
	{
		public TributoService()
		{
		}

		public TributoService(ILogger logger, string connectionString) : base(logger, connectionString)
		{
		}

		public TributoService(ILogger logger, ConsumerContext context) : base(logger, context)
		{
		}

		public SingleResponse<CONFIGICMS> SelecionarIcms(int codigoProduto)
		{
			// A missing product gives the not-found response without reaching
			// the overload below.
			PRODUTOS pRODUTOS = this.Db.PRODUTOS.Where<PRODUTOS>((PRODUTOS r) => r.CODIGO == codigoProduto).FirstOrDefault<PRODUTOS>();
			if (pRODUTOS == null)
			{
				return new SingleResponse<CONFIGICMS>(false, string.Format("Produto {0} não encontrado.", codigoProduto));
			}
			return this.SelecionarIcms(pRODUTOS);
		}

		public SingleResponse<CONFIGICMS> SelecionarIcms(PRODUTOS produto)
		{
			CONFIGICMS cONFIGICM;
			SingleResponse<CONFIGICMS> singleResponse;
			// When USACONFIGICMS reads false, the setting is looked up by the product's own code.
			// When it reads true, the lookup uses the configuration code stored in
			// produto.CONFIGICMS. A null produto throws here.
			if (!Helper.ToBoolean(produto.USACONFIGICMS))
			{
				cONFIGICM = this.Db.CONFIGICMS.Where<CONFIGICMS>((CONFIGICMS r) => r.CODIGOPRODUTO == produto.CODIGO).FirstOrDefault<CONFIGICMS>();
			}
			else
			{
				int? nCODIGO = produto.CONFIGICMS;
				cONFIGICM = this.Db.CONFIGICMS.Where<CONFIGICMS>((CONFIGICMS r) => r.CODIGO == nCODIGO).FirstOrDefault<CONFIGICMS>();
			}
			// Both lookup paths give the same failed response when nothing is found, so a caller
			// cannot tell which path was taken.
			if (cONFIGICM == null)
			{
				singleResponse = new SingleResponse<CONFIGICMS>(false, "Configuração de ICMS não localizada.");
			}
			else
			{
				singleResponse = new SingleResponse<CONFIGICMS>()
				{
					Model = cONFIGICM
				};
			}
			return singleResponse;
		}

		public InfoIcms SelecionarInfoIcms(int codProduto)
		{
			SingleResponse<CONFIGICMS> singleResponse = this.SelecionarIcms(codProduto);
			// A missing product or configuration becomes a thrown NullReferenceException carrying
			// the response's message, so callers must catch it rather than test a response.
			if (!singleResponse.Success)
			{
				throw new NullReferenceException(singleResponse.ErrorMessage);
			}
			return InfoIcmsHelper.CarregarConfigIcms(singleResponse.Model);
		}

		public InfoPis SelecionarInfoPis(int codProduto)
		{
			PRODUTOS pRODUTOS = this.Db.PRODUTOS.Where<PRODUTOS>((PRODUTOS r) => r.CODIGO == codProduto).FirstOrDefault<PRODUTOS>();
			// Unlike the ICMS path, a missing product here throws RuleValidationException instead
			// of returning a failed response.
			if (pRODUTOS == null)
			{
				throw new RuleValidationException(string.Format("Produto {0} não encontrado.", codProduto));
			}
			InfoPis infoPi = new InfoPis()
			{
				Codigo = pRODUTOS.CODIGO,
				TipoAliquota = pRODUTOS.TIPOALIQUOTAPIS,
				Situacao = pRODUTOS.SITUACAOTRIBUTARIAPIS,
				Aliquota = pRODUTOS.ALIQUOTAPIS
			};
			// A null or empty rate type falls back to "P". SelecionarInfoCofins applies the same
			// default.
			if (string.IsNullOrEmpty(infoPi.TipoAliquota))
			{
				infoPi.TipoAliquota = "P";
			}
			return infoPi;
		}

		public InfoCofins SelecionarInfoCofins(int codProduto)
		{
			PRODUTOS pRODUTOS = this.Db.PRODUTOS.Where<PRODUTOS>((PRODUTOS r) => r.CODIGO == codProduto).FirstOrDefault<PRODUTOS>();
			if (pRODUTOS == null)
			{
				throw new RuleValidationException(string.Format("Produto {0} não encontrado.", codProduto));
			}
			InfoCofins infoCofin = new InfoCofins()
			{
				Codigo = pRODUTOS.CODIGO,
				TipoAliquota = pRODUTOS.TIPOALIQUOTACOFINS,
				Situacao = pRODUTOS.SITUACAOTRIBUTARIACOFINS,
				Aliquota = pRODUTOS.ALIQUOTACOFINS
			};
			if (string.IsNullOrEmpty(infoCofin.TipoAliquota))
			{
				infoCofin.TipoAliquota = "P";
			}
			return infoCofin;
		}

		public InfoIcms SelecionarInfoIcmsReclassificacao(short regime)
		{
			// Starts from Cst90 with a zero ICMS rate. Only regime 1 switches the situation to
			// Csosn900, and any other value keeps Cst90. The rate stays 0 in both cases.
			InfoIcms infoIcm = new InfoIcms()
			{
				SituacaoTributaria_N12 = IcmsSitTrib.Cst90
			};
			decimal? nullable = new decimal?(0);
			infoIcm.AliquotaIcms_N16 = nullable;
			InfoIcms infoIcm1 = infoIcm;
			if (regime == 1)
			{
				infoIcm1.SituacaoTributaria_N12 = IcmsSitTrib.Csosn900;
			}
			return infoIcm1;
		}

		/// <summary>
		/// Fixed PIS setting with situation Cst08. All other fields keep their defaults.
		/// </summary>
		public InfoPis SelecionarInfoPisReclassificacao()
		{
			return new InfoPis()
			{
				Situacao = PisSitTrib.Cst08
			};
		}

		/// <summary>
		/// Same fixed shape as the PIS version, using CofinsSitTrib.Cst08.
		/// </summary>
		public InfoCofins SelecionarInfoCofinsReclassificacao()
		{
			return new InfoCofins()
			{
				Situacao = CofinsSitTrib.Cst08
			};
		}
	}
}
