/*
 * Supplies the option lists that a fiscal data-entry screen fills its pick lists from. Some lists
 * are fixed in code as code/text pairs, and others are read from database tables through the
 * inherited Db context, with no change tracking and in a set order. Inicializar must run before
 * ListarSituacaoTributaria, because it loads the tax regime that decides which group of tax
 * situation codes is returned. Only ListarIndicadoresProducao catches query errors and returns
 * them inside a ListResponse; every other method lets exceptions reach the caller.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using CALVONO.Common;
using CALVONO.Common.Fiscal;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;

namespace Consumer.Services.Fiscal
{
    /// <summary>
    /// Derives from ServiceContext, which provides the Db context used by the query methods and the
    /// Inicializar hook overridden below.
    /// </summary>
    public class OpcoesPreenchimentoService : ServiceContext
    {

        /// <summary>
        /// First CONFIG row, loaded by Inicializar; null if that table has no rows.
        /// </summary>
        private CONFIG config;
        /// <summary>
        /// First CONFIGNFCE row, loaded by Inicializar; its REGIMETRIBUTARIO column is the source
        /// of regimeTributario.
        /// </summary>
        private CONFIGNFCE configNfce;
        /// <summary>
        /// Decides between the "CST" and "CSOSN" filters in ListarSituacaoTributaria; until
        /// Inicializar runs it holds the enum's default value, not the configured regime.
        /// </summary>
        private RegimesTributarios regimeTributario;

        /// <summary>
        /// Returns a fixed list pairing each integer code with a country name in Portuguese, with
        /// no database access; a new list is built on every call, so callers may modify the result
        /// freely.
        /// </summary>
        public List<KeyValuePair<int, string>> ListarPaisesBacem()
        {
            return new List<KeyValuePair<int, string>>()
            {
                new KeyValuePair<int, string>(132, "AFEGANISTAO"),
                new KeyValuePair<int, string>(175, "ALBANIA, REPUBLICA DA"),
                new KeyValuePair<int, string>(230, "ALEMANHA"),
                new KeyValuePair<int, string>(310, "BURKINA FASO"),
                new KeyValuePair<int, string>(370, "ANDORRA"),
                new KeyValuePair<int, string>(400, "ANGOLA"),
                new KeyValuePair<int, string>(418, "ANGUILLA"),
                new KeyValuePair<int, string>(434, "ANTIGUA E BARBUDA"),
                new KeyValuePair<int, string>(477, "ANTILHAS HOLANDESAS"),
                new KeyValuePair<int, string>(531, "ARABIA SAUDITA"),
                new KeyValuePair<int, string>(590, "ARGELIA"),
                new KeyValuePair<int, string>(639, "ARGENTINA"),
                new KeyValuePair<int, string>(647, "ARMENIA, REPUBLICA DA"),
                new KeyValuePair<int, string>(655, "ARUBA"),
                new KeyValuePair<int, string>(698, "AUSTRALIA"),
                new KeyValuePair<int, string>(728, "AUSTRIA"),
                new KeyValuePair<int, string>(736, "AZERBAIJAO, REPUBLICA DO"),
                new KeyValuePair<int, string>(779, "BAHAMAS, ILHAS"),
                new KeyValuePair<int, string>(809, "BAHREIN, ILHAS"),
                new KeyValuePair<int, string>(817, "BANGLADESH"),
                new KeyValuePair<int, string>(833, "BARBADOS"),
                new KeyValuePair<int, string>(850, "BELARUS, REPUBLICA DA"),
                new KeyValuePair<int, string>(876, "BELGICA"),
                new KeyValuePair<int, string>(884, "BELIZE"),
                new KeyValuePair<int, string>(906, "BERMUDAS"),
                new KeyValuePair<int, string>(930, "MIANMAR (BIRMANIA)"),
                new KeyValuePair<int, string>(973, "BOLIVIA"),
                new KeyValuePair<int, string>(981, "BOSNIA-HERZEGOVINA (REPUBLICA DA)"),
                new KeyValuePair<int, string>(1015, "BOTSUANA"),
                new KeyValuePair<int, string>(1082, "BRUNEI"),
                new KeyValuePair<int, string>(1112, "BULGARIA, REPUBLICA DA"),
                new KeyValuePair<int, string>(1155, "BURUNDI"),
                new KeyValuePair<int, string>(1198, "BUTAO"),
                new KeyValuePair<int, string>(1279, "CABO VERDE, REPUBLICA DE"),
                new KeyValuePair<int, string>(1376, "CAYMAN, ILHAS"),
                new KeyValuePair<int, string>(1414, "CAMBOJA"),
                new KeyValuePair<int, string>(1457, "CAMAROES"),
                new KeyValuePair<int, string>(1490, "CANADA"),
                new KeyValuePair<int, string>(1504, "CANAL, ILHAS DO (JERSEY E GUERNSEY)"),
                new KeyValuePair<int, string>(1511, "CANARIAS, ILHAS"),
                new KeyValuePair<int, string>(1538, "CAZAQUISTAO, REPUBLICA DO"),
                new KeyValuePair<int, string>(1546, "CATAR"),
                new KeyValuePair<int, string>(1589, "CHILE"),
                new KeyValuePair<int, string>(1600, "CHINA, REPUBLICA POPULAR"),
                new KeyValuePair<int, string>(1619, "FORMOSA (TAIWAN)"),
                new KeyValuePair<int, string>(1635, "CHIPRE"),
                new KeyValuePair<int, string>(1651, "COCOS(KEELING),ILHAS"),
                new KeyValuePair<int, string>(1694, "COLOMBIA"),
                new KeyValuePair<int, string>(1732, "COMORES, ILHAS"),
                new KeyValuePair<int, string>(1775, "CONGO, REPUBLICA DO"),
                new KeyValuePair<int, string>(1830, "COOK, ILHAS"),
                new KeyValuePair<int, string>(1872, "COREIA, REP.POP.DEMOCRATICA"),
                new KeyValuePair<int, string>(1902, "COREIA, REPUBLICA DA"),
                new KeyValuePair<int, string>(1937, "COSTA DO MARFIM"),
                new KeyValuePair<int, string>(1953, "CROACIA (REPUBLICA DA)"),
                new KeyValuePair<int, string>(1961, "COSTA RICA"),
                new KeyValuePair<int, string>(1988, "COVEITE"),
                new KeyValuePair<int, string>(1996, "CUBA"),
                new KeyValuePair<int, string>(2291, "BENIN"),
                new KeyValuePair<int, string>(2321, "DINAMARCA"),
                new KeyValuePair<int, string>(2356, "DOMINICA,ILHA"),
                new KeyValuePair<int, string>(2399, "EQUADOR"),
                new KeyValuePair<int, string>(2402, "EGITO"),
                new KeyValuePair<int, string>(2445, "EMIRADOS ARABES UNIDOS"),
                new KeyValuePair<int, string>(2453, "ESPANHA"),
                new KeyValuePair<int, string>(2461, "ESLOVENIA, REPUBLICA DA"),
                new KeyValuePair<int, string>(2470, "ESLOVACA, REPUBLICA"),
                new KeyValuePair<int, string>(2496, "ESTADOS UNIDOS"),
                new KeyValuePair<int, string>(2518, "ESTONIA, REPUBLICA DA"),
                new KeyValuePair<int, string>(2534, "ETIOPIA"),
                new KeyValuePair<int, string>(2550, "FALKLAND (ILHAS MALVINAS)"),
                new KeyValuePair<int, string>(2593, "FEROE, ILHAS"),
                new KeyValuePair<int, string>(2674, "FILIPINAS"),
                new KeyValuePair<int, string>(2712, "FINLANDIA"),
                new KeyValuePair<int, string>(2755, "FRANCA"),
                new KeyValuePair<int, string>(2810, "GABAO"),
                new KeyValuePair<int, string>(2852, "GAMBIA"),
                new KeyValuePair<int, string>(2895, "GANA"),
                new KeyValuePair<int, string>(2917, "GEORGIA, REPUBLICA DA"),
                new KeyValuePair<int, string>(2933, "GIBRALTAR"),
                new KeyValuePair<int, string>(2976, "GRANADA"),
                new KeyValuePair<int, string>(3018, "GRECIA"),
                new KeyValuePair<int, string>(3050, "GROENLANDIA"),
                new KeyValuePair<int, string>(3093, "GUADALUPE"),
                new KeyValuePair<int, string>(3131, "GUAM"),
                new KeyValuePair<int, string>(3174, "GUATEMALA"),
                new KeyValuePair<int, string>(3255, "GUIANA FRANCESA"),
                new KeyValuePair<int, string>(3298, "GUINE"),
                new KeyValuePair<int, string>(3310, "GUINE-EQUATORIAL"),
                new KeyValuePair<int, string>(3344, "GUINE-BISSAU"),
                new KeyValuePair<int, string>(3379, "GUIANA"),
                new KeyValuePair<int, string>(3417, "HAITI"),
                new KeyValuePair<int, string>(3450, "HONDURAS"),
                new KeyValuePair<int, string>(3514, "HONG KONG"),
                new KeyValuePair<int, string>(3557, "HUNGRIA, REPUBLICA DA"),
                new KeyValuePair<int, string>(3573, "IEMEN"),
                new KeyValuePair<int, string>(3595, "MAN, ILHA DE"),
                new KeyValuePair<int, string>(3611, "INDIA"),
                new KeyValuePair<int, string>(3654, "INDONESIA"),
                new KeyValuePair<int, string>(3697, "IRAQUE"),
                new KeyValuePair<int, string>(3727, "IRA, REPUBLICA ISLAMICA DO"),
                new KeyValuePair<int, string>(3751, "IRLANDA"),
                new KeyValuePair<int, string>(3794, "ISLANDIA"),
                new KeyValuePair<int, string>(3832, "ISRAEL"),
                new KeyValuePair<int, string>(3867, "ITALIA"),
                new KeyValuePair<int, string>(3883, "IUGOSLAVIA, REP.FED.DA"),
                new KeyValuePair<int, string>(3913, "JAMAICA"),
                new KeyValuePair<int, string>(3964, "JOHNSTON, ILHAS"),
                new KeyValuePair<int, string>(3999, "JAPAO"),
                new KeyValuePair<int, string>(4030, "JORDANIA"),
                new KeyValuePair<int, string>(4111, "KIRIBATI"),
                new KeyValuePair<int, string>(4200, "LAOS, REP.POP.DEMOCR.DO"),
                new KeyValuePair<int, string>(4260, "LESOTO"),
                new KeyValuePair<int, string>(4278, "LETONIA, REPUBLICA DA"),
                new KeyValuePair<int, string>(4316, "LIBANO"),
                new KeyValuePair<int, string>(4340, "LIBERIA"),
                new KeyValuePair<int, string>(4383, "LIBIA"),
                new KeyValuePair<int, string>(4405, "LIECHTENSTEIN"),
                new KeyValuePair<int, string>(4421, "LITUANIA, REPUBLICA DA"),
                new KeyValuePair<int, string>(4456, "LUXEMBURGO"),
                new KeyValuePair<int, string>(4472, "MACAU"),
                new KeyValuePair<int, string>(4499, "MACEDONIA, ANT.REP.IUGOSLAVA"),
                new KeyValuePair<int, string>(4502, "MADAGASCAR"),
                new KeyValuePair<int, string>(4525, "MADEIRA, ILHA DA"),
                new KeyValuePair<int, string>(4553, "MALASIA"),
                new KeyValuePair<int, string>(4588, "MALAVI"),
                new KeyValuePair<int, string>(4618, "MALDIVAS"),
                new KeyValuePair<int, string>(4642, "MALI"),
                new KeyValuePair<int, string>(4677, "MALTA"),
                new KeyValuePair<int, string>(4723, "MARIANAS DO NORTE"),
                new KeyValuePair<int, string>(4740, "MARROCOS"),
                new KeyValuePair<int, string>(4766, "MARSHALL,ILHAS"),
                new KeyValuePair<int, string>(4774, "MARTINICA"),
                new KeyValuePair<int, string>(4855, "MAURICIO"),
                new KeyValuePair<int, string>(4901, "MIDWAY, ILHAS"),
                new KeyValuePair<int, string>(4936, "MEXICO"),
                new KeyValuePair<int, string>(4944, "MOLDAVIA, REPUBLICA DA"),
                new KeyValuePair<int, string>(4952, "MONACO"),
                new KeyValuePair<int, string>(4979, "MONGOLIA"),
                new KeyValuePair<int, string>(4995, "MICRONESIA"),
                new KeyValuePair<int, string>(5010, "MONTSERRAT,ILHAS"),
                new KeyValuePair<int, string>(5053, "MOCAMBIQUE"),
                new KeyValuePair<int, string>(5070, "NAMIBIA"),
                new KeyValuePair<int, string>(5088, "NAURU"),
                new KeyValuePair<int, string>(5118, "CHRISTMAS,ILHA (NAVIDAD)"),
                new KeyValuePair<int, string>(5177, "NEPAL"),
                new KeyValuePair<int, string>(5215, "NICARAGUA"),
                new KeyValuePair<int, string>(5258, "NIGER"),
                new KeyValuePair<int, string>(5282, "NIGERIA"),
                new KeyValuePair<int, string>(5312, "NIUE,ILHA"),
                new KeyValuePair<int, string>(5355, "NORFOLK,ILHA"),
                new KeyValuePair<int, string>(5380, "NORUEGA"),
                new KeyValuePair<int, string>(5428, "NOVA CALEDONIA"),
                new KeyValuePair<int, string>(5452, "PAPUA NOVA GUINE"),
                new KeyValuePair<int, string>(5487, "NOVA ZELANDIA"),
                new KeyValuePair<int, string>(5517, "VANUATU"),
                new KeyValuePair<int, string>(5568, "OMA"),
                new KeyValuePair<int, string>(5665, "PACIFICO,ILHAS DO (POSSESSAO DOS EUA)"),
                new KeyValuePair<int, string>(5738, "PAISES BAIXOS (HOLANDA)"),
                new KeyValuePair<int, string>(5754, "PALAU"),
                new KeyValuePair<int, string>(5762, "PAQUISTAO"),
                new KeyValuePair<int, string>(5800, "PANAMA"),
                new KeyValuePair<int, string>(5860, "PARAGUAI"),
                new KeyValuePair<int, string>(5894, "PERU"),
                new KeyValuePair<int, string>(5932, "PITCAIRN,ILHA"),
                new KeyValuePair<int, string>(5991, "POLINESIA FRANCESA"),
                new KeyValuePair<int, string>(6033, "POLONIA, REPUBLICA DA"),
                new KeyValuePair<int, string>(6076, "PORTUGAL"),
                new KeyValuePair<int, string>(6114, "PORTO RICO"),
                new KeyValuePair<int, string>(6238, "QUENIA"),
                new KeyValuePair<int, string>(6254, "QUIRGUIZ, REPUBLICA"),
                new KeyValuePair<int, string>(6289, "REINO UNIDO"),
                new KeyValuePair<int, string>(6408, "REPUBLICA CENTRO-AFRICANA"),
                new KeyValuePair<int, string>(6475, "REPUBLICA DOMINICANA"),
                new KeyValuePair<int, string>(6602, "REUNIAO, ILHA"),
                new KeyValuePair<int, string>(6653, "ZIMBABUE"),
                new KeyValuePair<int, string>(6700, "ROMENIA"),
                new KeyValuePair<int, string>(6750, "RUANDA"),
                new KeyValuePair<int, string>(6769, "RUSSIA, FEDERACAO DA"),
                new KeyValuePair<int, string>(6777, "SALOMAO, ILHAS"),
                new KeyValuePair<int, string>(6781, "SAINT KITTS E NEVIS"),
                new KeyValuePair<int, string>(6858, "SAARA OCIDENTAL"),
                new KeyValuePair<int, string>(6874, "EL SALVADOR"),
                new KeyValuePair<int, string>(6912, "SAMOA AMERICANA"),
                new KeyValuePair<int, string>(6955, "SAO CRISTOVAO E NEVES,ILHAS"),
                new KeyValuePair<int, string>(6971, "SAN MARINO"),
                new KeyValuePair<int, string>(7005, "SAO PEDRO E MIQUELON"),
                new KeyValuePair<int, string>(7056, "SAO VICENTE E GRANADINAS"),
                new KeyValuePair<int, string>(7102, "SANTA HELENA"),
                new KeyValuePair<int, string>(7153, "SANTA LUCIA"),
                new KeyValuePair<int, string>(7200, "SAO TOME E PRINCIPE, ILHAS"),
                new KeyValuePair<int, string>(7285, "SENEGAL"),
                new KeyValuePair<int, string>(7315, "SEYCHELLES"),
                new KeyValuePair<int, string>(7358, "SERRA LEOA"),
                new KeyValuePair<int, string>(7412, "CINGAPURA"),
                new KeyValuePair<int, string>(7447, "SIRIA, REPUBLICA ARABE DA"),
                new KeyValuePair<int, string>(7480, "SOMALIA"),
                new KeyValuePair<int, string>(7501, "SRI LANKA"),
                new KeyValuePair<int, string>(7544, "SUAZILANDIA"),
                new KeyValuePair<int, string>(7560, "AFRICA DO SUL"),
                new KeyValuePair<int, string>(7595, "SUDAO"),
                new KeyValuePair<int, string>(7641, "SUECIA"),
                new KeyValuePair<int, string>(7676, "SUICA"),
                new KeyValuePair<int, string>(7706, "SURINAME"),
                new KeyValuePair<int, string>(7722, "TADJIQUISTAO, REPUBLICA DO"),
                new KeyValuePair<int, string>(7765, "TAILANDIA"),
                new KeyValuePair<int, string>(7820, "TERRITORIO BRIT.OC.INDICO"),
                new KeyValuePair<int, string>(7838, "DJIBUTI"),
                new KeyValuePair<int, string>(7889, "CHADE"),
                new KeyValuePair<int, string>(7919, "TCHECA, REPUBLICA"),
                new KeyValuePair<int, string>(7951, "TIMOR LESTE"),
                new KeyValuePair<int, string>(8001, "TOGO"),
                new KeyValuePair<int, string>(8052, "TOQUELAU,ILHAS"),
                new KeyValuePair<int, string>(8109, "TONGA"),
                new KeyValuePair<int, string>(8150, "TRINIDAD E TOBAGO"),
                new KeyValuePair<int, string>(8206, "TUNISIA"),
                new KeyValuePair<int, string>(8230, "TURCAS E CAICOS,ILHAS"),
                new KeyValuePair<int, string>(8249, "TURCOMENISTAO, REPUBLICA DO"),
                new KeyValuePair<int, string>(8273, "TURQUIA"),
                new KeyValuePair<int, string>(8281, "TUVALU"),
                new KeyValuePair<int, string>(8311, "UCRANIA"),
                new KeyValuePair<int, string>(8338, "UGANDA"),
                new KeyValuePair<int, string>(8451, "URUGUAI"),
                new KeyValuePair<int, string>(8478, "UZBEQUISTAO, REPUBLICA DO"),
                new KeyValuePair<int, string>(8486, "VATICANO, EST.DA CIDADE DO"),
                new KeyValuePair<int, string>(8508, "VENEZUELA"),
                new KeyValuePair<int, string>(8583, "VIETNA"),
                new KeyValuePair<int, string>(8630, "VIRGENS,ILHAS (BRITANICAS)"),
                new KeyValuePair<int, string>(8664, "VIRGENS,ILHAS (E.U.A.)"),
                new KeyValuePair<int, string>(8702, "FIJI"),
                new KeyValuePair<int, string>(8737, "WAKE, ILHA"),
                new KeyValuePair<int, string>(8907, "ZAMBIA"),
                new KeyValuePair<int, string>(8958, "ZONA DO CANAL DO PANAMA")
            };
        }

        /// <summary>
        /// Looks up the country name for a code in ListarPaisesBacem, for example 1490 gives
        /// "CANADA" and 6076 gives "PORTUGAL".
        /// </summary>
        public string SelecionarPaisBacem(int codigo)
        {
            // FirstOrDefault on a KeyValuePair yields the default pair when nothing matches, so an
            // unknown code such as 1 returns a null name instead of throwing; the full list is
            // rebuilt and scanned on each call.
            return ListarPaisesBacem().Where(r => r.Key == codigo).FirstOrDefault().Value;
        }

        /// <summary>
        /// Hands the logger and connection string to ServiceContext; no configuration is read here,
        /// so Inicializar still has to run before regime-dependent queries.
        /// </summary>
        public OpcoesPreenchimentoService(ILogger logger, string connectionString) : base(logger, connectionString)
        {
        }

        /// <summary>
        /// Variant that reuses an existing ConsumerContext passed to ServiceContext, so this
        /// service works against the caller's context instead of its own connection string.
        /// </summary>
        public OpcoesPreenchimentoService(ILogger logger, ConsumerContext context) : base(logger, context)
        {
        }

        /// <summary>
        /// Loads the configuration rows this service depends on; the order matters because
        /// regimeTributario is read from configNfce, so configNfce must be loaded first.
        /// </summary>
        public override void Inicializar()
        {
            // FirstOrDefault takes whichever row the database returns first and gives null on an
            // empty table without throwing.
            config = Db.CONFIG.FirstOrDefault();
            // If CONFIGNFCE has no rows this is null, and the next line then throws a
            // NullReferenceException, so Inicializar requires at least one CONFIGNFCE row.
            configNfce = Db.CONFIGNFCE.FirstOrDefault();
            // An explicit numeric cast to an enum does no range check, so a stored value outside
            // the defined members is kept as an undefined enum value and falls into the "CSOSN"
            // branch of ListarSituacaoTributaria.
            regimeTributario = (RegimesTributarios) configNfce.REGIMETRIBUTARIO;
        }

        /// <summary>
        /// Offers three fixed choices with keys 1, 2 and 9; the key is the enum's numeric value and
        /// the text is whatever GetDescription returns for it.
        /// </summary>
        public List<KeyValuePair<short, string>> ListarIndicadoresContribuinteIcms()
        {
            // Each key is cast to IndicadoresIEDestinatario so the label always belongs to the
            // same number as the key.
            return new List<KeyValuePair<short, string>>()
            {
                new KeyValuePair<short, string>(1, ((IndicadoresIEDestinatario) 1).GetDescription()),
                new KeyValuePair<short, string>(2, ((IndicadoresIEDestinatario) 2).GetDescription()),
                new KeyValuePair<short, string>(9, ((IndicadoresIEDestinatario) 9).GetDescription())
            };
        }
        /// <summary>
        /// Always offers key 1, and adds key 9 only when emiteViaComponente is exactly 0; for
        /// example 0 gives two entries (1 and 9), while 1 or any other value gives only key 1.
        /// </summary>
        public List<KeyValuePair<short, string>> ListarTiposEmissaoNF(short emiteViaComponente)
        {
            var lista =
            new List<KeyValuePair<short, string>>
            {
                new KeyValuePair<short, string>(1, ((TiposEmissaoNF)1).GetDescription())
            };
            // The test is an exact comparison with zero, so every non-zero value, negative ones
            // included, counts as emitting through the component.
            if (emiteViaComponente == 0)
            {
                // Appended after key 1, so when present key 9 is always the second entry.
                lista.Add(new KeyValuePair<short, string>(9, ((TiposEmissaoNF)9).GetDescription()));
            }
            

            // The list is never empty, because key 1 is added unconditionally.
            return lista;
        }
        /// <summary>
        /// Reads every CFOP row sorted by CODIGODESCRICAO; AsNoTracking means the returned entities
        /// are not tracked by Db, so editing them and calling SaveChanges on this context does not
        /// persist anything.
        /// </summary>
        public List<CFOP> ListarCfop()
        {
            // ToList runs the query immediately, so the sort happens in the database and the
            // caller gets a materialized list rather than a deferred query.
            return this.Db.CFOP.AsNoTracking().OrderBy(r => r.CODIGODESCRICAO).ToList();
        }

        /// <summary>
        /// Same pattern as ListarCfop for ORIGEMMERCADORIA: untracked rows sorted by
        /// CODIGODESCRICAO and materialized at once.
        /// </summary>
        public List<ORIGEMMERCADORIA> ListarOrigemMercadoria()
        {
            return this.Db.ORIGEMMERCADORIA.AsNoTracking().OrderBy(r => r.CODIGODESCRICAO).ToList();
        }

        /// <summary>
        /// Returns only the tax situation rows whose TIPO matches the current regime, which is why
        /// Inicializar has to run first.
        /// </summary>
        public List<SITUACAOTRIBUTARIA> ListarSituacaoTributaria()
        {
            // "CST" is chosen only for RegimesTributarios.LUCROREAL; any other regime value,
            // including one that is not a defined member, switches the filter to "CSOSN".
            var tipo = "CST";
            // For example, a regime loaded as LUCROREAL keeps "CST", while any other regime makes
            // the query return only "CSOSN" rows.
            if (regimeTributario != RegimesTributarios.LUCROREAL)
            { 
                tipo = "CSOSN";
            }

            // The captured tipo is sent to the database as a query parameter, so filtering,
            // sorting and untracked loading all happen in one query; a TIPO with no rows gives an
            // empty list.
            return this.Db.SITUACAOTRIBUTARIA.Where(r => r.TIPO == tipo).AsNoTracking().OrderBy(r => r.CODIGODESCRICAO).ToList();
        }
        /// <summary>
        /// Returns every commercial unit row untracked, sorted by DESCRICAO rather than by a code
        /// column as the other lookup tables are.
        /// </summary>
        public List<UNIDADECOMERCIALIZACAO> ListarUnidadeComercializacao()
        {
            return this.Db.UNIDADECOMERCIALIZACAO.AsNoTracking().OrderBy(r => r.DESCRICAO).ToList();
        }

        /// <summary>
        /// Unlike the other lookups, this one never throws a database error to the caller: the
        /// outcome is carried in a ListResponse, built from the list on success or from the
        /// exception on failure.
        /// </summary>
        public ListResponse<KeyValuePair<short, string>> ListarIndicadoresProducao()
        {
            ListResponse<KeyValuePair<short, string>> response;
            var list = new List<KeyValuePair<short, string>>();

            // The try covers both the query and the building of the response, so any exception
            // raised while reading rows ends up in the ListResponse.
            try
            {
                // ToList completes the query before the loop starts, so the pairs are built in
                // memory from rows already ordered by CODIGO.
                var dbResp = Db.INDICADORPRODUCAO.AsNoTracking().OrderBy(r => r.CODIGO).ToList();

                foreach (var item in dbResp)
                {
                    list.Add(new KeyValuePair<short, string>(item.CODIGO, item.NOME));
                }

                // An empty INDICADORPRODUCAO table still produces a success response, carrying an
                // empty list.
                response = new ListResponse<KeyValuePair<short, string>>(list);
            }
            catch (Exception e)
            {
                // The exception is passed to ListResponse instead of being rethrown; callers have
                // to inspect the response to tell failure apart from an empty result.
                response = new ListResponse<KeyValuePair<short, string>>(e);
            }

            // A single return point after the try/catch, since both branches assign response.
            return response;
        }

        /// <summary>
        /// Fixed list of eleven choices with keys 1 and 3 through 12; each label starts with its
        /// own key number followed by the description, so the text can be shown as is.
        /// </summary>
        public List<KeyValuePair<short, string>> ListarMotivoIcmsDesonerado()
        {
            // A new list is created on every call, so callers may change it without affecting
            // later calls.
            return new List<KeyValuePair<short, string>>()
            {
                new KeyValuePair<short, string>(1, "1 - Táxi"),


                new KeyValuePair<short, string>(3, "3 - Produto agropecuário/Uso na agropecuária"),
                new KeyValuePair<short, string>(4, "4 - Frotista/Locadora"),
                new KeyValuePair<short, string>(5, "5 - Diplomático/Consular"),
                new KeyValuePair<short, string>(6, "6 - Utilitários e Motocicletas da Amazônia Ocidental e Áreas de Livre Comércio"),
                new KeyValuePair<short, string>(7, "7 - SUFRAMA"),
                new KeyValuePair<short, string>(8, "8 - Venda a Órgão Público"),
                new KeyValuePair<short, string>(9, "9 - Outros"),
                new KeyValuePair<short, string>(10, "10 - Deficiente Condutor"),
                new KeyValuePair<short, string>(11, "11 - Deficiente Não Condutor"),
                new KeyValuePair<short, string>(12, "12 - Órgão de fomento e desenvolvimento agropecuário")
            };
        }
    }
}
