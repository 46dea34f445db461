/*
 * Carries only a category name, used in C_ProductEntity's category list.
 */
namespace BelvaNor_Lib.Models
{
    public class C_ProductCategory
    {
        public string CategoryName { get; set; }
    }
}
