/*
 * Static functions that turn the row an IDataReader currently stands on into order data: a bare
 * code, a general order record, a delivery order record with customer address, courier and timing
 * fields, a code-plus-origin record, and single scalar values. None of them advances the reader,
 * so the caller must have moved it onto a row first. Each column named must exist in the result
 * set the caller's query returns. The two full mappers first fill plain fields from columns, then
 * derive type and open state from those fields through PedidoFuncoes.
 */
using Consumer.ServiceAbstractions.RepositoriesCmd.VendaCmd;
using System.Data;

namespace Consumer.Services.Infra.RepositoriesCmd.Mapping
{
    public static class PedidoMap
    {
        public static int MapToPedidoCodigo(IDataReader reader) =>
            CALVONO.Common.Helper.ToInt32(reader["CODIGO"]);

        /// <summary>
        /// Builds the general order view, taking the note from OBSERVACAOPEDIDO, where the delivery
        /// mapper reads OBSERVACAODELIVERY instead. CONTASOLICITADA goes through ToBooleanSN here,
        /// while MapToPedidoContaSolicitada returns the same column as raw text.
        /// </summary>
        public static PedidoInfo MapToPedidoInfo(IDataReader reader)
        {
            var entity = new PedidoInfo
            {
                Codigo = CALVONO.Common.Helper.ToInt32(reader["CODIGO"]),
                Numero = CALVONO.Common.Helper.ToInt32(reader["NUMERO"]),
                DataAbertura = CALVONO.Common.Helper.ToDateTime(reader["DATAABERTURA"]),
                DataFechamento = CALVONO.Common.Helper.ToDateTimeOrNull(reader["DATAFECHAMENTO"]),
                DataExclusao = CALVONO.Common.Helper.ToDateTimeOrNull(reader["DATADELETE"]),
                Senha = CALVONO.Common.Helper.ToInt32OrNull(reader["SENHA"]),
                ContaSolicitada = CALVONO.Common.Helper.ToBooleanSN(reader["CONTASOLICITADA"]),
                Observacao = reader["OBSERVACAOPEDIDO"].ToString()
            };
            // These two derived values must be set after the initializer, since they read Numero,
            // DataFechamento and DataExclusao from the entity rather than from the reader.
            entity.TipoEnum = CALVONO.Consumer.Data.Business.PedidoFuncoes.RetornarTipo(entity.Numero);
            entity.Aberto = CALVONO.Consumer.Data.Business.PedidoFuncoes.VerificarAbertura(entity.DataFechamento, entity.DataExclusao);

            return entity;
        }

