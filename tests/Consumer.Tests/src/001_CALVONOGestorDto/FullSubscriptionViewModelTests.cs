/*
 * Checks that a full subscription view model converts to its licence DTO: the end of validity, the
 * free flag and the nested customer with its detail carry over, and there is no customer when none
 * is set.
 */
using CALVONO.Gestor.Dto;
using System;
using Xunit;

namespace Consumer.Tests.GestorDto
{
    public class FullSubscriptionViewModelTests
    {
        [Fact]
        public void ConvertsSubscriptionToLicenceDto()
        {
            var vm = new FullSubscriptionViewModel
            {
                FinalValidity = new DateTime(2025, 3, 10, 8, 15, 0),
                Free = true,
                Customer = new CustomerViewModel { Id = 42, Name = "Loja", Lat = -23.5, CustomerDetail = new CustomerDetailViewModel { Fiscal = true } }
            };

            var dto = vm.ConvertToAssinaturaCompletaDto();

            // The 08:15 time is replaced by 23:59:59 of the same day, so validity covers the whole
            // of 10 March.
            Assert.Equal(new DateTime(2025, 3, 10, 23, 59, 59), dto.FimValidade);
            Assert.True(dto.Gratuita);
            Assert.Equal(42, dto.Cliente.Codigo);
            Assert.Equal(-23.5m, dto.Cliente.Lat);
            Assert.True(dto.Cliente.ClienteDetalhe.Fiscal);
            Assert.Null(new FullSubscriptionViewModel().ConvertToAssinaturaCompletaDto().Cliente);
        }
    }
}
