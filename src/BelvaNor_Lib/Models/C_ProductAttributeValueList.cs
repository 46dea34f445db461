/*
 * Carries only a colour-squares string for one attribute value.
 */
namespace BelvaNor_Lib.Models
{
    public class C_ProductAttributeValueList
    {
        public string ColorSquaresRgb { get; set; }
    }
}
