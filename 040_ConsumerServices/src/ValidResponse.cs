using Consumer.Abstractions.Operations;
using Consumer.CommonObjects;

namespace Consumer.Services
{
    /// <summary>
    /// Result of a check: Value tells whether it passed, Message carries the accompanying text.
    /// </summary>
    public class ValidResponse : IResponseInfo<bool>
    {
        public ValidResponse() { }

        #region [ Propriedades ]

        /// <summary>
        /// Defaults to false, so a new response reads as not valid until set.
        /// </summary>
        public bool Value { get; set; }

        public string Message { get; set; }

        #endregion

    }
}
