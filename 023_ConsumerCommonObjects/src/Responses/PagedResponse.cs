/*
 * ExecutionResponse with one page of models plus the paging figures. PageCount is computed on
 * every read from ItemsCount and PageSize and is never stored, so callers set those two
 * properties. The error constructor marks failure.
 */
using System.Collections.Generic;

namespace Consumer.CommonObjects.Responses
{
    public class PagedResponse<TModel> : ExecutionResponse
    {
        #region Properties
        public IEnumerable<TModel> Model { get; set; }
        public int PageSize { get; set; }
        public int PageNumber { get; set; }
        public int ItemsCount { get; set; }
        public int PageCount
        {
            get
            {
                // The division rounds up. For example, 25 items with PageSize 10 gives 2.5, which
                // is cut to 2 and then raised to 3. 20 items gives exactly 2, and any count up to
                // PageSize, including 0, stays 1.
                int returnValue = 1;

                // A PageSize of 0 (no pagination: every item in one page) also gives 1.
                if (PageSize > 0 && ItemsCount > PageSize)
                {
                    decimal pageCount = ((decimal)ItemsCount / (decimal)PageSize);
                    returnValue = (int)pageCount;
                    if (pageCount > returnValue) returnValue++;
                }

                return returnValue;
            }
        }
        #endregion

        #region Constructors
        public PagedResponse() : base()
        {
        }

        /// <summary>
        /// Produces a failed response whose text is errorMessage.
        /// </summary>
        public PagedResponse(string errorMessage) : base(false, errorMessage)
        {
        }
        #endregion
    }
}
