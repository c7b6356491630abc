namespace Gartatec.M2CloudData
{
    /// <summary>
    /// Sub-contents kept with a product database file: its cloud sync meta.
    /// </summary>
    public interface IProductDBMetas : ICloudSyncMetas
    {
    }
}
