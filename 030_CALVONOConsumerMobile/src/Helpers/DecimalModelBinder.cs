/*
 * Binds decimals using the thread's current culture, so under a comma-separator culture the input
 * 1,5 becomes 1.5. Text that cannot be parsed records its FormatException in ModelState and binds
 * null.
 */
using System;
using System.Globalization;
using System.Web.Mvc;

namespace CALVONO.Consumer.Mobile.Helpers
{
    public class DecimalModelBinder : IModelBinder
    {
        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            var valueResult = bindingContext.ValueProvider.GetValue(bindingContext.ModelName);
            ModelState modelState = new ModelState { Value = valueResult };
            object actualValue = null;

            try { actualValue = Convert.ToDecimal(valueResult.AttemptedValue, CultureInfo.CurrentCulture);}
            catch (FormatException e){modelState.Errors.Add(e);}

            bindingContext.ModelState.Add(bindingContext.ModelName, modelState);
            return actualValue;
        }
    }
}
