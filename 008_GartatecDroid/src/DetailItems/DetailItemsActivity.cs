/*
 * Base activity that uses a DetailItemsLayout as its whole content view. It wires the layout to
 * the activity: lifecycle owner, fragment manager, activity-start and permission-request
 * delegates, and value-change notification. Activity results and permission results received by
 * the activity are forwarded to the layout. Subclasses supply the layout through CreateEditLayout
 * and can react to the optional Done menu by overriding OnDoneItemSelected.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Gartatec.Droid.App;
using System;

namespace Gartatec.Droid.DetailItems
{
    public abstract class DetailItemsActivity<TDataContextType> : StackFragmentActivity, IActivityResultLauncherRegister
    {
        /// <summary>
        /// 创建编辑详情项列表布局.
        /// </summary>
        protected abstract DetailItemsLayout<TDataContextType> CreateEditLayout();

        /// <summary>
        /// 编辑详情布局.
        /// </summary>
        protected DetailItemsLayout<TDataContextType> EditLayout { get; set; }

        /// <summary>
        /// The FrameLayout id which used to add fragment.
        /// </summary>
        public override int ContainerId => EditLayout.Id;

        /// <summary>
        /// 是否显示右上角菜单, 默认显示.
        /// </summary>
        public virtual bool MenuVisible => true;

        /// <summary>
        /// 详情项发生修改时回调.
        /// </summary>
        public Action<TDataContextType> ValueChanged { get; set; }

        /// <inheritdoc />
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // 初始化刷新区域
            InitEditLayout();
        }

        /// <summary>
        /// 初始化编辑详情布局.
        /// </summary>
        protected virtual void InitEditLayout()
        {
            EditLayout = CreateEditLayout();
            // A generated id is required because ContainerId returns EditLayout.Id, so fragments
            // are placed inside this layout. The id has to be assigned before any fragment is
            // added.
            EditLayout.Id = View.GenerateViewId();

            // 绑定生命周期, 用于LiveData的监听
            EditLayout.LifecycleOwner = this;
            // 为详情项的弹窗设置FragmentManager
            EditLayout.FragmentManager = SupportFragmentManager;

            // 监听Activity启动
            EditLayout.StartActivityForResultAction = (i, c) => { StartActivityForResult(i, c); };
            EditLayout.RequestPermissionsAction = (p, c) => { RequestPermissions(p, c); };

            // 监听详情项修改
            EditLayout.ValueChanged = s => ValueChanged?.Invoke(s);

            // 初始化详情项
            EditLayout.RegisterForActivityResult(this);
            // Runs after all delegates and the result registration are assigned, so the layout
            // already holds them when its items are built.
            EditLayout.InitItems();

            SetContentView(EditLayout);
        }
        
        /// <inheritdoc />
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode, Intent data)
        {
            // Forwarded for every request code; no filtering by request code happens here.
            base.OnActivityResult(requestCode, resultCode, data);

            // 处理选择头像回调
            EditLayout.OnActivityResult(requestCode, (int)resultCode, data);
        }

        /// <inheritdoc />
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            EditLayout.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        /// <inheritdoc />
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // 右上角添加"完成"菜单
            if (MenuVisible)
            {
                // The Done action appears only when MenuVisible is true. Its clicks are routed
                // through OnOptionsItemSelected.
                MenuInflater.Inflate(Resource.Menu.menu_done, menu);
            }

            return base.OnCreateOptionsMenu(menu);
        }

        /// <inheritdoc />
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // 右上角添加"完成"按钮点击事件
            if (Resource.Id.action_done == item.ItemId)
            {
                OnDoneItemSelected();
            }

            // Base handling still runs after OnDoneItemSelected, whatever the subclass does.
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// 右上角"完成"按钮被点击，子类可重写此方法来实现"完成"响应
        /// </summary>
        public virtual void OnDoneItemSelected()
        {
        }
    }
}
