namespace Gartatec.Fep.App
{
    /// <summary>
    /// One favourite: a product of one catalog, by its FEP ID.
    /// </summary>
    public class FavoriteProductInfo
    {
        public string CatalogId { get; set; }

        public string ProductId { get; set; }
    }
}
