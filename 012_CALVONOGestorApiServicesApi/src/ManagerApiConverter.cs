/*
 * Converts between the provider's English-named models and the application's Portuguese-named
 * DTOs, in both directions. Response-to-DTO methods cover segments, subscriptions, customers,
 * computers, fiscal and server info, and TecnoSpeed states, cities, results and company groups.
 * DTO-to-request methods build the outgoing provider requests, and several of them pass an access
 * token into the request constructor. Most methods return null when given null, and the list
 * versions build a new list that skips null elements. Nested objects are converted by reusing the
 * single-item converters, such as the customer detail inside a customer and the customer inside a
 * computer.
 */
using Consumer.Manager.Provider.Models;
using Consumer.Manager.Provider.Models.TecnoSpeedManager;
using CALVONO.Gestor.Dto;
using System.Collections.Generic;
using System.Linq;

namespace CALVONO.Gestor.ApiServices.Api
{
    public static class ManagerApiConverter
    {
        /// <summary>
        /// Copies only the identifier into Codigo and the name into Nome.
        /// </summary>
        public static SegmentoDto SegmentToSegmentoDto(Segment segment)
        {
            if (segment is null)
                return null;

            return new SegmentoDto()
            {
                Codigo = segment.Id,
                Nome = segment.Name
            };
        }

        /// <summary>
        /// Null input gives null, not an empty list. Null elements are dropped, so the result can
        /// be shorter than the input: three segments with one null among them give a list of two
        /// DTOs.
        /// </summary>
        public static ICollection<SegmentoDto> SegmentsToSegmentoDto(this IEnumerable<Segment> segments)
        {
            if (segments is null)
                return null;

            var retorno = new List<SegmentoDto>();
            foreach (var segment in segments)
            {
                if (segment is null)
                    continue;

                var segmentoDto = SegmentToSegmentoDto(segment);
                retorno.Add(segmentoDto);
            }

            return retorno;
        }

        /// <summary>
        /// Declared as an extension on a nullable response. Each of the thirteen subscription
        /// fields is copied one to one into the license DTO, with no conversion of dates, status or
        /// modules.
        /// </summary>
        public static LicencaDto SubscriptionToLicencaDto(this SubscriptionResponse? subscription)
        {
            if (subscription is null)
                return null;

            return new LicencaDto()
            {
                Id = subscription.Id,
                IdComputadorAssociado = subscription.AssociatedComputerId,
                DocumentoPrincipal = subscription.MainDocument,
                RazaoSocial = subscription.CompanyName,
                NomeLicenca = subscription.SubscriptionName,
                Gratuita = subscription.Free,
                NomeComputadorAssociado = subscription.AssociatedComputerName,
                DataInicioUso = subscription.StartedUseIn,
                DataLimiteUso = subscription.UseLimitDate,
                Status = subscription.Status,
                ModulosAdicionais = subscription.AdditionalModules,
                QtdMeses = subscription.QtyMonths,
                DataCriacao = subscription.CreatedAt
            };
        }

        /// <summary>
        /// Same pattern as the segment list: null source gives null, null items are skipped, and
        /// each remaining item goes through SubscriptionToLicencaDto.
        /// </summary>
        public static ICollection<LicencaDto> SubscriptionsToLicencaDto(this IEnumerable<SubscriptionResponse> subscriptions)
        {
            if (subscriptions is null)
                return null;

            var retorno = new List<LicencaDto>();
            foreach (var subscription in subscriptions)
            {
                if (subscription is null)
                    continue;

                var licencaDto = SubscriptionToLicencaDto(subscription);
                retorno.Add(licencaDto);
            }

            return retorno;
        }

        /// <summary>
        /// Copies the encrypted values exactly as received into a new SPackage and a new
        /// SContainer; nothing is decrypted or checked here.
        /// </summary>
        public static SPackage SubscriptionEncryptedToSPackage(this SubscriptionEncryptedResponse subscriptionEncrypted)
        {
            if (subscriptionEncrypted is null)
                return null;

            return new SPackage()
            {
                SSC = subscriptionEncrypted.SSC,
                SContainer = new SContainer()
                {
                    LI = subscriptionEncrypted.SContainer.LI,
                    RK = subscriptionEncrypted.SContainer.RK,
                    SRK = subscriptionEncrypted.SContainer.SRK
                }
            };
        }

