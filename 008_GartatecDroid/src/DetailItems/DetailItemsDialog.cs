/*
 * Obsolete alert-dialog host for a DetailItemsLayout bound to a data context. The layout is built
 * on the first Show and reused on later calls. The positive Done button is created with a null
 * listener, and its Click handler is attached only after the dialog is shown. Activity and
 * permission results must be passed in by the owning activity through OnActivityResult and
 * OnRequestPermissionsResult, which forward them to the layout.
 */
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using Dialog = Android.App.AlertDialog;

namespace Gartatec.Droid.DetailItems
{
    /// <summary>
    /// 详情项弹窗抽象类.
    /// </summary>
    /// <typeparam name="TDataContextType">数据上下文类型</typeparam>
    [Obsolete("Use DetailItemsDialogFragment instead")]
    public abstract class DetailItemsDialog<TDataContextType> : Dialog
    {
        /// <summary>
        /// 创建详情项列表布局.
        /// </summary>
        /// <param name="dataContext">数据上下文类型</param>
        protected abstract DetailItemsLayout<TDataContextType> CreateEditLayout(TDataContextType dataContext);

        /// <summary>
        /// 数据上下文.
        /// </summary>
        public TDataContextType DataContext { get; set; }

        /// <summary>
        /// 详情项列表布局.
        /// </summary>
        protected DetailItemsLayout<TDataContextType> EditLayout { get; private set; }

        /// <summary>
        /// 保存按钮.
        /// </summary>
        protected Button DoneButton { get; private set; }

        /// <summary>
        /// 点击"保存"按钮回调.
        /// </summary>
        public Action<DetailItemsDialog<TDataContextType>> DoneButtonClickedAction { get; set; }

        /// <summary>
        /// 拍照或从图库选择文件回调.
        /// </summary>
        public Action<Intent, int> StartActivityForResultAction { get; set; }

        /// <summary>
        /// 动态申请权限回调.
        /// </summary>
        public Action<string[], int> RequestPermissionsAction { get; set; }

        // RequestPermissionsAction中申请权限成功之后, 必须在Activity的回调里面回调这里的OnRequestPermissionsResult方法

        /// <inheritdoc />
        /// <param name="context">Context.</param>
        /// <param name="dataContext">当前详情项对应的数据上下文</param>
        public DetailItemsDialog(Context context, TDataContextType dataContext): base(context)
        {
            DataContext = dataContext;

            // 不允许取消
            this.SetCancelable(false);
        }

        /// <inheritdoc />
        public override void Show()
        {
            // Order matters here. The view and button text must be set before base.Show builds the
            // dialog, and GetButton returns the positive button only after Show.
            InitDialog();
            base.Show();
            InitButtons();
        }

        /// <summary>
        /// 初始化弹窗.
        /// </summary>
        protected virtual void InitDialog()
        {
            // 详情项
            if (null == EditLayout)
            {
                EditLayout = CreateEditLayout(DataContext);

                EditLayout.InitItems();

                // The lambdas read the dialog's properties at call time, so
                // StartActivityForResultAction and RequestPermissionsAction can be assigned or
                // replaced after the first Show.
                EditLayout.StartActivityForResultAction = (i, c) => StartActivityForResultAction?.Invoke(i, c);
                EditLayout.RequestPermissionsAction = (s, i) => RequestPermissionsAction?.Invoke(s, i);

                SetView(EditLayout);
            }

            // 保存按钮.
            SetButton((int)DialogButtonType.Positive, Context.GetString(Resource.String.done),
                (IDialogInterfaceOnClickListener)null);
        }

        /// <summary>
        /// 初始化按钮.
        /// </summary>
        protected virtual void InitButtons()
        {
            DoneButton = GetButton((int)DialogButtonType.Positive);
            // Removing the handler before adding it keeps exactly one subscription when Show is
            // called more than once.
            DoneButton.Click -= DoneButtonClicked;
            DoneButton.Click += DoneButtonClicked;
        }

        /// <summary>
        /// 弹窗中"完成"按钮被点击时响应.
        /// </summary>
        protected virtual void DoneButtonClicked(object s, EventArgs e)
        {
            // The dialog is dismissed first and then the callback runs. The callback receives this
            // dialog, so it can read DataContext.
            Dismiss();

            DoneButtonClickedAction?.Invoke(this);
        }

        /// <summary>
        /// Activity回调处理.
        /// </summary>
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent? data)
        {
            // EditLayout stays null until the first Show, so both forwarding methods require the
            // dialog to have been shown.
            EditLayout.OnActivityResult(requestCode, resultCode, data);
        }

        /// <summary>
        /// 权限申请回调处理.
        /// </summary>
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            EditLayout.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
