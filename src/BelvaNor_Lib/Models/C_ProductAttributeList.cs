/*
 * Wraps a list of C_ProductAttributeValueList entries.
 */
using System.Collections.Generic;

namespace BelvaNor_Lib.Models
{
    public class C_ProductAttributeList
    {
        /// <summary>
        /// Not initialised, so it is null until assigned.
        /// </summary>
        public List<C_ProductAttributeValueList> C_ProductAttributeValueList { get; set; }
    }
}
