namespace Gartatec.Production
{
    /// <summary>
    /// To specify what would be affected if a proerty of an IProduct is changed
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public sealed class ProductPropertyAttribute : System.Attribute
    {
        /// <summary>
        /// Records which dependent data a change to the tagged product property affects.
        /// </summary>
        private ProductChangeAffect _propertyInfo;

        // This is a positional attribute
        public ProductPropertyAttribute(ProductChangeAffect info)
        {
            _propertyInfo = info;
        }

        public ProductChangeAffect PropertyAffectInfo
        {
            get { return _propertyInfo; }
        }
    }


    /// <summary>
    /// Allowed once per property and not inherited by overriding properties. It carries an integer
    /// ordering value.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property,
        Inherited = false, AllowMultiple = false)]
    public sealed class OrderAttribute : System.Attribute
    {
        private readonly int _order;

        public OrderAttribute(int order)
        {
            _order = order;
        }

        public int Order
        {
            get { return _order; }
        }
    }
}