        /// <summary>
        /// Builds the delivery view from a wider row that joins order totals, origin, provider, the
        /// contact used as delivery point, address and coordinates, courier and the timestamps of
        /// each preparation and delivery stage.
        /// </summary>
        public static PedidoDeliveryInfo MapToPedidoDeliveryInfo(IDataReader reader)
        {
            var entity = new PedidoDeliveryInfo
            {
                Codigo = CALVONO.Common.Helper.ToInt32(reader["CODIGO"]),
                Numero = CALVONO.Common.Helper.ToInt32(reader["NUMERO"]),
                DataAbertura = CALVONO.Common.Helper.ToDateTime(reader["DATAABERTURA"]),
                DataFechamento = CALVONO.Common.Helper.ToDateTimeOrNull(reader["DATAFECHAMENTO"]),
                DataExclusao = CALVONO.Common.Helper.ToDateTimeOrNull(reader["DATADELETE"]),
                Senha = CALVONO.Common.Helper.ToInt32OrNull(reader["SENHA"]),
                ContaSolicitada = CALVONO.Common.Helper.ToBooleanSN(reader["CONTASOLICITADA"]),
                Observacao = reader["OBSERVACAODELIVERY"].ToString(),
                TaxaEntrega = CALVONO.Common.Helper.ToDecimal(reader["VALORENTREGA"]),
                TotalItens = CALVONO.Common.Helper.ToDecimalOrNull(reader["VALORTOTALITENS"]),
                TotalPedido = CALVONO.Common.Helper.ToDecimalOrNull(reader["VALORTOTAL"]),
                TotalDesconto = CALVONO.Common.Helper.ToDecimalOrNull(reader["TOTALDESCONTO"]),
                Origem = reader["DESCRICAOORIGEM"].ToString(),
                ProviderName = reader["PROVIDERNAME"].ToString(),
                CodigoGrupoEntrega = CALVONO.Common.Helper.ToInt32OrNull(reader["CODIGOGRUPOENTREGA"]),

                // Ponto de entrega
                ClienteCodigo = CALVONO.Common.Helper.ToInt32OrNull(reader["CODIGOCONTATOCLIENTE"]), // Não é o Codigo deo Cliente da tabela PESSOA, é o Codigo da tabela CONTATO.
                ClienteNome = reader["NOME"].ToString(),
                ClienteTelefone = reader["FONEPRINCIPAL"].ToString(),
                EndEndereco = reader["ENDERECO"].ToString(),
                EndBairro = reader["BAIRRO"].ToString(),
                EndCidade = reader["CIDADE"].ToString(),
                EndCep = reader["CEP"].ToString(),
                EndUf = reader["UF"].ToString(),
                EndComplemento = reader["COMPLEMENTO"].ToString(),
                EndReferencia = reader["REFERENCIA"].ToString(),
                EndNumero = reader["ENDNUMERO"].ToString(),
                EndLat = CALVONO.Common.Helper.ToDoubleOrNull(reader["LAT"]),
                EndLon = CALVONO.Common.Helper.ToDoubleOrNull(reader["LON"]),
                Status = reader["STATUS"].ToString(),
                Agendado = CALVONO.Common.Helper.ToBoolean(reader["AGENDADO"]),
                DisplayId = reader["DISPLAYID"].ToString(),
                EntregadorCodigo = CALVONO.Common.Helper.ToInt32OrNull(reader["CODIGOENTREGADOR"]),
                EntregadorNome = reader["NOMEENTREGADOR"].ToString(),

                PreparoPrevistoEm = CALVONO.Common.Helper.ToDateTimeOrNull(reader["PREPAROPREVISTOEM"]),
                PreparoIniciadoEm = CALVONO.Common.Helper.ToDateTimeOrNull(reader["PREPAROINICIADOEM"]),
                SaiuEntregaEm = CALVONO.Common.Helper.ToDateTimeOrNull(reader["SAIUENTREGAEM"]),
                ProntoParaRetiradaEm = CALVONO.Common.Helper.ToDateTimeOrNull(reader["PRONTOPARARETIRADAEM"]),
                EntregaPrevistaEm = CALVONO.Common.Helper.ToDateTimeOrNull(reader["ENTREGAPREVISTAEM"]),
                EntregueEm = CALVONO.Common.Helper.ToDateTimeOrNull(reader["ENTREGUEEM"]),
                RetiradaPrevistaEm = CALVONO.Common.Helper.ToDateTimeOrNull(reader["RETIRADAPREVISTAEM"]),
                RetiradoEm = CALVONO.Common.Helper.ToDateTimeOrNull(reader["RETIRADOEM"]),
                TipoEntrega = reader["DESCRICAOTIPOENTREGA"].ToString(),
            };
            // CODIGOTIPOENTREGA is read twice: first to test whether the OrNull conversion yields
            // a value, then converted with ToInt32 and cast to EntregaTipos. When the test yields
            // no value the type is set to NaoDefinido, so the mapper does not depend on ToInt32's
            // handling of an absent value. A C# enum cast keeps any integer, even one with no
            // named member.
            if (CALVONO.Common.Helper.ToInt32OrNull(reader["CODIGOTIPOENTREGA"]).HasValue)
                entity.TipoEntregaEnum = (CALVONO.Common.EntregaTipos)CALVONO.Common.Helper.ToInt32(reader["CODIGOTIPOENTREGA"]);
            else
                entity.TipoEntregaEnum = CALVONO.Common.EntregaTipos.NaoDefinido;

            // Same derivation as in MapToPedidoInfo, done after the initializer so Numero and the
            // two dates are already filled.
            entity.TipoEnum = CALVONO.Consumer.Data.Business.PedidoFuncoes.RetornarTipo(entity.Numero);
            // Unlike the delivery type, the origin code gets no presence check, so it is always
            // converted with ToInt32 and cast to PedidoOrigens.
            entity.OrigemEnum = (CALVONO.Common.PedidoOrigens)CALVONO.Common.Helper.ToInt32(reader["CODIGOPEDIDOORIGEM"]);
            entity.Aberto = CALVONO.Consumer.Data.Business.PedidoFuncoes.VerificarAbertura(entity.DataFechamento, entity.DataExclusao);

            return entity;
        }

        /// <summary>
        /// Reads only the order code and origin, for callers that need to know which origin an
        /// order came from without loading the full record.
        /// </summary>
        public static PedidoJsonInfo MapToPedidoJsonInfo(IDataReader reader)
        {
            var entity = new PedidoJsonInfo
            {
                Codigo = CALVONO.Common.Helper.ToInt32(reader["CODIGO"]),
                OrigemEnum = (CALVONO.Common.PedidoOrigens)CALVONO.Common.Helper.ToInt32(reader["CODIGOPEDIDOORIGEM"])
            };
            return entity;
        }

        public static string MapToPedidoTag(IDataReader reader) => 
            reader["TAG"].ToString();

        /// <summary>
        /// Returns the column text unconverted, leaving its interpretation to the caller.
        /// </summary>
        public static string MapToPedidoContaSolicitada(IDataReader reader) => 
            reader["CONTASOLICITADA"].ToString();

        /// <summary>
        /// Reads the NOVASENHA column, so the caller's query must return the new number under that
        /// alias.
        /// </summary>
        public static int MapToSenhaUnica(IDataReader reader) => 
            CALVONO.Common.Helper.ToInt32(reader["NOVASENHA"]);

        /// <summary>
        /// The value comes from ToInt32 and is then widened to the nullable return type.
        /// </summary>
        public static int? MapToCodigoProdutoDetalhe(IDataReader reader) => 
            CALVONO.Common.Helper.ToInt32(reader["CODIGOPRODUTODETALHE"]);
    }
}
