namespace Gartatec.Collections
{
    /// <summary>
    /// 64 flags in one long, read and written by mask (like BitVector32, one word wider).
    /// </summary>
    public struct BitVector64
    {
        private long data;

        public BitVector64(long data)
        {
            this.data = data;
        }

        public long Data
        {
            get { return data; }
        }

        /// <summary>
        /// True when every bit of the mask is set.
        /// </summary>
        public bool this[long mask]
        {
            get { return (data & mask) == mask; }
            set
            {
                if (value)
                    data |= mask;
                else
                    data &= ~mask;
            }
        }
    }
}
