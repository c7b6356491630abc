/*
 * Prints an image inside a block, optionally deriving one dimension from the other by the image's
 * aspect ratio. With ImageLayout FitHeight a positive Height fixes the width, and with FitWidth a
 * positive Width fixes the height. Each is capped by a maximum that is absolute when at least 1
 * and otherwise a fraction of the parent's inner width or the document's height. The image size is
 * fetched from the print view, swapped for rotation and cached in ImageSize, which GetPreferedSize
 * and both layout overrides share; when a fit can't apply they fall back to PrintBlock. DrawSelf
 * paints background, image and border, and the XML methods parse enum names leniently.
 */
using System;
using System.Linq;
using System.Xml;

using Gartatec.Xmlable;

namespace Gartatec.Print
{
    //
    // 图片
    //
    [Xmlable("PrintImage", IsUnique=false, OnlyRefByOwner=true)]
    public class PrintImage : PrintBlock
    {
        public PrintImage() : base(){  }
        protected PrintImage(PrintImage rhs) : base(rhs)
        {
            // The cached ImageSize is copied too, so a clone reuses the measured size instead of
            // asking the print view again.
            this.ImageUrl           = rhs.ImageUrl;
            this.ImageFile          = rhs.ImageFile;
            this.ImageLayout        = rhs.ImageLayout;
            this.ImageMaxWidth      = rhs.ImageMaxWidth;
            this.ImageMaxHeight     = rhs.ImageMaxHeight;
            this.ImageHoriAlign     = rhs.ImageHoriAlign;
            this.ImageVertAlign     = rhs.ImageVertAlign;
            this.ImageSize          = rhs.ImageSize;
            this.Rotation           = rhs.Rotation;
        }
        // 克隆自己
        public override PrintObj Clone(bool withChildren)
        {
            // The clone is built by the copy constructor whatever withChildren says.
            return new PrintImage(this);
        }

        //重载
        public override bool SquareByWidth
        {
            // Whenever a fit layout is set this reports false, whatever was assigned; the setter
            // still stores the base value for when layout is None.
            get { return ImageLayout != Gartatec.Print.ImageLayout.None ? false : base.SquareByWidth; }
            set { base.SquareByWidth = value; }
        }

        //简化
        public string Image { get { return string.IsNullOrEmpty(ImageUrl) ? ImageFile : ImageUrl; } }

        // 图片尺寸
        private SizePrt GetImageSize(IPrintView pv)
        {
            // Once measured, the size is reused; nothing here clears it, so it reflects Image and
            // Rotation as they were at first measurement.
            if (ImageSize != null)
                return ImageSize;

            // 计算
            SizePrt size = pv.GetImageSize(Image);
            // Any rotation other than None swaps the sides, e.g. a 400×300 image becomes 300×400
            // for layout.
            if (Rotation != Gartatec.Print.Rotation.None)
                size = new SizePrt(size.Height, size.Width);
            ImageSize = size;
            return ImageSize;
        }
        // 图片最大宽度
        private double MaxWidthValue
        {
            get
            { 
                // Zero or negative means no cap (0). A value of at least 1 is absolute; one in
                // (0,1) is a fraction of the parent's inner width, e.g. 0.5 with parent width 200
                // and horizontal margins 20 gives 90. Without a parent there is no cap.
                if (!PrtMath.IsPositive(ImageMaxWidth))
                    return 0;

                if (PrtMath.AreGreaterOrEqual(ImageMaxWidth, 1))
                    return ImageMaxWidth;

                if (Parent == null)
                    return 0;

                return ImageMaxWidth * (Parent.BoundingRect.Width - Parent.Margin.HorizontalSum);
            }
        }

        // 图片最大高度
        private double MaxHeightValue
        {
            get
            { 
                // Same rule as MaxWidthValue, but a fraction is taken of the document's actual
                // height, e.g. 0.25 of 800 gives 200; without a document there is no cap.
                if (!PrtMath.IsPositive(ImageMaxHeight))
                    return 0;

                if (PrtMath.AreGreaterOrEqual(ImageMaxHeight, 1))
                    return ImageMaxHeight;

                if (Document == null)
                    return 0;

                return ImageMaxHeight * Document.ActualRect.Height;
            }
        }

