/*
 * Holds a product photo's name and the number it is ordered by.
 */
namespace BelvaNor_Lib.Models
{
    public class C_ProductPictures
    {
        public string PhotoName { get; set; }
        public int PhotoOrderBy { get; set; }
    }
}