        /// <summary>
        /// The nested CustomerDetail is converted through CustomerDetailToClienteDetalhe, so a
        /// customer without detail gets a null ClienteDetalhe. The password field is carried across
        /// into Pass.
        /// </summary>
        public static ClienteDto CustomerToClienteDto(this Customer? customerResponse)
        {
            if (customerResponse is null)
                return null;

            return new ClienteDto()
            {
                Codigo = customerResponse.Id,
                CodigoPai = customerResponse.MainCustomerId,
                CodigoSegmento = customerResponse.SegmentId,
                Nome = customerResponse.Name,
                RazaoSocial = customerResponse.CompanyName,
                Email = customerResponse.Email,
                Pass = customerResponse.Password,
                DocumentoPrincipal = customerResponse.MainDocument,
                DocumentoSecundario = customerResponse.SecondaryDocument,
                EndCep = customerResponse.AddressZipCode,
                EndLogradouro = customerResponse.Address,
                EndNumero = customerResponse.AddressNumber,
                EndComplemento = customerResponse.AddressComplement,
                EndBairro = customerResponse.AddressDistrict,
                EndCidade = customerResponse.AddressCity,
                EndEstado = customerResponse.AddressState,
                Pais = customerResponse.Country,
                Telefone01 = customerResponse.Phone01,
                Telefone02 = customerResponse.Phone02,
                Telefone03 = customerResponse.Phone03,
                Lat = customerResponse.Lat,
                Lon = customerResponse.Lon,
                DataNascimentoAbertura = customerResponse.DateBirthOpening,
                DataInsert = customerResponse.CreatedAt,
                ClienteDetalhe = CustomerDetailToClienteDetalhe(customerResponse.CustomerDetail)
            };
        }

        /// <summary>
        /// Copies the eight detail fields one to one; used by CustomerToClienteDto for the nested
        /// detail.
        /// </summary>
        public static ClienteDetalheDto CustomerDetailToClienteDetalhe(CustomerDetail customerDetail)
        {
            if (customerDetail is null)
                return null;

            return new ClienteDetalheDto()
            {
                PrazoAbertura = customerDetail.OpeningDeadline,
                SistemaGestaoAtual = customerDetail.CurrentManagementSystem,
                NumeroFuncionario = customerDetail.EmployeeNumber,
                MesaComanda = customerDetail.TableTicket,
                DeliveryPorAplicativo = customerDetail.DeliveryByApp,
                DeliveryPorTelefone = customerDetail.DeliveryByPhone,
                Balcao = customerDetail.Balcony,
                Fiscal = customerDetail.Fiscal
            };
        }

        /// <summary>
        /// The cast makes the assignment go to the Id member as ProdutoDto declares it; if
        /// ProdutoFiscallDto hid Id with a member of its own, that member would stay unset.
        /// </summary>
        public static ProdutoFiscallDto GetFiscalCustomerResponseToProdutoFiscallDto(this GetFiscalCustomerResponse response)
        {
            if (response is null)
                return null;

            var retorno = new ProdutoFiscallDto();
            ((ProdutoDto)retorno).Id = response.Id;
            retorno.TecnoSpeedGrupo = response.TecnoSpeedGroup;
            retorno.TecnoSpeedUsuario = response.TecnoSpeedUser;
            retorno.TecnoSpeedSenha = response.TecnoSpeedPassword;
            retorno.NfceCscId = response.NfceCscId;
            retorno.NfceCscToken = response.NfceCscToken;
            retorno.SatSignAc = response.SatSignAc;
            // The response's SatActivationId becomes SatCodigoAtivacao; the other fiscal fields
            // keep matching names apart from the language.
            retorno.SatCodigoAtivacao = response.SatActivationId;

            return retorno;
        }

        /// <summary>
        /// Copies the server record including its created, updated and deleted timestamps, so a
        /// deleted record still converts, with DataDelete filled.
        /// </summary>
        public static ClienteInfoServerDto CustomerInfoServerResponseToClienteInfoServerDto(this CustomerInfoServerResponse response)
        {
            if (response is null)
                return null;

            return new ClienteInfoServerDto()
            {
                Codigo = response.Id,
                CodigoCliente = response.CustomerId,
                CodigoAtivacao = response.ActivationId,
                Hostname = response.Hostname,
                PathDatabase = response.PathDatabase,
                IpEthernet = response.IpEthernet,
                IpWireless = response.IpWireless,
                DataInsert = response.CreatedAt,
                DataUpdate = response.UpdatedAt,
                DataDelete = response.DeletedAt,
            };
        }