        //<summary>
        //获取首选尺寸
        //</summary>
        public override SizePrt GetPreferedSize(IPrintSetting ps, IPrintView pv)
        {
            // Width follows Height by the image ratio, e.g. Height 50 on a 400×200 image gives
            // 100, then capped by MaxWidthValue.
            if (ImageLayout == Gartatec.Print.ImageLayout.FitHeight && PrtMath.IsPositive(Height))
            {
                // 计算宽度
                SizePrt imageSize = GetImageSize(pv);
                if (!imageSize.IsHeightEmpty && !imageSize.IsHeightEmpty)
                {
                    double width = Height / imageSize.Height * imageSize.Width;

                    if (PrtMath.IsPositive(MaxWidthValue))
                        width = Math.Min(width, MaxWidthValue);

                    return new SizePrt(width, Height);
                }

            }
            else if (ImageLayout == Gartatec.Print.ImageLayout.FitWidth && PrtMath.IsPositive(Width))
            {
                // 计算高度
                SizePrt imageSize = GetImageSize(pv);
                if (!imageSize.IsWidthEmpty && !imageSize.IsHeightEmpty)
                {
                    // E.g. Width 120 on a 400×300 image gives 90, then capped by MaxHeightValue.
                    double height = Width / imageSize.Width * imageSize.Height;

                    if (PrtMath.IsPositive(MaxHeightValue))
                        height = Math.Min(height, MaxHeightValue);
                    return new SizePrt(Width, height);
                }
            }

            // 缺省
            return base.GetPreferedSize(ps, pv);
        }

        public override void LayoutWidth(IPrintSetting ps, IPrintView pv)
        {
            // The base width pass runs only when the layout is not FitHeight, Height is not
            // positive, or the image size is empty.
            if (!LayoutWidthByHeight(ps, pv))
                base.LayoutWidth(ps, pv);
        }

        private bool LayoutWidthByHeight(IPrintSetting ps, IPrintView pv)
        {
            if (ImageLayout != Gartatec.Print.ImageLayout.FitHeight || !PrtMath.IsPositive(Height))
                return false;

            // 计算宽度
            SizePrt imageSize = GetImageSize(pv);

            if (imageSize.IsWidthEmpty || imageSize.IsHeightEmpty)
                return false;

            double width = Height / imageSize.Height * imageSize.Width;
            if (PrtMath.IsPositive(MaxWidthValue))
                width = Math.Min(width, MaxWidthValue);

            // The actual width is set exactly; the bounding width only grows to fit width plus
            // horizontal margins and is never shrunk, so a wider slot already given is kept.
            ActualRect.SetWidth(width);

            double boundingWidth = width + Margin.HorizontalSum;
            if (BoundingRect.Width < boundingWidth)
                BoundingRect.SetWidth(boundingWidth);

            return true;
        }

        public override void LayoutHeight(IPrintSetting ps, IPrintView pv)
        {
            // The base height pass runs only when the layout is not FitWidth, Width is not
            // positive, or the image size is empty.
            if (!LayoutHeightByWidth(ps, pv))
                base.LayoutHeight(ps, pv);
        }

        private bool LayoutHeightByWidth(IPrintSetting ps, IPrintView pv)
        {
            if (ImageLayout != Gartatec.Print.ImageLayout.FitWidth || !PrtMath.IsPositive(Width))
                return false;

            // 计算高度
            SizePrt imageSize = GetImageSize(pv);

            if (imageSize.IsWidthEmpty || imageSize.IsHeightEmpty)
                return false;

            double height = Width / imageSize.Width * imageSize.Height;

            if (PrtMath.IsPositive(MaxHeightValue))
                height = Math.Min(height, MaxHeightValue);

            // As in LayoutWidthByHeight, the actual height is exact while the bounding height only
            // grows to height plus vertical margins.
            ActualRect.SetHeight(height);

            double boundingHeight = height + Margin.VerticalSum;
            if (BoundingRect.Height < boundingHeight)
                BoundingRect.SetHeight(boundingHeight);

            return true;
        }

