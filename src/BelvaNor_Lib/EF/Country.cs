/*
 * Holds a country's integer Id and name, and nothing more.
 */
namespace BelvaNor_Lib.EF
{
    using System;
    using System.Collections.Generic;

    public partial class Country
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
