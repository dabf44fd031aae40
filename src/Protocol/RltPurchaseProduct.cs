/*
 * Starts a store purchase the server has approved, passing the product and the server's order
 * number to the platform store binding.
 */
namespace Protocol
{
    public class RltPurchaseProduct : RltProtocolBase
    {
        private int orderID;
        private int channel;
        private string productID;

        public RltPurchaseProduct()
        {

        }

        public int OrderID
        {
            get
            {
                return orderID;
            }

            set
            {
                orderID = value;
            }
        }

        public int Channel
        {
            get
            {
                return channel;
            }

            set
            {
                channel = value;
            }
        }

        public string ProductID
        {
            get
            {
                return productID;
            }

            set
            {
                productID = value;
            }
        }

        public override void handler()
        {

            // The order ID goes as a string, so 1024 becomes "1024"; Channel is carried but not
            // read here.
            GoogleAndAppStroeSDKBinding.PurchaseProduct(productID,orderID.ToString());

        }
    }
}