        // 具体绘制
        protected override void DrawSelf(IPrintView pv, object dc)
        {
            RectPrt box = ActualRect;

            // Nothing is drawn for an empty rectangle; otherwise the fill goes first, then the
            // image, then the border, so the outline is drawn last.
            if (box.IsEmpty)
                return;

            // 背景
            pv.DrawRect(dc, null, FillColor, box);

            // 图片
            pv.DrawImage(dc, Image, box, ImageHoriAlign, ImageVertAlign, Rotation);

            // 边框
            PrintPen pen = new PrintPen();
            // The border is always one unit thick in BorderColor.
            pen.Thickness = 1;
            pen.Color = BorderColor;
            pv.DrawRect(dc, pen, null, box);
        }

        //<summary>
        //从XmlElement对应元素创建对象.
        //</summary>
        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);

            // ImageFile is resolved through the context by GetUnzippedPathFromAttribute. Missing
            // or unrecognised enum names fall back to None or Center, and a null from
            // RotationFromString becomes None. ImageSize is not loaded, so it is measured at
            // layout.
            this.ImageUrl = XmlToolkit.GetAttribute(xmlEle, "ImageUrl");
            this.ImageFile        = XmlToolkit.GetUnzippedPathFromAttribute(xmlEle, cnt, "ImageFile", null);
            this.ImageLayout      = ImageLayoutFromString(XmlToolkit.GetAttribute(xmlEle, "ImageLayout"));
            this.ImageMaxWidth    = XmlToolkit.GetDoubleAttribute(xmlEle, "ImageMaxWidth", 0);
            this.ImageMaxHeight   = XmlToolkit.GetDoubleAttribute(xmlEle, "ImageMaxHeight", 0);
            this.ImageHoriAlign   = ImageHoriAlignFromString(XmlToolkit.GetAttribute(xmlEle, "ImageHoriAlign"));
            this.ImageVertAlign   = ImageVertAlignFromString(XmlToolkit.GetAttribute(xmlEle, "ImageVertAlign"));
            Rotation? rotation    = PrintObj.RotationFromString(XmlToolkit.GetAttribute(xmlEle, "Rotation"));
            Rotation = rotation == null ? Gartatec.Print.Rotation.None : rotation.Value;
        }

        //<summary>
        //保存对象信息到XmlElement.
        //</summary>
        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);

            XmlToolkit.SetAttribute(xmlEle, "ImageUrl", ImageUrl);
            // The image file is saved as a referenced file of type Image through the context
            // rather than as a plain attribute.
            XmlToolkit.SetReferencedFileAttribute(xmlEle, cnt, "ImageFile", ImageFile, null, null, RefFileType.Image);
            // None layout and Center alignments are left out, matching the defaults FromXml
            // restores when the attribute is absent; the max values and Rotation are always
            // written.
            if (ImageLayout != Gartatec.Print.ImageLayout.None) XmlToolkit.SetAttribute(xmlEle, "ImageLayout", ImageLayoutToString(ImageLayout));
            XmlToolkit.SetAttribute(xmlEle, "ImageMaxWidth", ImageMaxWidth);
            XmlToolkit.SetAttribute(xmlEle, "ImageMaxHeight", ImageMaxHeight);
            if (ImageHoriAlign != Gartatec.Print.ImageHoriAlign.Center) XmlToolkit.SetAttribute(xmlEle, "ImageHoriAlign", ImageHoriAlignToString(ImageHoriAlign));
            if (ImageVertAlign != Gartatec.Print.ImageVertAlign.Center) XmlToolkit.SetAttribute(xmlEle, "ImageVertAlign", ImageVertAlignToString(ImageVertAlign));
            XmlToolkit.SetAttribute(xmlEle, "Rotation", PrintObj.RotationToString(Rotation));
        }

        #region 数据
        // 图片地址
        public string ImageUrl
        {
            get { return _imageUrl; }
            set { _imageUrl = value; }
        }
        private string _imageUrl;

        // 图片文件
        public string ImageFile
        {
            get { return _imageFile; }
            set { _imageFile = value; }
        }
        private string _imageFile;

        // 图片布局
        public ImageLayout ImageLayout
        {
            get { return _imageLayout; }
            set { _imageLayout = value; }
        }
        private ImageLayout _imageLayout = Gartatec.Print.ImageLayout.None;

        // 图片最大宽度
        public double ImageMaxWidth
        {
            get { return _imageMaxWidth; }
            set { _imageMaxWidth = value; }
        }
        private double _imageMaxWidth;

        // 图片最大高度
        public double ImageMaxHeight
        {
            get { return _imageMaxHeight; }
            set { _imageMaxHeight = value; }
        }
        private double _imageMaxHeight;

        // 横向对齐
        public ImageHoriAlign ImageHoriAlign
        {
            get { return _imageHoriAlign; }
            set { _imageHoriAlign = value; }
        }
        private ImageHoriAlign _imageHoriAlign = Gartatec.Print.ImageHoriAlign.Center;

        // 纵向对齐
        public ImageVertAlign ImageVertAlign
        {
            get { return _imageVertAlign; }
            set { _imageVertAlign = value; }
        }
        private ImageVertAlign _imageVertAlign = Gartatec.Print.ImageVertAlign.Center;

        // 大小(内部)
        private SizePrt ImageSize { get; set; }

        // 图片显示的旋转度
        public Rotation Rotation
        {
            get { return _rotation; }
            set { _rotation = value; }
        }
        private Rotation _rotation = Gartatec.Print.Rotation.None;

        #endregion

        // 编码
        public static string ImageLayoutToString(ImageLayout value)
        {
            // The enum name produced here is what ImageLayoutFromString parses back, trimmed and
            // case-insensitive.
            return value.ToString();
        } 
        public static ImageLayout ImageLayoutFromString(string str)
        {
            if (string.IsNullOrEmpty(str))
                return Gartatec.Print.ImageLayout.None;

            try
            {
                // Enum.Parse throws on an unknown name, which the catch turns into None; it also
                // accepts numeric strings.
                return (ImageLayout)Enum.Parse(typeof(ImageLayout), str.Trim(), true);
            }
            catch (Exception)
            {
                return Gartatec.Print.ImageLayout.None;
            }
        }

        public static string ImageHoriAlignToString(ImageHoriAlign value)
        {
            return value.ToString();
        } 
        public static ImageHoriAlign ImageHoriAlignFromString(string str)
        {
            if (string.IsNullOrEmpty(str))
                return Gartatec.Print.ImageHoriAlign.Center;

            try
            {
                // An empty, missing or unknown alignment name gives Center, the same default the
                // field starts with.
                return (ImageHoriAlign)Enum.Parse(typeof(ImageHoriAlign), str.Trim(), true);
            }
            catch (Exception)
            {
                return Gartatec.Print.ImageHoriAlign.Center;
            }
        }

        public static string ImageVertAlignToString(ImageVertAlign value)
        {
            return value.ToString();
        } 
        public static ImageVertAlign ImageVertAlignFromString(string str)
        {
            if (string.IsNullOrEmpty(str))
                return Gartatec.Print.ImageVertAlign.Center;

            try
            {
                // Same lenient parse as the horizontal alignment: anything Enum.Parse rejects
                // becomes Center.
                return (ImageVertAlign)Enum.Parse(typeof(ImageVertAlign), str.Trim(), true);
            }
            catch (Exception)
            {
                return Gartatec.Print.ImageVertAlign.Center;
            }
        }
    }
}