        /// <summary>
        /// The target-typed new builds a ComputerDto. The nested customer goes through
        /// CustomerToClienteDto, so a missing customer leaves Cliente null.
        /// </summary>
        public static ComputerDto SaveComputerResponseToComputerDto(this SaveComputerResponse saveComputerResponse)
        {
            if (saveComputerResponse is null)
                return null;

            return new()
            {
                Codigo = saveComputerResponse.Id,
                Nome = saveComputerResponse.Name,
                HashCustomer = saveComputerResponse.CustomerHash,
                IdentificacaoFisica = saveComputerResponse.PhysicalIdentification,
                SistemaOperacional = saveComputerResponse.OperatingSystem,
                Arquitetura = saveComputerResponse.Architecture,
                TamanhoBd = saveComputerResponse.SizeBd,
                VersaoConsumer = saveComputerResponse.ConsumerVersion,
                AtivacaoInicialOffline = saveComputerResponse.InitialActivationOffline,
                Observacoes = saveComputerResponse.Notes,
                Cliente = CustomerToClienteDto(saveComputerResponse.Customer)
            };
        }

        /// <summary>
        /// The TecnoSpeed UF value becomes Sigla, and the IBGE code becomes CodigoIbge.
        /// </summary>
        public static SaaSUfDto StateTecnoSpeedToSaaSUfDto(StateTecnoSpeed state)
        {
            if (state is null)
                return null;

            return new SaaSUfDto()
            {
                CodigoIbge = state.IBGEId,
                Descricao = state.Description,
                Id = state.Id,
                Sigla = state.UF
            };
        }

        /// <summary>
        /// Works on List rather than IEnumerable; null list gives null and null states are skipped.
        /// </summary>
        public static List<SaaSUfDto> StatesTecnoSpeedToSaaSUfDto(this List<StateTecnoSpeed> states)
        {
            if (states is null)
                return null;

            var retorno = new List<SaaSUfDto>();
            foreach (var state in states)
            {
                if (state is null)
                    continue;

                var saaSUfDto = StateTecnoSpeedToSaaSUfDto(state);
                retorno.Add(saaSUfDto);
            }

            return retorno;
        }

        public static SaaSCidadeDto CityTecnoSpeedToSaaSCidadeDto(CityTecnoSpeed city)
        {
            if (city is null)
                return null;

            // The city's UF value goes into IdUf, which links the city to its state DTO.
            return new SaaSCidadeDto()
            {
                CodigoIbge = city.IBGEId,
                Descricao = city.Description,
                IdUf = city.UF,
                Id = city.Id
            };
        }

        /// <summary>
        /// Same null and skip rules as the state list, with each city converted through
        /// CityTecnoSpeedToSaaSCidadeDto.
        /// </summary>
        public static List<SaaSCidadeDto> CitiesTecnoSpeedToSaaSCidadeDto(this List<CityTecnoSpeed> cities)
        {
            if (cities is null)
                return null;

            var ret = new List<SaaSCidadeDto>();
            foreach (var city in cities)
            {
                if (city is null)
                    continue;

                var item = CityTecnoSpeedToSaaSCidadeDto(city);
                ret.Add(item);
            }

            return ret;
        }

        /// <summary>
        /// Copies the four result fields: time, handle, message and success flag.
        /// </summary>
        public static SaaSResultDto TecnoSpeedResponseToSaaSResultDto(this TecnoSpeedResponse response)
        {
            if (response is null)
                return null;

            return new SaaSResultDto()
            {
                DataHora = response.DateTime,
                Handle = response.Handle,
                Mensagem = response.Message,
                Sucesso = response.Success
            };
        }

