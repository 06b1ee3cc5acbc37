/*
 * Carries a product's identifiers, description, image and merchant contact details as plain
 * settable properties, with no behaviour of its own.
 */
namespace BELVOVEX.Model
{
    /// <summary>
    /// One product row of the Home list, as WebService.GetProduct fills it.
    /// </summary>
    public class ProductData
    {
        /// <summary>
        /// vmHome passes the last row's ProductID to GetProduct as lastID, so the next page starts
        /// after this product.
        /// </summary>
        public int ProductID { get; set; }
        public int ProductItemID { get; set; }
        public string ProductDescription { get; set; }
        public string ProductImage { get; set; }
        public string MerchantURL { get; set; }
        public string MerchantName { get; set; }
        public string MerchantAddress { get; set; }
        public string MerchantMobile { get; set; }
        public string MerchantOffice { get; set; }
        public string MerchantFax { get; set; }
        public string MerchantEmail { get; set; }
    }
}
