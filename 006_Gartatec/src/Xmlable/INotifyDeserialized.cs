namespace Gartatec.Xmlable
{
    /// <summary>
    /// The root object of a load is told when the whole graph has been read.
    /// </summary>
    public interface INotifyDeserialized
    {
        void OnDeserialized();
    }
}
