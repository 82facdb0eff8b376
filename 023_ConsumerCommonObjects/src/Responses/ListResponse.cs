/*
 * ExecutionResponse with a sequence of models. Each constructor passes its outcome arguments to
 * the base, so success and message text follow the same rules there, and Model stays null unless
 * given.
 */
using System;
using System.Collections.Generic;

namespace Consumer.CommonObjects.Responses
{
    public class ListResponse<TModel> : ExecutionResponse
    {
        #region Properties
        public IEnumerable<TModel> Model { get; set; }
        #endregion

        #region Constructors
        public ListResponse() : base()
        {
        }

        public ListResponse(bool success, string message) : base(success, message)
        {
        }

        /// <summary>
        /// Chaining through the two-argument form stores the message in the shared text field
        /// before Model is set.
        /// </summary>
        public ListResponse(bool success, string message, IEnumerable<TModel> model) : this(success, message)
        {
            Model = model;
        }

        public ListResponse(Exception ex) : base(ex)
        {
        }

        public ListResponse(Exception ex, string message) : base(ex, message)
        {
        }

        /// <summary>
        /// Success ends up true, because the parameterless base constructor sets it.
        /// </summary>
        public ListResponse(IEnumerable<TModel> model) : this()
        {
            Model = model;
        }
        #endregion
    }
}
