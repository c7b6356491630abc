namespace Gartatec.Fep.Model.Shapes
{
    /// <summary> 延迟更新处理 </summary>
    public interface IDelayUpdate
    {
        /// <summary> 是否是延迟更新 </summary>
        bool Delayed { get; set; }
        /// <summary> 请求更新 </summary>
        void Update(bool delay);
    }

    /// <summary> 延迟更新处理 </summary>
    static partial class Shape
    {
        /// <summary> 更新延迟更新图元 </summary>
        /// <param name="modelObj"> Model的实例 </param>
        public static void UpdateAllDelayShapes(object modelObj)
        {
        }

        public delegate void UpdateDelayInnerFun(bool delayedUpdate);

        /// <summary>
        /// With delay false, delayFun runs at once with false. With delay true, it runs at once
        /// with true unless Delayed is set, in which case nothing runs.
        /// </summary>
        public static void UpdateDelayShape(IDelayUpdate iDelay, bool delay, UpdateDelayInnerFun delayFun)
        {
            if (!delay)
            {
                delayFun(false);
                return;
            }

            if (iDelay.Delayed)
            {
                return;
            }

            delayFun(true);
        }

    }
}
