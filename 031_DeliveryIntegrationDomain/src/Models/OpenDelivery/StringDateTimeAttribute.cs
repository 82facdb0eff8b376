/*
 * Validation attribute placed on the string date-time properties of Schedule and Takeout, allowed
 * once per property, field or parameter.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.OpenDelivery
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false)]
	public class StringDateTimeAttribute : ValidationAttribute
	{
		public StringDateTimeAttribute() : base() { }
    }
}
