/*
 * Builds the detail screen for one project: a header summarising its layers, then a single section
 * of items for tools, tags, contacts, forms, photos, management, a note and more info. Most taps
 * are passed to public callbacks that the host sets. The toolbox buttons instead start list
 * activities under fixed request codes, which OnActivityResult matches to refresh the affected
 * item and raise ValueChanged. The model is looked up again from the project pool by the
 * DataContext id on every access, and forms and photos are added to or removed from that model
 * directly. The tags item is built with whatever _editTagsLauncher holds at that moment, so
 * RegisterForActivityResult has to run before InitDetailSections for it to get a launcher.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.Views;
using Android.Content.PM;
using Android.Provider;
using AndroidX.Fragment.App;
using Gartatec.Droid.DetailItems;
using Gartatec.Fep.App.DetailItems;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Utils;
using Gartatec.Droid.App;
using Gartatec.Fep.Model;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Dialogs;
using Gartatec.Fep.Projects;
using Android.OS;
using Gartatec.Utilities;
using Gartatec.Fep.ViewModels;
using AndroidX.Activity.Result.Contract;
using AndroidX.Activity.Result;
using Android.Util;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Detail layout bound to a ProjectInfo; every item in it reads the project through the
    /// DataContext id.
    /// </summary>
    public class DiagramInfoLayout : DetailItemsLayout<Gartatec.Fep.Projects.ProjectInfo>
    {
        #region Event
        /// <summary>
        /// Host-facing callbacks. The int passed to the layer callbacks is the position reported by
        /// the summary header. Each is optional and is invoked with ?., so an unset callback makes
        /// the tap do nothing.
        /// </summary>
        public Action<View> OnLayerAddClicked;
        public Action<int> OnLayerClicked;
        public Action<int> OnLayer3DClicked;
        public Action<int> OnLayerInfoClicked;

        public Action<IFepWorkSheet> OnShowDiagramForm;
        public Action<Gartatec.Fep.App.DetailItems.DiagramManageItem> OnManagementClicked;

        public Action<BaseDetailItem> OnCustomerClicked { get; set; }
        public Action<BaseDetailItem> OnJobSiteClicked { get; set; }
        #endregion

        /// <summary>
        /// Stays null until RegisterForActivityResult runs; it is only handed to the tags item.
        /// </summary>
        DetailItemLauncher<object> _editTagsLauncher;

        /// <summary>
        /// Each code tells OnActivityResult which screen a result came from, so the values must
        /// stay distinct from each other.
        /// </summary>
        const int CUSTOMER_INFO_REQUEST_CODE = 0;
        const int MANAGEMENT_REQUEST_CODE = 2;
        const int TAGS_REQUEST_CODE = 3;
        const int ROOMS_REQUEST_CODE = 4;
        const int PHOTOS_REQUEST_CODE = 5;
        const int ORDERS_REQUEST_CODE = 6;
        const int PRODUCTS_REQUEST_CODE = 7;

        public DiagramInfoLayout(Context context) : base(context)
        {

        }

        public override void RegisterForActivityResult(IActivityResultLauncherRegister creator)
        {
            base.RegisterForActivityResult(creator);

            // The lambda passes the creator a factory instead of registering at once; when it
            // runs, it registers a TagsContract with a callback wrapping the given action.
            _editTagsLauncher = new DetailItemLauncher<object>(action =>
            {
                return creator.RegisterForActivityResult(new TagsContract(), new ActivityResultCallback(action));
            });
        }

        DiagramPhotosItem _photoItem;
        DiagramContactItem _customerItem;
        DiagramFormsItem _formsItem;
        DiagramTagsItem _tagsItem;
        DiagramManageItem _manageItem;
        BaseDetailItem _noteItem;

        /// <summary>
        /// Returns null while DataContext is unset, otherwise the pooled context for the project
        /// id. AddForm, DeleteForm and ShowAddPhotoDialog dereference it without a null check.
        /// </summary>
        ModelContext ModelContext
        {
            get
            {
                if (this.DataContext == null)
                {
                    return null;
                }
                return AppContext.Default.ProjectPool.Get(this.DataContext.Id);
            }
        }

        /// <summary>
        /// Reads through the cloud project manager on every access and has no null guard, so
        /// DataContext must already be set.
        /// </summary>
        Gartatec.Fep.Model.IProjectInfo ProjectInfo
        {
            get
            {
                return Gartatec.M2CloudClient.M2Client.Instance.ProjectMgr.GetProject(this.DataContext.Id).ProjectInfo;
            }
        }

        protected override void InitHeaderView(LinearLayout headerLayout)
        {
            base.InitHeaderView(headerLayout);

            // The lambdas read this layout's callback fields at click time rather than copying
            // them, so handlers assigned after the header is built still fire.
            var layout = new DiagramSummaryLayout(this.Context)
            {
                OnLayerAddClicked = v =>
                {
                    OnLayerAddClicked?.Invoke(v);
                },
                OnLayerItemClicked = position =>
                {
                    OnLayerClicked?.Invoke(position);
                },
                OnLayerInfoClicked = position =>
                {
                    OnLayerInfoClicked?.Invoke(position);
                },
                OnLayer3DViewClicked = position =>
                {
                    OnLayer3DClicked?.Invoke(position);
                }
            };
            // The context is passed once, when the header is built; if DataContext is null at that
            // point, the header gets null.
            layout.SetModelContext(ModelContext);
            headerLayout.AddView(layout);
        }

        /// <summary>
        /// Every item goes into one section, and the order of the AddItem calls is the order shown
        /// on screen.
        /// </summary>
        protected override List<DetailSection> InitDetailSections()
        {
            List<DetailSection> sectionList = new List<DetailSection>();

            //info section
            var sectionInfo = new DetailSection(this);
            sectionList.Add(sectionInfo);

            //    toolbox item
            var toolboxItem = new DiagramMenuItem(this)
            {
                OnRoomsClicked = () =>
                {
                    StartRoomsActivity();
                },
                OnPhotosClicked = () =>
                {
                    StartPhotosActivity();
                },
                OnOrdersClicked = () =>
                {
                    StartOrdersActivity();
                },
                OnProductClicked = () =>
                {
                    StartProductActivity();
                }
            };
            sectionInfo.AddItem(toolboxItem);

            //    tags item
            _tagsItem = new DiagramTagsItem(this, _editTagsLauncher);
            sectionInfo.AddItem(_tagsItem);

            //    Customer Item
            _customerItem = new DiagramContactItem(this)
            {
                Getter = pro => ProjectInfo,
                OnEditCustomerClick = item =>
                {
                    // Editing the customer or the job site is left to the host; the result comes
                    // back through OnActivityResult as CUSTOMER_INFO_REQUEST_CODE.
                    OnCustomerClicked?.Invoke(item);
                },
                OnEditJobSiteClicked = item =>
                {
                    OnJobSiteClicked?.Invoke(item);
                }
            };
            sectionInfo.AddItem(_customerItem);

            //    drawings item
            _formsItem = new DiagramFormsItem(this)
            {
                OnAddClicked = ShowAddFormPopupMenu,
                OnFormClicked = (form, i) =>
                {
                    OnShowDiagramForm?.Invoke(form);
                },
                OnDeleteClicked = form =>
                {
                    ConfirmToDeleteForm(form);
                }
            };
            sectionInfo.AddItem(_formsItem);

            //    photos item
            _photoItem = new DiagramPhotosItem(this)
            {
                OnAddClicked = ShowAddPhotoDialog,
                OnProjectChanged = () =>
                {
                    // The photos item can change the project on its own, so the change is reported
                    // upward here.
                    ValueChanged?.Invoke(this.DataContext);
                },
            };
            sectionInfo.AddItem(_photoItem);

            //    Management Item
            _manageItem = new DiagramManageItem(this)
            {
                OnManageClicked = i =>
                {
                    OnManagementClicked?.Invoke(i);
                }
            };
            sectionInfo.AddItem(_manageItem);

            // Getter and Setter ignore their item argument and go through ProjectInfo. The setter
            // writes the note before raising ValueChanged, so listeners see the new text.
            _noteItem = new LongEditTextItem<ProjectInfo>(this)
            {
                Title = GetString(Resource.String.note),
                Getter = i => ProjectInfo.ProjectNote,
                Setter = (i, s) =>
                {
                    ProjectInfo.ProjectNote = s;
                    ValueChanged?.Invoke(this.DataContext);
                }
            };
            sectionInfo.AddItem(_noteItem);


            // The identity getter hands the item the bound ProjectInfo unchanged.
            var moreItem = new DiagramMoreInfoItem(this)
            {
                Getter = p => p
            };
            sectionInfo.AddItem(moreItem);
            return sectionList;
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Cancelled or failed results are dropped before the switch, so no case below runs
            // without Result.Ok.
            if (resultCode != (int)Result.Ok)
            {
                return;
            }

            switch (requestCode)
            {
                // Customer and management results refresh only when their activity reports a
                // modification; the later cases refresh on any Ok result.
                case CUSTOMER_INFO_REQUEST_CODE:
                    if (ContactInfoActivity.GetModelModifyResult(data))
                    {
                        ValueChanged?.Invoke(DataContext);
                        _customerItem?.RefreshItem();
                    }
                    break;
                case MANAGEMENT_REQUEST_CODE:
                    if (ManagementActivity.GetModelModifyResult(data))
                    {
                        _manageItem.RefreshItem();
                        ValueChanged?.Invoke(DataContext);
                    }
                    break;
                case TAGS_REQUEST_CODE:
                    ValueChanged?.Invoke(DataContext);
                    _tagsItem.RefreshItem();
                    break;
                case PHOTOS_REQUEST_CODE:
                    ValueChanged?.Invoke(DataContext);
                    _photoItem.RefreshItem();
                    break;
                case ORDERS_REQUEST_CODE:
                    ValueChanged?.Invoke(DataContext);
                    _formsItem.RefreshItem();
                    break;
                // Rooms and products can affect several items at once, so every item is refreshed
                // rather than a single one.
                case ROOMS_REQUEST_CODE:
                case PRODUCTS_REQUEST_CODE:
                    ValueChanged?.Invoke(DataContext);
                    RefreshAllItems();
                    break;
            }
        }

        void ShowAddFormPopupMenu(View view)
        {
            this.LifecycleOwner.LogClickEvent("add_order_button");

            // Without edit rights the user sees the login tip and the menu never opens.
            if (!M2AccountHelper.CanEditReport())
            {
                LoginHelper.ShowLoginTip(this.Context as FragmentActivity);
                return;
            }

            var menu = new PopupMenu(this.Context, view);
            menu.Inflate(Resource.Menu.menu_create_new_order);
            menu.MenuItemClick += (s, e) =>
            {
                // Maps the chosen menu entry to a worksheet type; for example
                // order_template_material_sheet gives MaterialSheet. Any other id falls through to
                // Unknow, and the dialog still opens with that type.
                FepWorkSheetType formType;
                switch (e.Item.ItemId)
                {
                    case Resource.Id.order_template_work_ticket:
                        formType = FepWorkSheetType.Quotation;
                        break;
                    case Resource.Id.order_template_material_sheet:
                        formType = FepWorkSheetType.MaterialSheet;
                        break;
                    case Resource.Id.order_template_time_record:
                        formType = FepWorkSheetType.LaborCost;
                        break;
                    case Resource.Id.order_template_change_request:
                        formType = FepWorkSheetType.ChangeRequest;
                        break;
                    default:
                        formType = FepWorkSheetType.Unknow;
                        break;
                }
                ShowAddFormDialog(formType);
            };
            menu.Show();
        }

        void ShowAddFormDialog(FepWorkSheetType type)
        {
            // If Context is not a FragmentActivity, the method silently does nothing.
            if (this.Context is FragmentActivity activity)
            {
                var dialog = AddDiagramFormDialogFragment.Create(activity, ModelContext, type, d =>
                {
                    // Order matters: the form is added and saved first, then the list is refreshed
                    // and listeners notified, and only then is the new form opened and the dialog
                    // closed.
                    var ws = AddForm(d.DataContext);
                    _formsItem.RefreshItem();
                    this.ValueChanged?.Invoke(DataContext);
                    OnShowDiagramForm?.Invoke(ws);
                    d.Dismiss();
                });
                dialog.Show(activity.SupportFragmentManager, string.Empty);
            }
        }

        IFepWorkSheet AddForm(AddDiagramFormData data)
        {
            var model = ModelContext.Model as IFepModel;
            var ws = WorksheetHelper.ImportWorksheet(model, data);
            String iOwner;
            // LaborCost and ChangeRequest sheets get an empty Contact1; every other type gets the
            // project owner's contact string. Contact2 is the project address for all types.
            switch (ws.Type)
            {
                case FepWorkSheetType.LaborCost:
                case FepWorkSheetType.ChangeRequest:
                    iOwner = string.Empty;
                    break;
                default:
                    iOwner = WorksheetHelper.GetContactString(ProjectInfo.ProjectOwner);
                    break;
            }
            ws.Contact1 = iOwner;
            ws.Contact2 = WorksheetHelper.GetContactString(ProjectInfo.ProjectAddress);

            // The sheet is added to the in-memory model, and then the whole model is saved through
            // the project manager before the sheet is returned.
            model.AddWorkSheet(ws);
            M2CloudClient.M2Client.Instance.ProjectMgr.SaveProject((IModel)model, null);
            return ws;
        }

        void ShowAddPhotoDialog()
        {
            this.LifecycleOwner.LogClickEvent("add_photo_button");

            var dialog = AddDiagramPhotoDialogFragment.Create(this.Context as FragmentActivity, ModelContext.FepModel, dialog =>
            {
                var info = dialog.DataContext;
                // Creates one photo record per selected photo; all of them share the single
                // description and are appended to the chosen target shape.
                foreach (var i in info.Photos)
                {
                    var photo = FepShapeFactory.Instance.CreatePhotoData(i, info.Description);
                    info.TargetShape.Photos.Add(photo);
                }
                // With zero photos selected, nothing is signalled and the dialog just closes.
                if (info.Photos.Count > 0)
                {
                    this.ValueChanged?.Invoke(DataContext);
                    _photoItem.RefreshItem();
                }
                dialog.Dismiss();
            });
            dialog.Show(this.FragmentManager, string.Empty);
        }

        //Start activity
        void StartRoomsActivity()
        {
            this.LifecycleOwner.LogClickEvent("rooms_button");

            var intent = DashboardRoomListActivity.CreateIntent(this.Context, this.DataContext.Id);
            this.StartActivityForResult(intent, ROOMS_REQUEST_CODE);
        }

        void StartPhotosActivity()
        {
            this.LifecycleOwner.LogClickEvent("photos_button");

            var intent = DashboardPhotoListActivity.CreateIntent(this.Context, this.DataContext.Id);
            this.StartActivityForResult(intent, PHOTOS_REQUEST_CODE);
        }

        void StartOrdersActivity()
        {
            this.LifecycleOwner.LogClickEvent("orders_button");

            // Opening the orders list needs view rights, not edit rights; without them the user
            // gets the same login tip.
            if (!M2AccountHelper.CanViewReport())
            {
                LoginHelper.ShowLoginTip(this.Context as FragmentActivity);
                return;
            }
            var intent = DashboardOrderListActivity.CreateIntent(this.Context, this.DataContext.Id);
            this.StartActivityForResult(intent, ORDERS_REQUEST_CODE);
        }

        void ConfirmToDeleteForm(IFepWorkSheet ws)
        {
            this.LifecycleOwner.LogClickEvent("delete_order_button");

            var title = GetString(Resource.String.caption_delete_order);
            var message = GetString(Resource.String.message_delete_order);
            // The form is removed only from the confirm callback: the dialog is dismissed first,
            // then DeleteForm runs.
            var dialog = MessageDialogFragment.Create(this.LifecycleOwner, this.FragmentManager, title, message, d =>
            {
                d.Dismiss();
                DeleteForm(ws);
            }, true);
            dialog.Show(this.FragmentManager, String.Empty);
        }

        void DeleteForm(IFepWorkSheet ws)
        {
            var model = ModelContext.Model as IFepModel;
            // Removes the sheet from the pooled model, then notifies listeners and refreshes the
            // forms list.
            model.RemoveWorkSheet(ws);
            this.ValueChanged?.Invoke(DataContext);
            _formsItem.RefreshItem();
        }

        void StartProductActivity()
        {
            this.LifecycleOwner.LogClickEvent("products_button");

            // The product list gets only the project id; its result triggers a full refresh
            // through PRODUCTS_REQUEST_CODE.
            var intent = DashboardProductListActivity.CreateIntent(this.Context, this.DataContext.Id);
            this.StartActivityForResult(intent, PRODUCTS_REQUEST_CODE);
        }
    }
}
