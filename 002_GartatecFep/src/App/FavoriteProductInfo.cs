namespace Gartatec.Fep.App
{
    /// <summary>
    /// A product marked as favourite in one catalog.
    /// </summary>
    public class FavoriteProductInfo
    {
        public string ProductId { get; set; }

        public string CatalogId { get; set; }
    }
}
