using System.Collections.Generic;

/// <summary>
/// The app's own names: its title, its path on the studio's site and its store products.
/// </summary>
public static class App
{
    public const string Name = "Example Kicker";

    public const string EvbebexURL = "example-kicker";

    /// <summary>
    /// The diamond packs in store order; diamonds4, the largest, is the pro pack.
    /// </summary>
    public static readonly List<Product> IAPProducts = new List<Product>
    {
        new Product("diamonds0", "Handful of Diamonds"),
        new Product("diamonds1", "Pouch of Diamonds"),
        new Product("diamonds2", "Bag of Diamonds"),
        new Product("diamonds3", "Chest of Diamonds"),
        new Product("diamonds4", "Pro Pack"),
    };

    public class Product
    {
        public readonly string Id;

        public readonly string Description;

        public Product(string ProductId, string ProductDescription)
        {
            Id = ProductId;
            Description = ProductDescription;
        }

        public string DescriptionLocalized()
        {
            return Loc.L(Description);
        }
    }
}
