/*
 * ExecutionResponse with a single typed model. Each constructor passes its outcome arguments to
 * the base, so success and message text follow the base rules, and Model keeps its default unless
 * given.
 */
using System;

namespace Consumer.CommonObjects.Responses
{
    public class SingleResponse<TModel> : ExecutionResponse
    {
        #region Properties
        public TModel Model { get; set; }
        #endregion

        #region Constructors
        public SingleResponse() : base()
        {
        }

        public SingleResponse(bool success, string message) : base(success, message)
        {
        }

        /// <summary>
        /// Chaining through the two-argument form stores the message before Model is set.
        /// </summary>
        public SingleResponse(bool success, string message, TModel model) : this(success, message)
        {
            Model = model;
        }

        public SingleResponse(Exception ex) : base(ex)
        {
        }

        public SingleResponse(Exception ex, string message) : base(ex, message)
        {
        }

        /// <summary>
        /// Success ends up true, because the parameterless base constructor sets it.
        /// </summary>
        public SingleResponse(TModel model) : this()
        {
            Model = model;
        }
        #endregion
    }
}
