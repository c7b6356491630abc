namespace Gartatec.Collections
{
    /// <summary>
    /// 64 flags kept in one long; the indexer reads or sets the bits of a mask together.
    /// </summary>
    public struct BitVector64
    {
        private long _data;

        public BitVector64(long data)
        {
            _data = data;
        }

        public long Data
        {
            get { return _data; }
        }

        /// <summary>
        /// True when every bit of the mask is set.
        /// </summary>
        public bool this[long mask]
        {
            get { return (_data & mask) == mask; }
            set
            {
                if (value)
                    _data |= mask;
                else
                    _data &= ~mask;
            }
        }
    }
}
