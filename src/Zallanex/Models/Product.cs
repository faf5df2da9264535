namespace Zallanex.Models
{
    /// <summary>
    /// A product the store knows: its id and its price as the store formats it.
    /// </summary>
    public class Product
    {
        /// <summary>
        /// The price is already formatted text from the store, not a number. Both values are kept
        /// as given.
        /// </summary>
        public Product(string formattedPrice, string productIdentifier)
        {
            FormattedPrice = formattedPrice;
            ProductIdentifier = productIdentifier;
        }

        public string FormattedPrice { get; private set; }

        public string ProductIdentifier { get; private set; }
    }
}
