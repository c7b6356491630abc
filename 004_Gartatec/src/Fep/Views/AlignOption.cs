/*
 * Packs eight on/off alignment constraints into one BitVector32, each read or written through a
 * bool property backed by a static mask. The masks are chained with CreateMask, so each takes the
 * next bit in declaration order: AutoCloseMask is 1, OrthoMask 2, and so on up to
 * MidpointOfSideMask at 128. Data exposes the packed int so an option set can be kept as a number
 * and rebuilt through the constructor. Default turns all eight on. Reset and Disable cover only
 * six of them, and neither touches Ortho or Parallel.
 */
using System.Collections.Specialized;

namespace Gartatec.Fep.Views
{
    /// <summary>
    /// マウスポインタ位置調整の制約オプションを表す型。
    /// </summary>
    public struct AlignOption
    {
        /// <summary>
        /// 自動クローズマスクを取得します。
        /// </summary>
        public static readonly int AutoCloseMask = BitVector32.CreateMask();
        /// <summary>
        /// 直交マスクを取得します。
        /// </summary>
        public static readonly int OrthoMask = BitVector32.CreateMask(AutoCloseMask);
        /// <summary>
        /// 平行マスクを取得します。
        /// </summary>
        public static readonly int ParallelMask = BitVector32.CreateMask(OrthoMask);
        /// <summary>
        /// コーナーマスクを取得します。
        /// </summary>
        public static readonly int CornerMask = BitVector32.CreateMask(ParallelMask);
        /// <summary>
        /// 0/90/45マスクを取得します。
        /// </summary>
        public static readonly int HorzVert45Mask = BitVector32.CreateMask(CornerMask);
        /// <summary>
        /// 部屋側辺マスクを取得します。
        /// </summary>
        public static readonly int RoomSideMask = BitVector32.CreateMask(HorzVert45Mask);
        /// <summary>
        /// 部屋コーナーマスクを取得します。
        /// </summary>
        public static readonly int RoomCornerMask = BitVector32.CreateMask(RoomSideMask);
        /// <summary>
        /// 辺中点マスクを取得します。
        /// </summary>
        public static readonly int MidpointOfSideMask = BitVector32.CreateMask(RoomCornerMask);
        /// <summary>
        /// 新規オプションを初期化します。
        /// </summary>
        public AlignOption(int data)
        {
            // Any int is accepted and kept whole, including bits above the eight masks. For
            // example, new AlignOption(5) turns on AutoClose (1) and Parallel (4).
            options = new BitVector32(data);
        }

        /// <summary>
        /// AlignOption is a struct, so assigning it copies these bits and setters change only the
        /// copy they run on. A setter called directly on the static readonly Default works on a
        /// temporary copy and leaves Default unchanged.
        /// </summary>
        BitVector32 options;
       
        /// <summary>
        /// オプションデータを取得します。
        /// </summary>
        public int Data
        {
            // Returns the packed value, for example 255 for Default (1|2|4|...|128); passing it
            // back to the constructor restores the same flags.
            get { return options.Data; }
        }
        /// <summary>
        /// 自動クローズマスクが有効であるか否かを取得または設定します。
        /// </summary>
        public bool AutoClose
        {
            // With a single-bit mask, the BitVector32 indexer reads that bit, and the setter sets
            // or clears only that bit, leaving the others as they were.
            get { return options[AutoCloseMask]; }
            set { options[AutoCloseMask] = value; }
        }
        /// <summary>
        /// 直交マスクが有効であるか否かを取得または設定します。
        /// </summary>
        public bool Ortho
        {
            get { return options[OrthoMask]; }
            set { options[OrthoMask] = value; }
        }
        /// <summary>
        /// 平行マスクが有効であるか否かを取得または設定します。
        /// </summary>
        public bool Parallel
        {
            get { return options[ParallelMask]; }
            set { options[ParallelMask] = value; }
        }
        /// <summary>
        /// コーナーマスクが有効であるか否かを取得または設定します。
        /// </summary>
        public bool Corner
        {
            get { return options[CornerMask]; }
            set { options[CornerMask] = value; }
        }
        /// <summary>
        /// 0/90/45マスクが有効であるか否かを取得または設定します。
        /// </summary>
        public bool HorzVert45
        {
            get { return options[HorzVert45Mask]; }
            set { options[HorzVert45Mask] = value; }
        }
        /// <summary>
        /// 部屋側辺マスクが有効であるか否かを取得または設定します。
        /// </summary>
        public bool RoomSide
        {
            get { return options[RoomSideMask]; }
            set { options[RoomSideMask] = value; }
        }
        /// <summary>
        ///  部屋コーナーマスクが有効であるか否かを取得または設定します。
        /// </summary>
        public bool RoomCorner
        {
            get { return options[RoomCornerMask]; }
            set { options[RoomCornerMask] = value; }
        }
        /// <summary>
        /// 辺中点マスクが有効であるか否かを取得または設定します。
        /// </summary>
        public bool MidpointOfSide
        {
            get { return options[MidpointOfSideMask]; }
            set { options[MidpointOfSideMask] = value; }
        }
        /// <summary>
        /// 初期オプションを取得します。
        /// </summary>
        public static readonly AlignOption Default =new AlignOption( 
            AutoCloseMask |
            OrthoMask |
            ParallelMask |
            CornerMask |
            HorzVert45Mask |
            RoomSideMask |
            RoomCornerMask |
            MidpointOfSideMask);
            
        /// <summary>
        /// True when the six flags cleared by Reset are all off; Ortho and Parallel are not
        /// checked, so an option with only Ortho set still returns true.
        /// </summary>
        public bool Disable
        {
            get
            {
                return !Corner && !AutoClose && !RoomSide && !RoomCorner &&!HorzVert45 && !MidpointOfSide;
            }
        }
        /// <summary>
        /// オプションを初期化します。
        /// </summary>
        public void Reset()
        {
            // Clears the same six flags that Disable tests, so Disable is true right after this
            // call; Ortho and Parallel keep their values, so Data need not become 0.
            Corner = false;
            AutoClose = false;
            RoomSide = false;
            RoomCorner = false;
            HorzVert45 = false;
            MidpointOfSide = false;

        }
    }
}
