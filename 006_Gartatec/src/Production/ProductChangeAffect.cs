namespace Gartatec.Production
{
    /// <summary>
    /// What a change of a product property affects (ProductPropertyAttribute).
    /// </summary>
    [System.Flags]
    public enum ProductChangeAffect
    {
        None = 0,
        Model = 1,
        Estimation = 2,
        Both = Model | Estimation,
    }
}
