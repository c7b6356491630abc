/*
 * Image items whose value is a file path, displayed as a 30 dp centre-cropped thumbnail. Tapping
 * opens the photo album when permission is already held; otherwise storage write permission is
 * requested, and the album opens once the first result is granted. The chosen URI is resolved to a
 * file path and stored with SetUIValue. RefreshItem loads that file as a bitmap, falling back to a
 * placeholder icon. The one-parameter variant uses string values with a plain ValueConverter.
 */
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using Gartatec.Droid.Utils;

namespace Gartatec.Droid.DetailItems
{
    /// <summary>
    /// 首行ImageView.
    /// </summary>
    /// <typeparam name="TDataContextType">数据上下文类型.</typeparam>
    public class ImageItem<TDataContextType> : ImageItem<TDataContextType, string>
    {
        /// <inheritdoc />
        public ImageItem(IDetailItemHost<TDataContextType> host) : base(host)
        {
            Converter = new ValueConverter<string>();
        }
    }
    
    /// <summary>
    /// 首行ImageView.
    /// </summary>
    /// <typeparam name="TDataContextType">数据上下文类型.</typeparam>
    /// <typeparam name="TValueType">详情项Value真实类型(Model).</typeparam>
    public class ImageItem<TDataContextType, TValueType> : CommonDetailItem<TDataContextType, TValueType, string>
    {
        /// <inheritdoc />
        public ImageItem(IDetailItemHost<TDataContextType> host) : base(host)
        {
        }

        /// <summary>
        /// 图片保存路径.
        /// </summary>
        public string ImagePath { get; set; }

        /// <inheritdoc />
        protected override void OnInitWidgetView(ViewGroup widgetLayout)
        {
            base.OnInitWidgetView(widgetLayout);

            // Dip2Px converts 30 dp to pixels, so the thumbnail keeps the same physical size
            // across screen densities.
            int iconSize = DeviceUtil.Dip2Px(Context, 30);
            ImageView imageView = new ImageView(Context);
            imageView.SetScaleType(ImageView.ScaleType.CenterCrop);
            imageView.LayoutParameters = new ViewGroup.LayoutParams(iconSize, iconSize);
            widgetLayout.AddView(imageView);
        }

        /// <inheritdoc />
        public override void OnItemClicked(View? view)
        {
            if (PermissionManager.CheckOpenAlbumPermission(Context))
            {
                // The album intent is created with false both here and after permission is
                // granted, so both paths launch the same intent.
                Intent intent = PhotoHelper.CreateOpenAlbumIntent(false);
                StartActivityForResult(intent);
            }
            else
            {
                RequestPermissions(new string[]{Android.Manifest.Permission.WriteExternalStorage});
            }
        }

        /// <inheritdoc />
        public override void OnActivityResult(int requestCode, int resultCode, Intent? data)
        {
            if ((int)Android.App.Result.Ok != resultCode)
            {
                // A cancelled or failed pick leaves the current value unchanged.
                return;
            }

            // 拍照或选择照片
            string filePath = FileUtil.GetFilePathFromUri(Context, data.Data);

            SetUIValue(filePath);
        }

        /// <inheritdoc />
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Only the first grant result is checked, matching the single permission requested in
            // OnItemClicked. A denial does nothing.
            if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
            {
                // 先权限申请成功再拉起打开图库
                Intent intent = PhotoHelper.CreateOpenAlbumIntent(false);
                StartActivityForResult(intent);
            }
        }

        /// <inheritdoc />
        public override void RefreshItem()
        {
            base.RefreshItem();
            
            Bitmap bmp = BitmapHelper.FromFile(GetUIValue());
            var imageView = GetWidgetView() as ImageView;
            // When no bitmap is returned, the placeholder icon replaces whatever image was shown
            // before.
            if (null != bmp)
            {
                imageView.SetImageBitmap(bmp);
            }
            else
            {
                imageView.SetImageResource(Resource.Drawable.ic_photo_black_24dp);
            }
        } 
    }
}
