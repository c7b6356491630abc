/*
 * Runs the editing screen for one worksheet of a project's estimation. It loads the view model for
 * the intent's project id, makes sure at least one worksheet exists, and then builds the item
 * list, header fields, footer totals and a side drawer of settings for the sheet at
 * _worksheetIndex. Dialog edits are written into the worksheet inside a CommandMgr Start/Commit
 * block, followed by a refresh of the list, the footer or both. Company name, tagline, contact,
 * logo and signature live in profile PrintOption objects that are saved through the view model's
 * SaveProFile. Results from the worksheet list, handwriting and preview screens come back through
 * OnActivityResult, which switches sheets or reloads views.
 */
using AndroidX.DrawerLayout.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.App;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.Fep.App.WorkSheet;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.FepModel.WorkSheet;
using Gartatec.Fep.Model;
using Gartatec.Fep.Utils;
using Gartatec.ValvoLio.Setting;
using Gartatec.Print;
using Gartatec.Production;
using Gartatec.Revertible;
using Gartatec.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Widget;
using Android.Content;
using Android.Views;
using AndroidX.Activity.Result;
using AndroidX.Activity.Result.Contract;
using Java.Lang;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Gartatec.Measurement;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Because orientation and screen size changes are handled here, rotation does not recreate the
    /// activity; OnConfigurationChanged redraws the data in the existing views instead. AdjustPan
    /// with StateAlwaysHidden keeps the soft keyboard closed on entry, and the window pans rather
    /// than resizes when the keyboard opens.
    /// </summary>
    [Android.App.Activity(Label = "", WindowSoftInputMode = Android.Views.SoftInput.AdjustPan | Android.Views.SoftInput.StateAlwaysHidden, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class QuotationActivity : Droid.App.BaseActivity, QuotationLabelDecoration.IDecorationCallback, IActivityResultLauncherRegister
    {
        /// <summary>
        /// Intent extra key that CreateIntent writes and InitParameters reads back to find the
        /// project.
        /// </summary>
        const string PROJECT_ID_KEY = "project_id";

        /// <summary>
        /// Ids of PrintOption entries in the profile settings. SetRequireOptions compares option.Id
        /// against these to pick out the header fields. For the five signature ids it keeps only
        /// the one that fits the current worksheet type.
        /// </summary>
        const string OPTION_CROP_LOGO = "CorpLogo";
        const string OPTION_CROP_CONTACT = "CorpContact";
        const string OPTION_CROP_NAME = "CorpName";
        const string OPTION_CROP_TAGLINE = "CorpTagline";
        const string OPTION_PROPOSAL_SIGNATURE = "ProposalSignature";
        const string OPTION_QUOTATION_SIGNATURE = "QuotationSignature";
        const string OPTION_WORK_ORDER_SIGNATURE = "WorkOrderSignature";
        const string OPTION_INVOICE_SIGNATURE = "InvoiceSignature";
        const string OPTION_PURCHASE_ORDER_SIGNATURE = "PurchaseOrderSignature";

        /// <summary>
        /// Request codes for StartActivityForResult that OnActivityResult switches on. The drawer's
        /// QuotationLayout is handed every result before this switch, whatever its code.
        /// </summary>
        const int SELECT_WORK_SHEET_REQUEST = 0;
        const int CREATE_SIGNATURE_PICTURE_REQUEST = 1;
        const int PICK_PRODUCT_REQUEST = 2;
        const int EDIT_WORK_ITEM_REQUEST = 3;
        const int SELECT_LOGO_REQUEST = 4;
        const int READ_LOGO_REQUEST = 5;
        const int SELECT_PREVIEW = 6;

        /// <summary>
        /// Drawer that slides in from the end edge and holds the settings panel; ToggleDrawerLayout
        /// and OnBackPressed open and close it.
        /// </summary>
        private DrawerLayout _drawerLayout;

        /// <summary>
        /// Settings panel inside the drawer. Its DataContext is kept on the current worksheet, and
        /// it reports its own edits back through ValueChanged.
        /// </summary>
        private QuotationLayout _quotationLayout;

        private TextView _txtContact;
        private TextView _txtName;
        private TextView _txtTagline;

        /// <summary>
        /// Caption and value pair. The caption and hint text come from WorksheetHelper for the
        /// sheet type, and the value mirrors the sheet's Contact1.
        /// </summary>
        private TextView _txtBillTo;
        private TextView _edtBillTo;

        /// <summary>
        /// Same caption and value pattern as bill-to, backed by the sheet's Contact2.
        /// </summary>
        private TextView _txtShipTo;
        private TextView _edtShipTo;

        private TextView _btnCopy;
        private TextView _edtInstruction;

        /// <summary>
        /// Footer totals, all filled by RefreshFooterData from WorksheetHelper's formatted text.
        /// Currency, tax rate, discount, freight and deposit also open edit dialogs when clicked.
        /// </summary>
        private TextView _currency;
        private TextView _material;
        private TextView _labor;
        private TextView _subtotal;
        private TextView _taxRate;
        private TextView _taxAmount;
        private TextView _sales;
        private TextView _discountAmount;
        private TextView _deposit;
        private TextView _grandTotal;

        private ImageView _imgLogo;
        private ImageView _imgSignature;

        private RecyclerView _recyclerView;
        private TextView _mergeTextView;
        private LinearLayout _freightLayout;
        private TextView _freightTextView;

        /// <summary>
        /// Holds the grouped, ordered rows from WorksheetHelper.GetWorkSheetItemsByGroup rather
        /// than the worksheet's Items list itself. Positions passed around this class therefore
        /// index the adapter's Data, not the sheet.
        /// </summary>
        private WorkSheetItemRecyclerViewAdapter _adapter;

        /// <summary>
        /// Touch callback for drag reordering. EditProcutsList turns its EnableMove on and off
        /// together with the adapter's.
        /// </summary>
        private DefaultItemTouchHelpCallback _itemTouchHelperCallback;

        private Gartatec.Fep.App.Quotation.QuotationViewModel _viewModel;
        /// <summary>
        /// Index into FepModel.WorkSheets of the sheet on screen. It starts at 0 and changes only
        /// when the worksheet list screen returns a selection.
        /// </summary>
        private int _worksheetIndex;

        /// <summary>
        /// Profile options captured by SetRequireOptions. They stay null when the profile holds no
        /// option with the matching id.
        /// </summary>
        private PrintOption _logoOption;
        private PrintOption _contactOption;
        private PrintOption _corpNameOption;
        private PrintOption _tagLineOption;
        /// <summary>
        /// Signature option whose id matches the current worksheet type; it is null until such an
        /// option has been seen.
        /// </summary>
        private PrintOption _signatureOption;
        /// <summary>
        /// Edit mode flag flipped by the edit button; it gates drag reordering.
        /// </summary>
        private bool isEdit;

        /// <summary>
        /// Only one of these decorations is attached at a time. RefreshAdapterData removes both,
        /// then adds the label decoration when the grouping reports property infos and the plain
        /// divider otherwise.
        /// </summary>
        private AndroidX.RecyclerView.Widget.RecyclerView.ItemDecoration _dividerDecoration;
        private AndroidX.RecyclerView.Widget.RecyclerView.ItemDecoration _labelDecoration;
        /// <summary>
        /// Grouping style returned by the last RefreshAdapterData. The adapter's CanMoveFunc and
        /// GetGroupLabel read it to decide which drags are allowed.
        /// </summary>
        private FepWorkSheetStyle _currentWorkSheetStyle;
        /// <summary>
        /// Group titles keyed by work item, read by GetGroupTitle for the label decoration and
        /// replaced on each adapter refresh.
        /// </summary>
        private Dictionary<IFepWorkItem, List<QuotationWorkSheetTitle>> _itemTitles;
        /// <summary>
        /// Registered in OnCreate and launched by SelectLogoFromDevice; the picked content uri
        /// arrives in HandlePickSingleImageFromAlbum.
        /// </summary>
        private ActivityResultLauncher _pickSingleImageFromAlbumLauncher;

        /// <summary>
        /// Builds the intent other screens use to open this activity. The project id is the only
        /// extra, and InitParameters depends on it.
        /// </summary>
        public static Android.Content.Intent CreateIntent(Android.Content.Context context, string projectId)
        {
            return new Android.Content.Intent(context, typeof(QuotationActivity)).PutExtra(PROJECT_ID_KEY, projectId);
        }


        /// <summary>
        /// Creates the view model from the project id extra. Every later method reaches the model,
        /// profile and project through _viewModel, so this must happen before InitData.
        /// </summary>
        protected override void InitParameters()
        {
            base.InitParameters();
            var projectId = Intent.GetStringExtra(PROJECT_ID_KEY);
            _viewModel = Quotation.QuotationViewModel.CreateViewModel(this, projectId);
        }

        /// <summary>
        /// Returns false when the profile cannot be loaded. In that case it shows an error dialog
        /// whose button closes the activity, and OnCreate then stops before inflating any layout.
        /// </summary>
        private bool InitData()
        {
            if (!_viewModel.InitProfile(this))
            {
                var title = GetString(Resource.String.er_missing_data);
                var message = GetString(Resource.String.er_sub_missing_project_data);
                MessageDialogFragment.Create(this, title, message, d =>
                {
                    d.Dismiss();
                    Finish();
                }, false)
                               .Show(SupportFragmentManager, string.Empty);
                return false;
            }
            var estimation = _viewModel.FepModel;
            // 如果沒有底稿，創建預設底稿
            if (estimation.WorkSheets.Count == 0)
            {
                // The new sheet becomes index 0, and the model is flagged Modified so the added
                // sheet counts as a change.
                var workSheet = WorksheetHelper.CreateDefaultWorkSheet(this, estimation);
                estimation.AddWorkSheet(workSheet);
                estimation.Modified = true;
                _worksheetIndex = 0;
                // Bill-to and ship-to are prefilled from the project owner and the project
                // address. GetInfo returns empty text for a contact with no data, which leaves the
                // fields showing their hints.
                var projectInfo = Model.ModelStore.GetProjectInfo(estimation.SubContents, true);
                workSheet.Contact1 = GetInfo(projectInfo.ProjectOwner);
                workSheet.Contact2 = GetInfo(projectInfo.ProjectAddress);
            }
            // Must run after a worksheet is guaranteed, because SetSignatureOption reads the
            // current worksheet's type.
            InitSignatureOptions();

            return true;
        }

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // 一定要在讀完檔再畫畫面
            if (!InitData())
            {
                return;
            }
            // Pads use the full quotation layout and other devices the cell variant. Both layouts
            // must contain every view id that InitViews looks up.
            var layoutId = ValvoLio.Setting.Setting.IsPad() ? Resource.Layout.activity_quotation : Resource.Layout.cell_quotation_activity;

            SetContentView(layoutId);

            InitViews();

            // 準備畫面資料
            RefreshAllData();

            // RegisterForActivityResult has to be called before the activity is started, which is
            // why the registration stays in OnCreate. On the early-return path no launcher exists,
            // but the activity is finishing then anyway.
            _pickSingleImageFromAlbumLauncher = RegisterForActivityResult(new ActivityResultContracts.GetContent(), 
                new ActivityResultCallback(l => HandlePickSingleImageFromAlbum(l)));
        }



        /// <summary>
        /// Saves the profile on every teardown, including when InitData failed and the error dialog
        /// finished the activity.
        /// </summary>
        protected override void OnDestroy()
        {
            SaveProFile();

            base.OnDestroy();
        }

        /// <summary>
        /// Redraws everything that depends on the current worksheet: the title, header texts and
        /// logo, the item list with its footer, and the signature image. It is called after a sheet
        /// switch, a return from preview, drawer edits and configuration changes.
        /// </summary>
        private void RefreshAllData()
        {
            RefreshActivityTitle();
            RefreshCropData();
            RefreshEstimateData();
            LoadSignaturePicture();
        }

        /// <summary>
        /// Rebuilds the list first, then the footer. RefreshFooterData also rebinds and refreshes
        /// the drawer panel on the same sheet.
        /// </summary>
        private void RefreshEstimateData()
        {
            RefreshAdapterData();
            RefreshFooterData(GetCurrentWorksheet());
        }

        /// <summary>
        /// Walks every profile option so each recognised id is captured. It must run again after
        /// the worksheet changes, because the chosen signature option depends on the sheet type.
        /// </summary>
        private void InitSignatureOptions()
        {
            foreach (var option in _viewModel.Profile.Setting.Options.Items)
            {
                SetRequireOptions(option);
            }
        }

        /// <summary>
        /// Two items may swap only when both their floor names and their room names match, with
        /// null treated as empty. For example, floor null with room "A" matches floor "" with room
        /// "A", but not floor "2F" with room "A".
        /// </summary>
        private bool CanMoveFormItem(IFepWorkItem fromItem, IFepWorkItem toItem)
        {
            var fromFloor = fromItem.FloorName ?? string.Empty;
            var fromRoom = fromItem.RoomName ?? string.Empty;
            var toFloor = toItem.FloorName ?? string.Empty;
            var toRoom = toItem.RoomName ?? string.Empty;
            return fromFloor.Equals(toFloor) && fromRoom.Equals(toRoom);
        }

        /// <summary>
        /// Must run after SetContentView. The drawer is set up first because it reads the current
        /// worksheet, and the adapter is built before the RecyclerView receives it.
        /// </summary>
        private void InitViews()
        {
            // 側邊欄
            InitDrawerLayout();
            // 底稿明細
            InitAdapter();


            // 明細清單的分隔線
            _dividerDecoration = new DividerItemDecoration(this, DividerItemDecoration.Vertical);
            // 明細清單的Label分隔線
            _labelDecoration = new QuotationLabelDecoration(this, this);

            var layoutManager = new LinearLayoutManager(this);

            _recyclerView = FindViewById<RecyclerView>(Resource.Id.list);
            _recyclerView.SetLayoutManager(layoutManager);
            // Tells RecyclerView that item changes never alter the list view's own size, so
            // updates skip a full relayout of the list.
            _recyclerView.HasFixedSize = true;
            _recyclerView.SetAdapter(_adapter);

            _itemTouchHelperCallback = new DefaultItemTouchHelpCallback();
            // Drag moves reported by the touch helper reach the adapter only between items in the
            // same floor and room. This check is separate from the adapter's own CanMoveFunc and
            // MoveAction, which are set in InitAdapter.
            _itemTouchHelperCallback.OnMoveAction = (from, to) =>
            {
                var fromItem = _adapter.GetItem(from);
                var toItem = _adapter.GetItem(to);
                // 如果是按房間的話, 只能在房間內交換
                if (CanMoveFormItem(fromItem, toItem))
                {
                    _adapter.MoveItem(from, to);
                }
            };


            // Attaching the helper hooks long-press drags on the list into
            // _itemTouchHelperCallback.
            var itemTouchHelper = new ItemTouchHelper(_itemTouchHelperCallback);
            itemTouchHelper.AttachToRecyclerView(_recyclerView);

            _txtBillTo = FindViewById<TextView>(Resource.Id.txtBillTo);
            _edtBillTo = FindViewById<TextView>(Resource.Id.edtBillTo);

            _txtShipTo = FindViewById<TextView>(Resource.Id.txtShipTo);
            _edtShipTo = FindViewById<TextView>(Resource.Id.edtShipTo);

            _edtInstruction = FindViewById<TextView>(Resource.Id.edtInstruction);

            _txtContact = FindViewById<TextView>(Resource.Id.txtContact);
            _txtName = FindViewById<TextView>(Resource.Id.txtName);
            _txtTagline = FindViewById<TextView>(Resource.Id.txtTagline);

            // 底稿總價
            _currency = FindViewById<TextView>(Resource.Id.txtCurrency);
            _material = FindViewById<TextView>(Resource.Id.txtMaterial);
            _labor = FindViewById<TextView>(Resource.Id.txtLabor);
            _subtotal = FindViewById<TextView>(Resource.Id.txtSubtotal);
            _taxRate = FindViewById<TextView>(Resource.Id.txtTaxRate);
            _taxAmount = FindViewById<TextView>(Resource.Id.txtTaxAmount);
            _sales = FindViewById<TextView>(Resource.Id.txtSalesAmount);
            _discountAmount = FindViewById<TextView>(Resource.Id.txtDiscount);
            _freightTextView = FindViewById<TextView>(Resource.Id.txtFreight);
            _freightLayout = FindViewById<LinearLayout>(Resource.Id.linearLayoutFreight);
            _deposit = FindViewById<TextView>(Resource.Id.txtDeposit);
            _grandTotal = FindViewById<TextView>(Resource.Id.txtGrantTotal);
            // 底稿Logo及簽名
            _imgLogo = FindViewById<ImageView>(Resource.Id.imgLogo);
            _imgSignature = FindViewById<ImageView>(Resource.Id.imgSignature);

            _btnCopy = FindViewById<TextView>(Resource.Id.txtCopys);

            // 各種說明的小 i
            FindViewById(Resource.Id.txtInstructionInfo).Click += (s, e) =>
            {
                FirebaseAnalyticsExtension.LogClickEvent(this, "instruction_info_button");
                ShowEditInstructionDialog();
            };

            FindViewById(Resource.Id.img_currency_info).Click += (s, e) =>
            {
                FirebaseAnalyticsExtension.LogClickEvent(this, "currency_info_button");
                SelectCurrency();
            };

            FindViewById(Resource.Id.btnNew).Click += (s, e) =>
            {
                FirebaseAnalyticsExtension.LogClickEvent(this, "new_item_button");
                ShowAddNewItemMenu(s as View);
            };

            FindViewById(Resource.Id.btnReload).Click += (s, e) =>
            {
                FirebaseAnalyticsExtension.LogClickEvent(this, "reload_button");
                ConfirmToRefreshWorksheet();
            };

            FindViewById(Resource.Id.btnEdit).Click += (s, e) =>
            {
                FirebaseAnalyticsExtension.LogClickEvent(this, "edit_button");
                EditProcutsList();
            };

            FindViewById(Resource.Id.btnSheet).Click += (s, e) =>
            {
                FirebaseAnalyticsExtension.LogClickEvent(this, "form_list_button");
                StartWorkSheetListActivity();
            };


            // The reset button and the signature image below both open handwriting capture for the
            // current signature.
            FindViewById(Resource.Id.btnReset).Click += (s, e) =>
            {
                FirebaseAnalyticsExtension.LogClickEvent(this, "signature_button");
                StartHandWritingSignature();
            };

            FindViewById(Resource.Id.btnCreatePdf).Click += (s, e) =>
            {
                FirebaseAnalyticsExtension.LogClickEvent(this, "preview_button");
                StartPrintPDFActivity();
            };

            // Rounding asks for confirmation first. RoundUpQty then changes quantities on the
            // current sheet and refreshes the list and totals.
            FindViewById<TextView>(Resource.Id.txtRounding).Click += (s, e) =>
            {
                FirebaseAnalyticsExtension.LogClickEvent(this, "round_up_button");
                var title = GetString(Resource.String.round_up_title);
                var message = GetString(Resource.String.round_up_message);

                MessageDialogFragment
                    .Create(this, title, message, d =>
                            {
                                d.Dismiss();
                                RoundUpQty();
                            })
                    .Show(SupportFragmentManager, string.Empty);
            };

            // The merge toggle's selected state mirrors the sheet's MergeAddons flag;
            // ShowText2EdtiText and MergeEstimation keep it in sync.
            _mergeTextView = FindViewById<TextView>(Resource.Id.bMerge);

            // 抬頭名稱
            _txtName.Click += (s, e) =>
            {
                ShowEditNameDialog();
            };

            _txtTagline.Click += (s, e) =>
            {
                ShowEditTaglineDialog();
            };

            _txtContact.Click += (s, e) =>
            {
                ShowEditContactDialog();
            };

            // Bill-to, ship-to and instruction edits open long-text dialogs, and SaveWorkSheet
            // writes the result back.
            _edtBillTo.Click += (s, e) =>
            {
                EditBillTo();
            };

            _edtShipTo.Click += (s, e) =>
            {
                EditShipTo();
            };

            _edtInstruction.Click += (s, e) =>
            {
                EditInstruction();
            };

            // Footer amounts open numeric dialogs; each one parses its input and refreshes the
            // footer only when the text is a valid number.
            _taxRate.Click += (s, e) =>
            {
                FirebaseAnalyticsExtension.LogClickEvent(this, "tax_rate_button");
                ShowEditTaxRateDialog();
            };

            _discountAmount.Click += (s, e) =>
            {
                FirebaseAnalyticsExtension.LogClickEvent(this, "discount_amount_button");
                ShowEditDiscountAmountDialog();
            };

            _freightTextView.Click += (s, e) =>
            {
                ShowEditFreightDialog();
            };

            _deposit.Click += (s, e) =>
            {
                FirebaseAnalyticsExtension.LogClickEvent(this, "deposit_text_view");
                ShowEditDepositDialog();
            };

            _mergeTextView.Click += (s, e) =>
            {
                FirebaseAnalyticsExtension.LogClickEvent(this, "merge_button");
                MergeEstimation();
            };

            _btnCopy.Click += (s, e) =>
            {
                FirebaseAnalyticsExtension.LogClickEvent(this, "copy_button");
                CopyBillToShip();
            };

            _imgSignature.Click += (s, e) =>
            {
                FirebaseAnalyticsExtension.LogClickEvent(this, "signature_button");
                StartHandWritingSignature();
            };

            _imgLogo.Click += (s, e) =>
            {
                FirebaseAnalyticsExtension.LogClickEvent(this, "logo_image_view");
                SelectLogoFromDevice();
            };

            _currency.Click += (s, e) =>
            {
                FirebaseAnalyticsExtension.LogClickEvent(this, "currency_text_view");
                ShowEditCurrencyDialog();
            };

        }

        /// <summary>
        /// Wires the adapter's events. A row click opens the item dialog for that work item, and
        /// when the dialog's callback dismisses it the list and footer are rebuilt, since the
        /// item's values may have changed.
        /// </summary>
        private void InitAdapter()
        {
            _adapter = new WorkSheetItemRecyclerViewAdapter();
            _adapter.ItemClicked += (s, e) =>
            {
                FirebaseAnalyticsExtension.LogClickEvent(this, "item_list");
                var item = _adapter.GetItem(e.Position);

                WorkSheetItemDialogFragment.Create(this, _viewModel.ProjectId, item, false,
                                               d =>
                                               {
                                                   d.Dismiss();
                                                   RefreshEstimateData();
                                               }
                                              )
                                               .Show(SupportFragmentManager, string.Empty);
            };

            // The menu event's sender is the anchor view, so the popup opens next to the row's
            // menu button.
            _adapter.ItemMenuClicked += (s, e) =>
            {
                FirebaseAnalyticsExtension.LogClickEvent(this, "item_list_menu");
                ShowItemMenu(s as View, e.Position);
            };

            // In ByProduct style any two rows may swap; otherwise both rows must have the same group
            // label, e.g. the same floor and room in ByRoom style.
            _adapter.CanMoveFunc = (s, t) =>
            {
                if (_currentWorkSheetStyle == FepWorkSheetStyle.ByProduct)
                {
                    return true;
                }

                return GetGroupLabel(s) == GetGroupLabel(t);
            };

            // An accepted move is mirrored into the model through the view model, so the
            // worksheet's own order follows the list.
            _adapter.MoveAction = (s, t) =>
            {
                SwapItem(s, t);
            };
        }

        /// <summary>
        /// The GetContent contract yields a Uri when an image is chosen; anything else, such as
        /// backing out of the picker, is ignored.
        /// </summary>
        private void HandlePickSingleImageFromAlbum(Java.Lang.Object l)
        {
            if (l is Android.Net.Uri imageUri)
            {
                CropImagePickFinish(imageUri);
            }
        }

        /// <summary>
        /// Both positions are resolved against the adapter's grouped rows, and the view model
        /// performs the swap on the current worksheet.
        /// </summary>
        private void SwapItem(int start, int to)
        {
            var worksheet = GetCurrentWorksheet();
            var startItem = _adapter.GetItem(start);
            var toItem = _adapter.GetItem(to);

            _viewModel.SwapItem(worksheet, startItem, toItem);
        }

        /// <summary>
        /// Every click in this popup leads to the delete confirmation. The item is captured when
        /// the menu opens, so later list changes do not change which item is removed.
        /// </summary>
        private void ShowItemMenu(View view, int position)
        {
            var workItem = _adapter.GetItem(position);
            var menu = new PopupMenu(this, view);
            menu.MenuItemClick += (s, e) =>
            {
                FirebaseAnalyticsExtension.LogClickEvent(this, "item_list_menu_delete");
                ShowRemoveWorkItemDialog(GetCurrentWorksheet(), workItem);
            };
            menu.Inflate(Resource.Menu.quotation_item);
            menu.Show();
        }

        /// <summary>
        /// MergeAddOns updates the sheet using the whole model. The button's selected state is then
        /// read back from worksheet.MergeAddons, and the list and footer are rebuilt because the
        /// rows and totals change.
        /// </summary>
        private void MergeEstimation()
        {
            var worksheet = GetCurrentWorksheet();
            WorksheetHelper.MergeAddOns(_viewModel.FepModel, worksheet);
            _mergeTextView.Selected = worksheet.MergeAddons;
            RefreshEstimateData();
        }

        /// <summary>
        /// Binds the drawer panel to the current sheet, gives it the fragment manager and this
        /// activity as its launcher register, then builds it with InitItems. Its edits call
        /// ValueChanged, which re-picks the signature option and redraws everything.
        /// </summary>
        private void InitDrawerLayout()
        {
            _drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawerLayout);

            _quotationLayout = FindViewById<QuotationLayout>(Resource.Id.quotationLayout);
            _quotationLayout.DataContext = GetCurrentWorksheet();
            _quotationLayout.FragmentManager = SupportFragmentManager;
            _quotationLayout.RegisterForActivityResult(this);
            _quotationLayout.InitItems();
            // Lets the panel start its own activities; their results come back through
            // OnActivityResult, which forwards every result to it.
            _quotationLayout.StartActivityForResultAction = (i, c) => StartActivityForResult(i, c);
            _quotationLayout.ValueChanged = ws =>
            {
                InitSignatureOptions();
                RefreshAllData();
            };
        }


        /// <summary>
        /// The removal happens only after the user confirms; the sheet and item are captured now
        /// and used when the dialog's callback runs.
        /// </summary>
        private void ShowRemoveWorkItemDialog(IFepWorkSheet workSheet, IFepWorkItem item)
        {
            var title = GetString(Resource.String.msg_remove_work_item_title);
            var message = GetString(Resource.String.msg_remove_work_item_message);
            MessageDialogFragment
                .Create(this, title, message, d =>
                {
                    d.Dismiss();
                    RemoveWorkItem(workSheet, item);
                })
                .Show(SupportFragmentManager, string.Empty);
        }

        /// <summary>
        /// The model change is recorded as one undoable command. The adapter's rows are then
        /// snapshotted into _oldList before the item is removed, so RefreshAdapterData can diff old
        /// rows against new ones and animate only the removal.
        /// </summary>
        private void RemoveWorkItem(IFepWorkSheet workSheet, IFepWorkItem item)
        {
            using (workSheet.CommandMgr.Start())
            {
                workSheet.Items.Remove(item);
                workSheet.CommandMgr.Commit();
            }

            RefreshFooterData(workSheet);

            // The snapshot has to be taken before the removal. RefreshAdapterData uses it once and
            // then sets _oldList back to null.
            _oldList = new IFepWorkItem[_adapter.ItemCount];
            _adapter.Data.CopyTo(_oldList);
            _adapter.Data.Remove(item);

            RefreshAdapterData();
        }



        /// <summary>
        /// Fills the header texts from the sheet and from the profile's name, tagline and contact
        /// options, showing empty text for missing options. The logo is drawn only when a path is
        /// set, so a blank value leaves the view's current image in place.
        /// </summary>
        private void RefreshCropData()
        {
            // Text Fields
            ShowText2EdtiText();

            _txtName.Text = _corpNameOption == null ? string.Empty : _corpNameOption.Value;
            _txtTagline.Text = _tagLineOption == null ? string.Empty : _tagLineOption.Value;
            _txtContact.Text = _contactOption == null ? string.Empty : _contactOption.Value;

            // Drawer logo
            if(!string.IsNullOrWhiteSpace(_logoOption?.Value))
            {
                ShowPicture(_imgLogo, _logoOption.Value);
            }
        }

        /// <summary>
        /// Ids not listed here are ignored. If the profile holds the same id twice, the later
        /// option wins, because the field is simply overwritten.
        /// </summary>
        private void SetRequireOptions(PrintOption option)
        {
            switch (option.Id)
            {
                case OPTION_CROP_LOGO:
                    _logoOption = option;
                    break;
                case OPTION_CROP_CONTACT:
                    _contactOption = option;
                    break;
                case OPTION_CROP_NAME:
                    _corpNameOption = option;
                    break;
                case OPTION_CROP_TAGLINE:
                    _tagLineOption = option;
                    break;
                case OPTION_PROPOSAL_SIGNATURE:
                case OPTION_INVOICE_SIGNATURE:
                case OPTION_PURCHASE_ORDER_SIGNATURE:
                case OPTION_QUOTATION_SIGNATURE:
                case OPTION_WORK_ORDER_SIGNATURE:
                    SetSignatureOption(option);
                    break;
            }
        }

        /// <summary>
        /// Keeps an option only when its id matches the sheet type; for example, on a WorkOrder
        /// sheet only WorkOrderSignature is stored. A signature id that does not match leaves
        /// _signatureOption as it was.
        /// </summary>
        private void SetSignatureOption(PrintOption option)
        {
            var worksheetType = GetCurrentWorksheet().Type;

            if (worksheetType == FepWorkSheetType.WorkOrder && option.Id == OPTION_WORK_ORDER_SIGNATURE)
            {
                _signatureOption = option;
            }
            else if (worksheetType == FepWorkSheetType.Quotation && option.Id == OPTION_QUOTATION_SIGNATURE)
            {
                _signatureOption = option;
            }
            else if (worksheetType == FepWorkSheetType.Proposal && option.Id == OPTION_PROPOSAL_SIGNATURE)
            {
                _signatureOption = option;
            }
            else if (worksheetType == FepWorkSheetType.PurchaseOrder && option.Id == OPTION_PURCHASE_ORDER_SIGNATURE)
            {
                _signatureOption = option;
            }
            else if (worksheetType == FepWorkSheetType.Invoice && option.Id == OPTION_INVOICE_SIGNATURE)
            {
                _signatureOption = option;
            }
        }

        /// <summary>
        /// _worksheetIndex must be within the model's WorkSheets range, otherwise the list indexer
        /// throws.
        /// </summary>
        private IFepWorkSheet GetCurrentWorksheet()
        {
            return _viewModel.FepModel.WorkSheets[_worksheetIndex];
        }

        /// <summary>
        /// The panel is refreshed before opening so it shows the sheet's latest values; closing
        /// needs no refresh.
        /// </summary>
        private void ToggleDrawerLayout()
        {
            var gravity = (int)GravityFlags.End;
            if (_drawerLayout.IsDrawerOpen(gravity))
            {
                _drawerLayout.CloseDrawer(gravity);
            }
            else
            {
                _quotationLayout.RefreshAllItems();
                _drawerLayout.OpenDrawer(gravity);
            }
        }

        /// <summary>
        /// The filter button in the action bar toggles the settings drawer.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
		{
            MenuInflater.Inflate(Resource.Menu.quotation, menu);
            var filterActionView = menu.FindItem(Resource.Id.m_filter).ActionView.FindViewById(Resource.Id.btnFilter);
            filterActionView.Click += (s, e) =>
            {
                FirebaseAnalyticsExtension.LogClickEvent(this, "setting_menu");
                ToggleDrawerLayout();
            };

            menu.FindItem(Resource.Id.m_remind).ActionView.FindViewById(Resource.Id.btnExport).Click += (s, e) =>
            {
                return;
            };

            // 關閉雲端輸出報表功能
            menu.RemoveItem(Resource.Id.m_remind);
            return base.OnCreateOptionsMenu(menu);
		}



        /// <summary>
        /// An accepted edit writes the option value, updates the header text and saves the profile
        /// at once. Sheet fields, by contrast, are committed to the worksheet model.
        /// </summary>
        private void ShowEditNameDialog()
        {
            var title = Resource.String.label_name;
            var value = _corpNameOption.Value;
            ShowEditDialog(title, value, Android.Text.InputTypes.ClassText, s =>
            {
                _corpNameOption.Value = s;
                _txtName.Text = s;
                SaveProFile();
            });
        }

        private void ShowEditTaglineDialog()
        {
            var title = Resource.String.label_tagline;
            string value = _tagLineOption.Value;
            ShowEditDialog(title, value, Android.Text.InputTypes.ClassText, s =>
            {
                _tagLineOption.Value = s;
                _txtTagline.Text = s;
                SaveProFile();
            });
        }

        private void ShowEditContactDialog()
        {
            var title = Resource.String.label_contact;
            var value = _contactOption.Value;
            ShowEditDialog(title, value, Android.Text.InputTypes.ClassText, s =>
            {
                _contactOption.Value = s;
                _txtContact.Text = s;
                SaveProFile();
            });
        }

        /// <summary>
        /// The dialog title is the caption currently shown, which varies with the sheet type. The
        /// accepted text goes into the view, and SaveWorkSheet then copies all three text views
        /// into the sheet.
        /// </summary>
        private void EditBillTo()
        {
            var title = _txtBillTo.Text;
            var value = GetCurrentWorksheet().Contact1;

            ShowLongEditDialog(title, value, s =>
            {
                _edtBillTo.Text = s;
                SaveWorkSheet();
            });
        }

        private void EditShipTo()
        {
            var title = _txtShipTo.Text;
            var value = GetCurrentWorksheet().Contact2;
            ShowLongEditDialog(title, value, s =>
            {
                _edtShipTo.Text = s;
                SaveWorkSheet();
            });
        }

        private void EditInstruction()
        {
            var title = GetString(Resource.String.label_note);
            var value = GetCurrentWorksheet().Note;
            ShowLongEditDialog(title, value, s =>
            {
                _edtInstruction.Text = s;
                SaveWorkSheet();
            });
        }


        /// <summary>
        /// Edits the note through the predefined-text dialog for the sheet's type. The chosen
        /// PredefineText replaces the note view and is saved to the sheet.
        /// </summary>
        private void ShowEditInstructionDialog()
        {
            var worksheet = GetCurrentWorksheet();
            var value = worksheet.Note;
            var title = GetString(Resource.String.label_note);
            var dialog = EditInstructionDialogFragment.Create(this, dialog =>
            {
                dialog.Dismiss();
                _edtInstruction.Text = dialog.DataContext.PredefineText;
                SaveWorkSheet();
            }, title, value, false, worksheet.Type);

            dialog.Show(SupportFragmentManager, string.Empty);
        }


        /// <summary>
        /// Free-text variant of currency selection; the NoSuggestions flag keeps the keyboard from
        /// offering corrections on a short symbol.
        /// </summary>
        private void ShowEditCurrencyDialog()
        {
            var worksheet = GetCurrentWorksheet();
            var title = Resource.String.label_currency_symbol;
            var value = worksheet.CurrencySymbol;
            var inputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextFlagNoSuggestions;

            ShowEditDialog(title, value, inputType, s => 
            {
                SetCurrency(worksheet, s);
            });
        }

        /// <summary>
        /// The dialog is prefilled with the rate formatted as a percent with three decimals. For
        /// example, 0.0825 shows as 8.250 percent, with the exact sign placement depending on
        /// culture.
        /// </summary>
        private void ShowEditTaxRateDialog()
        {
            var ws = GetCurrentWorksheet();
            var title = Resource.String.label_tax_rate;
            var value = GetTaxRate(ws);
            var inputType = Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagDecimal;
            ShowEditDialog(title, value, inputType, s =>
            {
                SetTaxRate(ws, s);
            });
        }

        private void ShowEditDiscountAmountDialog()
        {
            var ws = GetCurrentWorksheet();
            var title = Resource.String.label_discount_amount;
            var value = WorksheetHelper.GetDiscountAmountText(ws);
            var inputType = Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagDecimal;
            ShowEditDialog(title, value, inputType, s =>
            {
                SetDiscountAmount(ws, s);
            });
        }

        private void ShowEditFreightDialog()
        {
            var ws = GetCurrentWorksheet();
            var title = Resource.String.label_freight_amount;
            var value = WorksheetHelper.GetFreightAmountText(ws);
            var inputType = Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagDecimal;
            ShowEditDialog(title, value, inputType, s =>
            {
                SetFreightAmount(ws, s);
            });
        }

        private void ShowEditDepositDialog()
        {
            var ws = GetCurrentWorksheet();
            var title = Resource.String.label_deposit;
            var value = WorksheetHelper.GetDepositText(ws);
            var inputType = Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagDecimal;
            ShowEditDialog(title, value, inputType, s =>
            {
                SetDeposit(ws, s);
            });
        }


        /// <summary>
        /// Both dialog helpers prefill the given value and pass the accepted string to okAction.
        /// Parsing and validation happen inside each caller's action.
        /// </summary>
        private void ShowEditDialog(int title, string value, Android.Text.InputTypes inputType, System.Action<string> okAction)
        {
            CurrentFocus?.ClearFocus();
            Droid.App.NotificationHelper.ShowEditDialog(this, title, value, inputType, okAction);
        }

        private void ShowLongEditDialog(string title, string value, System.Action<string> okAction)
        {
            CurrentFocus?.ClearFocus();
            Droid.App.NotificationHelper.ShowLongEditDialog(this, title, value, okAction);
        }

        /// <summary>
        /// Offers the helper's currency list with the current symbol preselected. IndexOf returns
        /// -1 for a symbol that is not in the list, so no entry starts selected.
        /// </summary>
        private void SelectCurrency()
        {
            var ws = GetCurrentWorksheet();
            var currency = ws.CurrencySymbol;
            var list = WorksheetHelper.GetCurrencyList();

            NotificationHelper.ShowSingleChoiceItemsDialog(this,
                GetString(Resource.String.label_currency_symbol),
                list.ToArray(),
                list.IndexOf(currency),
                i => SetCurrency(ws, list[i]), true);
        }

        /// <summary>
        /// Empty input is stored as null rather than as an empty symbol. Only the footer is
        /// refreshed, since the currency affects just the displayed totals.
        /// </summary>
        private void SetCurrency(IFepWorkSheet worksheet, string currency)
        {
            using (worksheet.CommandMgr.Start())
            {
                string value = string.IsNullOrEmpty(currency) ? null : currency;
                worksheet.CurrencySymbol = value;
                worksheet.CommandMgr.Commit();
            }
            RefreshFooterData(worksheet);
        }

        /// <summary>
        /// Text that StringToPrecisionPercent cannot parse comes back null and is dropped with no
        /// change. A valid rate is committed as one command and refreshes both the list and the
        /// footer.
        /// </summary>
        private void SetTaxRate(IFepWorkSheet ws, string strRate)
        {
            var rate = Measure.StringToPrecisionPercent(strRate);

            if(rate != null)
            {
                using (ws.CommandMgr.Start())
                {
                    ws.TaxRate = rate.Value;
                    ws.CommandMgr.Commit();
                }
                RefreshEstimateData();
            }
        }

        private void SetDeposit(IFepWorkSheet ws, string strDeposit)
        {
            SetFootPricesionItemValue(ws, (w, d) => w.DepositAmount = d, strDeposit);
        }

        private void SetDiscountAmount(IFepWorkSheet ws, string strDiscountAmount)
        {
            SetFootPricesionItemValue(ws, (w, d) => w.Discount.ConstantValue = d, strDiscountAmount);
        }

        private void SetFreightAmount(IFepWorkSheet ws, string strFreightAmount)
        {
            SetFootPricesionItemValue(ws, (w, d) => w.FreightAmount = d, strFreightAmount);
        }

        /// <summary>
        /// Shared path for deposit, discount and freight. It parses the text into a
        /// PrecisionDouble, applies the given setter inside one command, and then redraws the
        /// footer; unparsable text leaves the sheet untouched.
        /// </summary>
        private void SetFootPricesionItemValue(IFepWorkSheet ws, Action<IFepWorkSheet, PrecisionDouble> action, string editTextStr)
        {
            var amount = Measure.StringToPrecisionDouble(editTextStr);
            if (amount != null)
            {
                using (ws.CommandMgr.Start())
                {
                    action.Invoke(ws, amount.Value);
                    ws.CommandMgr.Commit();
                }
                RefreshFooterData(ws);
            }
        }

        /// <summary>
        /// The mime filter limits the picker to images of any format.
        /// </summary>
        private void SelectLogoFromDevice()
        {
            var mimeType = "image/*";
            _pickSingleImageFromAlbumLauncher.Launch(mimeType);
        }

        private void ShowAddNewItemMenu(View view)
        {
            var menu = new PopupMenu(this, view);
            menu.MenuItemClick += OnAddNewItemClick;
            menu.Inflate(Resource.Menu.add_new_item);
            menu.Show();
        }

        /// <summary>
        /// Handles the two add choices; other menu ids do nothing.
        /// </summary>
        private void OnAddNewItemClick(object sender, PopupMenu.MenuItemClickEventArgs e)
        {
            switch (e.Item.ItemId)
            {
                case Resource.Id.m_add_from_database:
                    FirebaseAnalyticsExtension.LogClickEvent(this, "new_item_button_from_product_database");
                    ShowAddFromDatabaseDialog();
                    break;
                case Resource.Id.m_add_from_scratch:
                    FirebaseAnalyticsExtension.LogClickEvent(this, "new_item_button_from_scratch");
                    AddFromScratch();
                    break;
            }
        }

        /// <summary>
        /// The dialog's callback turns the chosen product into a work item on this sheet. It puts
        /// the item in the chosen shape's room (empty when none) and on the chosen floor, sets its
        /// trade, adds it, and then dismisses the dialog. Create may return null, in which case
        /// nothing is shown.
        /// </summary>
        private void ShowAddFromDatabaseDialog()
        {
            var ws = GetCurrentWorksheet();
            // 沒有的話開始建立一個
            QuotationNewItemDialogFragment.Create(this, _viewModel.FepModel, ws, d =>
            {
                var info = d.DataContext;
                var product = info.Product;
                // 把產品轉成明細
                var newItem = WorksheetHelper.CreateWorkItemFromProduct(ws, product);
                // 確認自己的空間
                newItem.RoomName = info.Shape?.Label ?? string.Empty;

                newItem.FloorName = info.Floor?.Name;
                newItem.Trade = info.Trade;

                AddWorkItem(ws, newItem);

                d.Dismiss();
            })?.Show(SupportFragmentManager, string.Empty);
       }

        private void RoundUpQty()
        {
            var worksheet = GetCurrentWorksheet();
            WorksheetHelper.RoundUpQty(worksheet);
            RefreshEstimateData();
        }

        /// <summary>
        /// Toggles edit mode. Both the touch helper and the adapter receive the flag: the helper
        /// starts drags and the adapter decides which moves are allowed.
        /// </summary>
        private void EditProcutsList()
        {
            isEdit = !isEdit;
            _itemTouchHelperCallback.EnableMove = isEdit;
            _adapter.EnableMove = isEdit;
        }

        /// <summary>
        /// Users who cannot edit reports get a login prompt instead. The profile is saved before
        /// leaving so the report screen reads current values, and the result returns as
        /// SELECT_PREVIEW.
        /// </summary>
        private void StartPrintPDFActivity()
        {
            if (!M2AccountHelper.CanEditReport())
            {
                LoginHelper.ShowLoginTip(this);
                return;
            }

            SaveProFile();

            var type = GetCurrentWorksheet().Type.ToString();
            var intent = ReportActivity.CreateIntent(this, _viewModel.ProjectId, type, type, _worksheetIndex, _viewModel.AllProfiles);
            StartActivityForResult(intent, SELECT_PREVIEW);
        }

        /// <summary>
        /// The list screen receives the current index and reports the chosen index back through
        /// SELECT_WORK_SHEET_REQUEST.
        /// </summary>
        private void StartWorkSheetListActivity()
        {
            var intent = WorkSheetListActivity.CreateIntent(this, _viewModel.ProjectId, _worksheetIndex, GetString(Resource.String.label_worksheet_list));
            StartActivityForResult(intent, SELECT_WORK_SHEET_REQUEST);
        }

        /// <summary>
        /// The current signature path is passed to handwriting capture, and the saved image path
        /// returns through OnActivityResult.
        /// </summary>
        private void StartHandWritingSignature()
        {
            var intent = HandWritingActivity.CreateIntent(this, _signatureOption.Value, 400, 150);
            StartActivityForResult(intent, CREATE_SIGNATURE_PICTURE_REQUEST);
        }

        /// <summary>
        /// Returns an empty string when name, street, state, city, zip, phone and mobile are all
        /// empty; the country alone does not count. Otherwise the result has four lines: name,
        /// street, "city state zip country", and "phone mobile". Missing parts still leave their
        /// separating spaces.
        /// </summary>
        private string GetInfo(IContactInfo info)
        {
            var addr = info.Address;
            if (string.IsNullOrEmpty(info.Name) &&
                string.IsNullOrEmpty(addr.Street) &&
                string.IsNullOrEmpty(addr.State) &&
                string.IsNullOrEmpty(addr.City) &&
                string.IsNullOrEmpty(addr.ZipCode) &&
                string.IsNullOrEmpty(info.Phone) &&
                string.IsNullOrEmpty(info.Mobile))
            {
                return string.Empty;
            }
            return info.Name + "\n" +
                   addr.Street + "\n" +
                   addr.City + " " +
                   addr.State + " " +
                   addr.ZipCode + " " +
                   addr.Country + "\n" +
                   info.Phone + " " + info.Mobile;
        }

        /// <summary>
        /// Copies the displayed bill-to text, then saves all three text fields into the sheet.
        /// </summary>
        private void CopyBillToShip()
        {
            _edtShipTo.Text = _edtBillTo.Text.ToString();
            SaveWorkSheet();
        }

        private void AddFromScratch()
        {
            var ws = GetCurrentWorksheet();
            var newItem = WorksheetHelper.CreateWorkItemFromScratch(ws, this);

            AddWorkItem(ws, newItem);
        }

        /// <summary>
        /// A single sheet shows only its name. Otherwise its position is appended; for example, the
        /// second of three sheets named Quote shows "Quote (2/3)".
        /// </summary>
        private void RefreshActivityTitle()
        {
            var model = _viewModel.FepModel;
            var ws = GetCurrentWorksheet();

            if (model.WorkSheets.Count == 1)
            {
                Title = ws.Name;
            }
            else
            {
                var curNumber = (model.WorkSheets.IndexOf(ws) + 1).ToString();
                var totalNumber = model.WorkSheets.Count.ToString();
                Title = ws.Name + " (" + curNumber + "/" + totalNumber + ")";
            }
        }

        /// <summary>
        /// The item is appended to both the sheet and the adapter's rows, with an insert
        /// notification at the end. RefreshEstimateData then rebuilds the grouped rows, which may
        /// move the item into its group.
        /// </summary>
        private void AddWorkItem(IFepWorkSheet workSheet, IFepWorkItem item)
        {
            using (workSheet.CommandMgr.Start())
            {
                workSheet.Items.Add(item);
                workSheet.CommandMgr.Commit();
            }

            _adapter.Data.Add(item);
            _adapter.NotifyItemInserted(_adapter.ItemCount - 1);
            RefreshEstimateData();
        }

        private void ConfirmToRefreshWorksheet()
        {
            var title = GetString(Resource.String.msg_refresh_worksheet_title);
            var message = GetString(Resource.String.msg_refresh_worksheet_message);
            MessageDialogFragment
                .Create(this, title, message, d =>
                {
                    d.Dismiss();
                    RefreshWorksheet();
                })
                .Show(SupportFragmentManager, string.Empty);
        }

        /// <summary>
        /// Reimports the estimation into the sheet and clears its undo history, so earlier edits
        /// can no longer be undone. The model is then flagged Modified and the list and footer are
        /// redrawn.
        /// </summary>
        private void RefreshWorksheet()
        {
            var estimation = _viewModel.FepModel;
            var worksheet = GetCurrentWorksheet();

            using (worksheet.CommandMgr.Start())
            {
                worksheet.ImportEstimation(estimation, true);
                worksheet.CommandMgr.ClearHistory();
            }

            estimation.Modified = true;

            RefreshEstimateData();
        }

        /// <summary>
        /// _recyclerView is set only by InitViews. The null check skips redrawing when InitData
        /// failed and no views exist.
        /// </summary>
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);

            if (_recyclerView != null)
            {
                RefreshAllData();
            }
        }

        /// <summary>
        /// Every result goes to the drawer panel first, whatever its code or outcome; only Ok
        /// results reach the switch below.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Android.Content.Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            _quotationLayout?.OnActivityResult(requestCode, (int)resultCode, data);

            if(Android.App.Result.Ok != resultCode)
            {
                return;
            }

            switch (requestCode)
            {
                // 選擇表單列表
                case SELECT_WORK_SHEET_REQUEST:
                    // After a sheet switch, the signature option is re-picked for the new sheet
                    // type before redrawing, and the drawer is rebound and rebuilt for the new
                    // sheet.
                    _worksheetIndex = WorkSheetListActivity.GetSelectedIndex(data);
                    InitSignatureOptions();
                    RefreshAllData();
                    _quotationLayout.DataContext = GetCurrentWorksheet();
                    _quotationLayout.InitItems();
                    break;
                // 手寫簽名
                case CREATE_SIGNATURE_PICTURE_REQUEST:
                    var path = HandWritingActivity.GetHandWritingPath(data);

                    // The returned path is stored in the profile option and saved with the profile
                    // later, for example on destroy or before preview.
                    _signatureOption.Value = path;

                    LoadSignaturePicture();
                    break;
                // Rebuilds the rows and totals, since an item edited elsewhere can change both.
                case EDIT_WORK_ITEM_REQUEST:
                    RefreshEstimateData();
                    break;
                case SELECT_PREVIEW:
                    RefreshAllData();
                    break;
            }
        }

        /// <summary>
        /// Decodes the file at full size over a white background. A missing or unreadable file
        /// makes DecodeFile return null, which leaves the image empty.
        /// </summary>
        private void ShowPicture(ImageView imageView, string path)
        {
            var bitmap = BitmapFactory.DecodeFile(path);
            imageView.SetBackgroundColor(Color.White);
            imageView.SetImageBitmap(bitmap);
        }

        /// <summary>
        /// Without a signature path, the view is cleared and shows the border drawable as a
        /// placeholder.
        /// </summary>
        private void LoadSignaturePicture()
        {
            if(_signatureOption == null || _signatureOption.Value == null)
            {
                _imgSignature.SetImageBitmap(null);
                _imgSignature.SetBackgroundResource(Resource.Drawable.border);
                return;
            }

            ShowPicture(_imgSignature, _signatureOption.Value);
        }

        /// <summary>
        /// Copies the sheet's text into the header views and applies the type-specific captions,
        /// hints and copy-button text.
        /// </summary>
        private void ShowText2EdtiText()
        {
            var workSheet = GetCurrentWorksheet();
            if(workSheet == null)
            {
                return;
            }

            _edtBillTo.Text = workSheet.Contact1;
            _edtShipTo.Text = workSheet.Contact2;

            _edtInstruction.Text = workSheet.Note;
            _mergeTextView.Selected = workSheet.MergeAddons;
            _txtBillTo.Text = WorksheetHelper.GetBillToTItle(this, workSheet);
            _edtBillTo.Hint = WorksheetHelper.GetBillToHint(this, workSheet);

            _txtShipTo.Text = WorksheetHelper.GetShipToTitle(this, workSheet);
            _edtShipTo.Hint = WorksheetHelper.GetShipToHint(this, workSheet);

            _btnCopy.Text = WorksheetHelper.GetCopyButtonTitle(this, workSheet);
        }

        /// <summary>
        /// Writes all three text views in one command, so editing one field also commits whatever
        /// the other two views show.
        /// </summary>
        private void SaveWorkSheet()
        {
            var ws = GetCurrentWorksheet();
            using (ws.CommandMgr.Start())
            {
                ws.Contact1 = _edtBillTo.Text.ToString();
                ws.Contact2 = _edtShipTo.Text.ToString();
                ws.Note = _edtInstruction.Text.ToString();

                ws.CommandMgr.Commit();
            }
        }

        private void SaveProFile()
        {
            _viewModel.SaveProFile();
        }

        /// <summary>
        /// Snapshot of the adapter rows taken just before a removal. It is non-null only between
        /// RemoveWorkItem and the next RefreshAdapterData.
        /// </summary>
        IFepWorkItem[] _oldList;
        private void RefreshAdapterData()
        {
            var model = _viewModel.FepModel;
            // Returns the rows in group order along with the grouping style, the title map per
            // item and property infos. A non-empty property list selects the label decoration.
            var (propertyInfos, style,workSheetItems, itemTitles) = WorksheetHelper.GetWorkSheetItemsByGroup(GetCurrentWorksheet(), model);

            _currentWorkSheetStyle = style;
            _itemTitles = itemTitles;

            _recyclerView.RemoveItemDecoration(_dividerDecoration);
            _recyclerView.RemoveItemDecoration(_labelDecoration);
            var decoration = propertyInfos.Any() ? _labelDecoration : _dividerDecoration;
            _recyclerView.AddItemDecoration(decoration);
            _adapter.Data = workSheetItems;
            // With a snapshot, DiffUtil compares the old rows with the new ones so RecyclerView
            // animates only the change. Without one, the whole list is rebound.
            if (_oldList == null)
            {
                _adapter.NotifyDataSetChanged();
            }
            else
            {
                var diffCallback = new QuotationItemDiffCallback(_oldList.ToList(), _adapter.Data);
                var diffResult = DiffUtil.CalculateDiff(diffCallback);
                diffResult.DispatchUpdatesTo(_adapter);
                _oldList = null;
            }
        }

        /// <summary>
        /// The freight row is hidden when the sheet has no freight amount. The drawer panel is
        /// rebound to this sheet and refreshed, so footer edits also appear in the drawer.
        /// </summary>
        private void RefreshFooterData(IFepWorkSheet ws)
        {
            _currency.Text = ws.CurrencySymbol;
            _material.Text = WorksheetHelper.GetMaterialText(ws);
            _labor.Text = WorksheetHelper.GetLaborText(ws);
            _subtotal.Text = WorksheetHelper.GetSubtotalText(ws);
            _taxRate.Text = WorksheetHelper.GetTaxRateText(ws);
            _taxAmount.Text = WorksheetHelper.GetTaxAmountText(ws);
            _sales.Text = WorksheetHelper.GetTotolSalesText(ws);
            _discountAmount.Text = WorksheetHelper.GetDiscountAmountText(ws);
            if (WorksheetHelper.HasFreightAmount(ws))
            {
                _freightLayout.Visibility = ViewStates.Visible;
                _freightTextView.Text = WorksheetHelper.GetFreightAmountText(ws);
            }
            else
            {
                _freightLayout.Visibility = ViewStates.Gone;
            }
            _deposit.Text = WorksheetHelper.GetDepositText(ws);
            _grandTotal.Text = WorksheetHelper.GetGrandTotalText(ws);
            _quotationLayout.DataContext = ws;
            _quotationLayout.RefreshAllItems();
        }

        /// <summary>
        /// A null tax rate is shown as zero. For example, a TaxRate of 0.05 formats with "P3" as
        /// 5.000 percent.
        /// </summary>
        private string GetTaxRate(IFepWorkSheet ws)
        {
            double rate = 0.0;
            if(ws.TaxRate != null)
            {
                rate = ws.TaxRate.Value.Value;
            }

            return rate.ToString("P3");
        }

        /// <summary>
        /// Used to decide drag moves; ByRoom style gives "Floor (Room)", ByProductTrade style gives the trade
        /// label with the extended trade text for Extended, and other styles give empty for every row.
        /// </summary>
        public string GetGroupLabel(int position)
        {
            // For example, in ByRoom style floor "1F" with room "Kitchen" gives "1F (Kitchen)"; a
            // null name becomes empty text in the concatenation.
            var item = _adapter.GetItem(position);

            if (item == null)
            {
                return string.Empty;
            }

            if (_currentWorkSheetStyle == FepWorkSheetStyle.ByRoom)
            {
                return item.FloorName + " (" + item.RoomName + ")";

            }
            else if (_currentWorkSheetStyle == FepWorkSheetStyle.ByProductTrade)
            {

                if (item.Trade == TradeType.Extended)
                {
                    return GetString(Resource.String.label_generic_trade) + " : " + item.ExtendedTrade;
                }
                else
                {
                    return string.Format("{0} : {1}", GetString(Resource.String.label_generic_trade), item.Trade);
                }
            }

            return string.Empty;
        }

		/// <summary>
		/// Back first closes an open settings drawer. Only when the drawer is closed or missing
		/// does the activity handle back as usual.
		/// </summary>
		public override void OnBackPressed()
		{
            int gravity = (int)GravityFlags.End;
			if (_drawerLayout != null && _drawerLayout.IsDrawerOpen(gravity))
			{
				_drawerLayout.CloseDrawer(gravity);
			}
			else
			{
				base.OnBackPressed();
			}
		}
       

        /// <summary>
        /// Loads the picked image through BitmapHelper with 2048 as its size limit, writes it to
        /// the project's image cache path, and stores that path as the logo option. The profile is
        /// saved later, not here.
        /// </summary>
        private void CropImagePickFinish(Android.Net.Uri uri)
        {
            var bitmap = BitmapHelper.FromUriLessThanSize(this, uri, 2048);
            var fileName = _viewModel.Project.GetImageCacheFilePath(this);
            BitmapHelper.SaveBitmapFile(bitmap, fileName);
            _logoOption.Value = fileName;
            ShowPicture(_imgLogo, fileName);
        }

        /// <summary>
        /// Read by the label decoration for a list position. It returns null for out-of-range
        /// positions, before the first refresh has filled _itemTitles, or when the item has no
        /// titles.
        /// </summary>
        public List<QuotationWorkSheetTitle> GetGroupTitle(int position)
        {
            if (position < 0 || position >= _adapter.ItemCount)
            {
                return null;
            }

            if (_itemTitles == null)
            {
                return null;
            }

            var item = _adapter.GetItem(position);
            return _itemTitles.TryGetValue(item, out var list) ? list : null;
        }
    }
}