        /// <summary>
        /// The group fields are always filled, but the company fields come from just one company:
        /// the first whose status is Ativa.
        /// </summary>
        public static SaaSGrupoEmpresaDto CompanyGroupTecnoSpeedResponseToSaaSGrupoEmpresaDto(GetGroupWithCompaniesTecnoSpeedResponse response)
        {
            if (response is null)
                return null;

            var retorno = new SaaSGrupoEmpresaDto()
            {
                GrupoIdentificacao = response.GroupIdentification,
                GrupoDescricao = response.GroupDescription,
                GrupoHandle = response.GroupHandle,
            };

            // The null-conditional operator covers a missing Companies list. When the list is
            // null, empty or has no active company, every Empresa field keeps its default.
            var company = response.Companies?.FirstOrDefault(c => c.CompanyStatus == CompanyTecnoSpeedStatus.Ativa);
            if(company is not null)
            {
                retorno.EmpresaHandle = company.CompanyHandle;
                retorno.EmpresaCnpj = company.CompanyCnpj;
                retorno.EmpresaIdentificacao = company.CompanyIdentification;
                retorno.EmpresaDescricao = company.CompanyDescription;
                retorno.EmpresaRazaoSocial = company.CompanyName;
                retorno.EmpresaIdUf = company.CompanyUF;
                retorno.EmpresaIdCidade = company.CompanyCityId;
                retorno.EmpresaEmail = company.CompanyEmail;
                retorno.EmpresaInscricaoEstadual = company.CompanyStateRegistration;
                retorno.EmpresaEndereco = company.CompanyAddress;
                retorno.EmpresaTelefone = company.CompanyPhone;
                // The status is stored as the numeric value of the enum written as text, so an
                // enum member whose value is 2 becomes "2".
                retorno.EmpresaSituacao = ((int)company.CompanyStatus).ToString();
                retorno.DataExpCertificado = company.CertificateExpirationDate;
            }

            return retorno;
        }

        /// <summary>
        /// Copies id, title, text and URL of the upsell offer without change.
        /// </summary>
        public static UpSellOfferDto GetUpSellOfferDto(this GetUpSellOfferResponse response)
        {
            if (response is null)
                return null;

            return new UpSellOfferDto()
            {
                Id = response.Id,
                Title = response.Title,
                Text = response.Text,
                Url = response.Url
            };
        }

        /// <summary>
        /// Builds a registration request from a customer DTO. Only the fields listed are carried:
        /// parent code, main and secondary documents, and the second and third phones are not set
        /// here.
        /// </summary>
        public static RegisterCustomerRequest ClienteDtoToCustomerRequest(this ClienteDto customer)
        {
            if(customer is null)
                return null;

            var request = new RegisterCustomerRequest()
            {
                Id = customer.Codigo,
                SegmentId = customer.CodigoSegmento,
                Name = customer.Nome,
                CompanyName = customer.RazaoSocial,
                Email = customer.Email,
                Password = customer.Pass,
                AddressZipCode = customer.EndCep,
                Address = customer.EndLogradouro,
                AddressNumber = customer.EndNumero,
                AddressComplement = customer.EndComplemento,
                AddressDistrict = customer.EndBairro,
                AddressCity = customer.EndCidade,
                AddressState = customer.EndEstado,
                Country = customer.Pais,
                Phone01 = customer.Telefone01,
                Lat = customer.Lat,
                Lon = customer.Lon,
            };

            return request;
        }

        /// <summary>
        /// The constructor arguments are positional, so their order must match the request's
        /// constructor; swapping two string values such as name and physical identification would
        /// compile but send the wrong data.
        /// </summary>
        public static GenerateFreeFullSubscriptionRequest ComputerDtoToGenerateFreeFullSubscriptionRequest(this ComputerDto computer, string accessToken)
        {
            if (computer is null)
                return null;

            var request = new GenerateFreeFullSubscriptionRequest(accessToken,
                computer.Nome,
                computer.IdentificacaoFisica,
                computer.SistemaOperacional,
                computer.Arquitetura,
                computer.TamanhoBd,
                computer.VersaoConsumer,
                computer.AtivacaoInicialOffline,
                computer.Observacoes);

            return request;
        }

        /// <summary>
        /// The nested customer request carries only the customer code taken from
        /// subscription.Cliente; no other customer data is sent.
        /// </summary>
        public static ValidateSubscriptionRequest AssinaturaCompletaDtoToValidateSubscriptionRequest(this AssinaturaCompletaDto subscription, string accessToken)
        {
            if (subscription is null)
                return null;

            return new ValidateSubscriptionRequest(accessToken, subscription.Id, subscription.IdentificacaoPedido, subscription.GuidPedido, new CustomerRequest() { Id = subscription.Cliente.Codigo });
        }

        /// <summary>
        /// Unlike ComputerDtoToGenerateFreeFullSubscriptionRequest, this request does not carry
        /// AtivacaoInicialOffline or any customer data.
        /// </summary>
        public static SaveComputerRequest ComputerDtoToSaveComputerRequest(this ComputerDto computer)
        {
            if(computer is null) 
                return null;

            return new SaveComputerRequest()
            {
                Name = computer.Nome,
                PhysicalIdentification = computer.IdentificacaoFisica,
                OperatingSystem = computer.SistemaOperacional,
                Architecture = computer.Arquitetura,
                SizeBd = computer.TamanhoBd,
                ConsumerVersion = computer.VersaoConsumer,
                Notes = computer.Observacoes,
            };
        }

