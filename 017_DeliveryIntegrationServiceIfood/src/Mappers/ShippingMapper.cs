/*
 * Converts between the iFood shipping DTOs, which have English field names, and the domain models,
 * which have Portuguese names. The conversions are static extension methods in matching pairs.
 * Every method returns null for a null source. Nested parts, namely the safe delivery rules and
 * the coordinates, are converted by calling the paired method through ?., so a missing nested
 * object stays null instead of throwing. Copying is field by field, so a field added to one side
 * is dropped until both methods of its pair copy it. The two aliases below pin Coordinates and
 * DeliveryAddress to the Request model types.
 */
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Service.Ifood.Models.Request;
using DeliveryIntegration.Service.Ifood.Models.Response;
using Coordinates = DeliveryIntegration.Service.Ifood.Models.Request.Coordinates;
using DeliveryAddress = DeliveryIntegration.Service.Ifood.Models.Request.DeliveryAddress;

namespace DeliveryIntegration.Service.Ifood.Mappers
{
    public static class ShippingMapper
    {
        /// <summary>
        /// The source type is written in full to select the Response TrackOrderResponse.
        /// deliveryEtaEnd becomes tempoEstimadoEntrega and pickupEtaStart becomes
        /// tempoEstimadoColeta.
        /// </summary>
        public static RastreamentoPedidoResponseModel ToModel(this DeliveryIntegration.Service.Ifood.Models.Response.TrackOrderResponse src)
        {
            if (src == null) return null;
            return new()
            {
                tempoEstimadoEntrega = src.deliveryEtaEnd,
                entregaEstimada = src.expectedDelivery,
                latitude = src.latitude,
                longitude = src.longitude,
                tempoEstimadoColeta = src.pickupEtaStart,
                dataRastreio = src.trackDate
            };
        }
        /// <summary>
        /// Inverse of the method above: a model converted with ToModel and back with ToDto carries
        /// the same six values.
        /// </summary>
        public static TrackOrderResponse ToDto(this RastreamentoPedidoResponseModel src)
        {
            if (src == null) return null;
            return new()
            {
                deliveryEtaEnd = src.tempoEstimadoEntrega,
                expectedDelivery = src.entregaEstimada,
                latitude = src.latitude,
                longitude = src.longitude,
                pickupEtaStart = src.tempoEstimadoColeta,
                trackDate = src.dataRastreio
            };
        }


        /// <summary>
        /// Each of the six rule flags maps one to one, for example customer_phone_valid to
        /// TelefoneClienteValido.
        /// </summary>
        public static RegrasEntregaSeguraModel ToModel(this SafeDeliveryRulesResponse src)
        {
            if (src == null) return null;
            return new()
            {
                AlteracaoEnderecoClienteSolicitada = src.customer_address_change_requested,
                EnderecoClienteConfirmado = src.customer_address_confirmed,
                TelefoneCLienteFixo = src.customer_phone_is_fixed,
                TelefoneClienteValido = src.customer_phone_valid,
                LojaAprovouAlteracaoEndereco = src.merchant_address_change_approved,
                LojaRejeitouAlteracaoEndereco = src.merchant_address_change_denied
            };
        }
        public static SafeDeliveryRulesResponse ToDto(this RegrasEntregaSeguraModel src)
        {
            if (src == null) return null;
            return new()
            {
                customer_address_change_requested = src.AlteracaoEnderecoClienteSolicitada,
                customer_address_confirmed = src.EnderecoClienteConfirmado,
                customer_phone_is_fixed = src.TelefoneCLienteFixo,
                customer_phone_valid = src.TelefoneClienteValido,
                merchant_address_change_approved = src.LojaAprovouAlteracaoEndereco,
                merchant_address_change_denied = src.LojaRejeitouAlteracaoEndereco,
            };
        }


        /// <summary>
        /// score is copied as is, and rules is converted by the rules ToModel above only when it is
        /// present.
        /// </summary>
        public static EntregaSeguraModel ToModel(this SafeDeliveryResponse src)
        {
            if (src == null) return null;
            return new()
            {
                pontuacao = src.score,
                regras = src.rules?.ToModel()
            };
        }
        public static SafeDeliveryResponse ToDto(this EntregaSeguraModel src)
        {
            if (src == null) return null;
            return new()
            {
                score = src.pontuacao,
                rules = src.regras?.ToDto()
            };
        }

        /// <summary>
        /// Coordinates here is the Request type chosen by the alias at the top.
        /// </summary>
        public static Coordenadas ToModel(this Coordinates src)
        {
            if (src == null) return null;
            return new()
            {
                latitude = src.latitude,
                longitude = src.longitude
            };
        }
        public static Coordinates ToDto(this Coordenadas src)
        {
            if (src == null) return null;
            return new()
            {
                latitude = src.latitude,
                longitude = src.longitude
            };
        }

        /// <summary>
        /// Named ToEnderecoEntrega rather than ToModel, so callers invoke it by that name. A source
        /// with null coordinates yields coordenadas null while every address field is still copied.
        /// </summary>
        public static EnderecoEntrega ToEnderecoEntrega(this DeliveryAddress src)
        {
            if (src == null) return null;
            return new()
            {
                cep = src.postalCode,
                numero = src.streetNumber,
                rua = src.streetName,
                complemento = src.complement,
                bairro = src.neighborhood,
                cidade = src.city,
                estado = src.state,
                pais = src.country,
                referencia = src.reference,
                coordenadas = src.coordinates?.ToModel()
            };
        }
        /// <summary>
        /// Reverse mapping: referencia goes back to reference, and coordenadas is converted by
        /// Coordenadas.ToDto only when present.
        /// </summary>
        public static DeliveryAddress ToDeliveryAddress(this EnderecoEntrega src)
        {
            if (src == null) return null;
            return new()
            {
                postalCode = src.cep,
                streetNumber = src.numero,
                streetName = src.rua,
                complement = src.complemento,
                neighborhood = src.bairro,
                city = src.cidade,
                state = src.estado,
                country = src.pais,
                reference = src.referencia,
                coordinates = src.coordenadas?.ToDto()
            };
        }
    }
}