        /// <summary>
        /// Not an extension method. The caller supplies isMain and subscriptionId, which are set
        /// next to the customer fields. The password and country are not copied into the update
        /// request.
        /// </summary>
        public static UpdateCustomerRequest ClienteDtoToUpdateCustomerRequest(bool isMain, int subscriptionId, ClienteDto customer, string accessToken)
        {
            if(customer is null)
                return null;

            return new UpdateCustomerRequest(accessToken)
            {
                MainCustomerId = customer.CodigoPai,
                Id = customer.Codigo,
                SegmentId = customer.CodigoSegmento,
                Name = customer.Nome,
                CompanyName = customer.RazaoSocial,
                Email = customer.Email,
                MainDocument = customer.DocumentoPrincipal,
                SecondaryDocument = customer.DocumentoSecundario,
                AddressZipCode = customer.EndCep,
                Address = customer.EndLogradouro,
                AddressNumber = customer.EndNumero,
                AddressComplement = customer.EndComplemento,
                AddressDistrict = customer.EndBairro,
                AddressCity = customer.EndCidade,
                AddressState = customer.EndEstado,
                Phone01 = customer.Telefone01,
                Lat = customer.Lat,
                Lon = customer.Lon,
                IsMain = isMain,
                SubscriptionId = subscriptionId
            };
        }

        /// <summary>
        /// Copies the company fields back into the provider model, including the certificate bytes
        /// and the NFC-e certificate password, plus the A3 plugin flag and the NFC-e and CF-e SAT
        /// statuses.
        /// </summary>
        public static SaaSCompany SaaSGrupoEmpresaDtoToSaaSCompany(this SaaSGrupoEmpresaDto empresa)
        {
            if(empresa is null)
                return null;

            return new SaaSCompany()
            {
                GroupHandle = empresa.GrupoHandle,
                CompanyHandle = empresa.EmpresaHandle,
                CompanyCertificateByte = empresa.EmpresaCertificadoByte,
                CompanyUF = empresa.EmpresaIdUf,
                CompanyCityId = empresa.EmpresaIdCidade,
                CompanyCnpj = empresa.EmpresaCnpj,
                CompanyStateRegistration = empresa.EmpresaInscricaoEstadual,
                CompanyName = empresa.EmpresaRazaoSocial,
                CompanyIdentification = empresa.EmpresaIdentificacao,
                CompanyDescription = empresa.EmpresaDescricao,
                CompanyStatus = empresa.EmpresaSituacao,
                CompanyEmail = empresa.EmpresaEmail,
                CompanyAddress = empresa.EmpresaEndereco,
                CompanyPhone = empresa.EmpresaTelefone,
                UsePluginA3 = empresa.UtilizarPluginA3,
                CompanyNFCeStatus = empresa.EmpresaNFCeSituacao,
                CompanyCFeSatStatus = empresa.EmpresaCFeSatSituacao,
                CompanyNFCeCertificatePassword = empresa.EmpresaNFCeSenhaCertificado,
            };
        }

        /// <summary>
        /// The seven fiscal values go in by position after the access token, in the order group,
        /// user, password, CSC id, CSC token, SAT sign and SAT activation code.
        /// </summary>
        public static SaveFiscalCustomerRequest ProdutoFiscallDtoToSaveFiscalCustomerRequest(this ProdutoFiscallDto fiscal, string accessToken)
        {
            if(fiscal is null)
                return null;

            return new SaveFiscalCustomerRequest(accessToken, fiscal.TecnoSpeedGrupo, fiscal.TecnoSpeedUsuario, fiscal.TecnoSpeedSenha, fiscal.NfceCscId, fiscal.NfceCscToken, fiscal.SatSignAc, fiscal.SatCodigoAtivacao);
        }

        /// <summary>
        /// The DTO must not be null, since this converter has no null check and reads dto directly.
        /// Only the activation code, hostname, database path and the two IP addresses are sent; the
        /// codes and timestamps are not.
        /// </summary>
        public static SaveCustomerInfoServerRequest ClienteInfoServerDtoToSaveCustomerInfoServerRequest(string accessToken, ClienteInfoServerDto dto)
        {
            return new SaveCustomerInfoServerRequest(accessToken, dto.CodigoAtivacao, dto.Hostname, dto.PathDatabase, dto.IpEthernet, dto.IpWireless);
        }
    }
}
