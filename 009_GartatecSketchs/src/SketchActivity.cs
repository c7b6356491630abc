/*
 * Hosts a sketch editor made of a SketchView, a bottom RecyclerView bar and undo/redo menu items.
 * The bar shows the tool adapter (a color swatch at position 0 followed by five tools) while
 * nothing is selected. It switches to the edit adapter for the first selected shape once a
 * selection exists. Edits run as commands through CommandManager, whose events refresh the view
 * and the undo/redo icons. OnCreate wires everything in a fixed order, and subclasses hook in
 * through ConfigureTools, HomeItemClicked and DoneItemClicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using Gartatec.Commands;
using Gartatec.Sketchs.Adapters;
using Gartatec.Sketchs.Tools;
using View = Android.Views.View;

namespace Gartatec.Sketchs
{
    /// <summary>
    /// Because orientation and screen size changes are declared here, rotation does not recreate
    /// the activity; OnConfigurationChanged runs instead and rescales the sketch.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class SketchActivity : AppCompatActivity, ISketchViewToolHost
    {
        protected Gartatec.Sketchs.Views.SketchView SketchView;
        protected ImageView ImageView;

        RecyclerView _recyclerView;
        ToolAdapter _toolAdapter;
        EditToolAdapter _editToolAdapter;
        bool _isShapeEditing;
        IMenuItem _undo;
        IMenuItem _redo;
        /// <summary>
        /// Constructed with the single-arrow tool type; InitParameter later makes this activity its
        /// host.
        /// </summary>
        private Gartatec.Sketchs.Tools.ToolManager _toolManager = new ToolManager(typeof(AddSingleArrowTool));
        protected Gartatec.Sketchs.Tools.ToolManager ToolManager
        {
            get
            {
                return _toolManager;
            }
        }    public SketchEnviroments Enviroments { get; private set; } = new SketchEnviroments
        {
            ShapeSize = ShapeSize.Medium,
            Color = Colors[0].ToUInt(),
            SelectionStrokeColor = Gartatec.Sketchs.Skia.Convert.ToUInt(SkiaSharp.SKColors.DeepSkyBlue)
        };

        /// <summary>
        /// All undoable edits in this class go through this manager, and its events drive Refresh
        /// and the menu state.
        /// </summary>
        public CommandManager CommandManager { get; private set; } = new CommandManager();

        /// <summary>
        /// This one Sketch instance is handed to SketchView, watched for selection changes and
        /// rescaled on configuration changes.
        /// </summary>
        public Sketch Sketch { get; private set; } = new Sketch();

        /// <summary>
        /// Returns the SketchView, which stays null until InitView runs in OnCreate.
        /// </summary>
        public View View
        {
            get { return SketchView; }
        }

        /// <summary>
        /// Being static, this palette is initialised before the instance Enviroments initializer
        /// that reads Colors[0]; index 0 is also the tool adapter's starting swatch color.
        /// </summary>
        private static readonly Android.Graphics.Color[] Colors =
        {
            ColorExtension.FromHex(0xF54745),
            ColorExtension.FromHex(0xF5913D),
            ColorExtension.FromHex(0xF4C542),
            ColorExtension.FromHex(0x52C952),
            ColorExtension.FromHex(0x3976F5),
            ColorExtension.FromHex(0x8B2FBE),
            ColorExtension.FromHex(0xA0A0A0),
            ColorExtension.FromHex(0x1B1B1B)
        };

        /// <summary>
        /// Order matters: the tool host and text measurer are set before views exist, and both
        /// adapters must exist before ChangeStatusForRecyclerView picks one. The original view size
        /// is captured last, after layout.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (SupportActionBar != null)
            {
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }

            SetContentView(Resource.Layout.activity_sketch_base);
            InitParameter();
            InitView();
            RegisterCommandManagerEvents();
            RegisterSketchEvents();
            ConfigureTools();
            ChangeStatusForRecyclerView();
            GetViewSize();
        }

        /// <summary>
        /// Sets the editor tool types that Input pushes later; subclasses can override this to
        /// substitute their own types.
        /// </summary>
        protected virtual void ConfigureTools()
        {
            AddDimensionTool.EditDimensionTool = typeof(EditDimensionTool);
            AddTextTool.EditTextTool = typeof(EditTextTool);
        }


        void InitView()
        {
            ImageView = FindViewById<ImageView>(Resource.Id.sketch_image);
            SketchView = FindViewById<Gartatec.Sketchs.Views.SketchView>(Resource.Id.sketch_sketchView);
            SketchView.ToolManager = _toolManager;
            SketchView.Sketch = Sketch;
            _recyclerView = FindViewById<RecyclerView>(Resource.Id.sketch_rv);
            // ResourcesData sits one position behind the adapter because ToolItemClick treats
            // position 0 as the color swatch; the six grid columns fit that swatch plus these five
            // tools in one row.
            _toolAdapter = new ToolAdapter
            {
                Color = Colors[0],
                ResourcesData = new List<(int, Type)>
                {
                    (Resource.Drawable.arrow_right, typeof(AddSingleArrowTool)),
                    (Resource.Drawable.arrow_up_down, typeof(AddDimensionTool)),
                    (Resource.Drawable.character, typeof(AddTextTool)),
                    (Resource.Drawable.scribble, typeof(AddScribbleTool)),
                    (Resource.Drawable.rectangle, typeof(AddRectTool)),
                }
            };

            _toolAdapter.ItemClick += (s, e) => ToolItemClick(e.Item1, e.Item2);
            _recyclerView.SetLayoutManager(new GridLayoutManager(this, 6));
            _recyclerView.SetAdapter(_toolAdapter);
            _toolAdapter.NotifyDataSetChanged();
            _editToolAdapter = new EditToolAdapter();
            _editToolAdapter.ItemClick += (s, e) => EditToolItemClicked(e);
        }

        /// <summary>
        /// The items are kept so ApplyUndoRedoState can enable them; until this runs they are null,
        /// and that method returns early.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_sketch, menu);
            _undo = menu.FindItem(Resource.Id.action_undo);
            _redo = menu.FindItem(Resource.Id.action_redo);
            return base.OnCreateOptionsMenu(menu);
        }

        void InitParameter()
        {
            _toolManager.Host = this;
            Text.Measurer = new Gartatec.Sketchs.Skia.SkiaTextMeasurer();
        }

        void RegisterSketchEvents()
        {
            Sketch.SelectionChanged += OnSelectionChanged;
        }

        void RegisterCommandManagerEvents()
        {
            CommandManager.CanUndoChanged += (o, e) => ApplyUndoRedoState();
            CommandManager.CanRedoChanged += (o, e) => ApplyUndoRedoState();
            CommandManager.Committed += (sender, args) =>
            {
                Refresh();
                ApplyUndoRedoState();
            };
        }

        /// <summary>
        /// InvalidateOptionsMenu makes OnPrepareOptionsMenu run again, which swaps the white and
        /// gray icons to match.
        /// </summary>
        void ApplyUndoRedoState()
        {
            if (_undo == null || _redo == null)
            {
                return;
            }

            _undo.SetEnabled(CommandManager.CanUndo);
            _redo.SetEnabled(CommandManager.CanRedo);
            InvalidateOptionsMenu();
        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            int undoIconId = CommandManager.CanUndo ? Resource.Drawable.ic_undo_white_24dp : Resource.Drawable.ic_undo_gray_24dp;
            menu.FindItem(Resource.Id.action_undo).SetIcon(undoIconId);
            int redoIconId = CommandManager.CanRedo ? Resource.Drawable.ic_redo_white_24dp : Resource.Drawable.ic_redo_gray_24dp;
            menu.FindItem(Resource.Id.action_redo).SetIcon(redoIconId);
            return base.OnPrepareOptionsMenu(menu);
        }

        /// <summary>
        /// Undo and Redo run only when the manager reports them available; Done and Home go to the
        /// virtual hooks, and the base result is always returned.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_redo)
            {
                if (CommandManager.CanRedo)
                {
                    CommandManager.Redo();
                }
            }
            else if (item.ItemId == Resource.Id.action_undo)
            {
                if (CommandManager.CanUndo)
                {
                    CommandManager.Undo();
                }
            }
            else if (item.ItemId == Android.Resource.Id.Home)
            {
                HomeItemClicked();
            }
            else if (item.ItemId == Resource.Id.action_done)
            {
                DoneItemClicked();
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Closes the activity by default; subclasses can override it, and likewise the empty
        /// DoneItemClicked.
        /// </summary>
        protected virtual void HomeItemClicked()
        {
            Finish();
        }
        protected virtual void DoneItemClicked()
        {
        }

        /// <summary>
        /// Any selection switches the bar into edit mode, but only the first selected shape is
        /// handed to the edit adapter; when the selection empties, the adapter keeps its last shape
        /// and the bar goes back to the tools.
        /// </summary>
        void OnSelectionChanged(object o, EventArgs e)
        {
            _isShapeEditing = Sketch.Selection.Any();
            IShape shape = Sketch.Selection.FirstOrDefault();
            if (shape != null)
            {
                _editToolAdapter.SetShape(shape);
            }

            ChangeStatusForRecyclerView();
        }

        public void Refresh()
        {
            SketchView.Refresh();
        }

        /// <summary>
        /// Position 0 opens the color popup with the current environment color highlighted; any
        /// other position maps to ResourcesData[pos - 1], e.g. position 3 selects AddTextTool.
        /// </summary>
        void ToolItemClick(int pos, View view)
        {
            if (pos == 0)
            {
                Android.Graphics.Color selectColor = Convert.ToColor(Enviroments.Color);
                SelectColor(view, GetSelectedColorIndex(selectColor), ColorItemClick);
                return;
            }

            Type type = _toolAdapter.ResourcesData[(pos - 1)].Item2;
            ToolManager.Select(type);
        }
        /// <summary>
        /// Set once, after the first layout, and used as the fixed reference for every later
        /// rescale.
        /// </summary>
        Size _originSize;

        /// <summary>
        /// The scale last written into the Sketch's Transform, kept so an unchanged size causes no
        /// redundant refresh.
        /// </summary>
        Matrix3x2 _scaleTransfrom;

        /// <summary>
        /// Runs inside Post so the new width and height are read after the view is laid out again.
        /// The scale is taken against the original size, not the previous one, and assigned rather
        /// than combined, so repeated rotations never compound. For example, 1080 wide grown to
        /// 1920 gives sx ≈ 1.78.
        /// </summary>
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            SketchView.Post(() =>
            {
                var width = SketchView.Width;
                var height = SketchView.Height;
                // The origin size holds floats, so this division does not truncate.
                var sx = width / _originSize.Width;
                var sy = height / _originSize.Height;
                Matrix3x2 matrix3x2 = Matrix3x2.Identity * Matrix3x2.CreateScale((float)sx, (float)sy);

                if (_scaleTransfrom != matrix3x2)
                {
                    _scaleTransfrom = matrix3x2;
                    ((Shape)Sketch).Transform = _scaleTransfrom;
                    SketchView.Refresh();
                }
            });
        }

        /// <summary>
        /// Posted so the size is read after the view's first layout pass instead of during
        /// OnCreate.
        /// </summary>
        void GetViewSize()
        {
            SketchView.Post(() =>
            {
                _originSize.Width = SketchView.Width;
                _originSize.Height = SketchView.Height;
            });
        }

        /// <summary>
        /// The popup is as wide as the palette (8 items × the item width dimension), capped at the
        /// screen width, and it is focusable. Its content is measured before showing so it can be
        /// shifted up by its own height plus the tool bar's height, which puts it above the bar
        /// rather than below the anchor.
        /// </summary>
        void SelectColor(View view, int selectedIndex, Action<Android.Graphics.Color> SelectColorAction)
        {
            View popView = LayoutInflater.From(this).Inflate(Resource.Layout.select_color_window, null);
            var popWidth = Colors.Length * Resources.GetDimension(Resource.Dimension.color_item_width);
            if (popWidth > GetScreenWidth())
            {
                popWidth = GetScreenWidth();
            }

            PopupWindow popWindow = new PopupWindow(popView, (int)popWidth, ViewGroup.LayoutParams.WrapContent, true);
            var recyclerView = popView.FindViewById<RecyclerView>(Resource.Id.rv);
            var adapter = new SelectColorAdapter
            {
                Colors = Colors,
                SelectColorIndex = selectedIndex
            };
            adapter.ItemClick += (s, e) =>
            {
                popWindow?.Dismiss();
                SelectColorAction?.Invoke(Colors[e]);
            };
            recyclerView.SetLayoutManager(new GridLayoutManager(this, Colors.Length));
            recyclerView.SetAdapter(adapter);
            adapter.NotifyDataSetChanged();
            popView.Measure(MakeDropDownMeasureSpec(popWindow.Width), MakeDropDownMeasureSpec(popWindow.Height));
            var move = -(popWindow.ContentView.MeasuredHeight + _recyclerView.Height);
            popWindow.ShowAsDropDown(view, 0, move, GravityFlags.Start);
        }

        int GetScreenWidth()
        {
            return Resources.DisplayMetrics.WidthPixels;
        }

        /// <summary>
        /// Stores the chosen color in the environment and repaints only the swatch at position 0.
        /// </summary>
        void ColorItemClick(Android.Graphics.Color color)
        {
            Enviroments.Color = color.ToUInt();
            _toolAdapter.Color = color;
            _toolAdapter.NotifyItemChanged(0);
        }

        /// <summary>
        /// Matches by color equality and returns -1 for a color outside the palette, such as the
        /// white fallback used in SelectShapeColor.
        /// </summary>
        int GetSelectedColorIndex(Android.Graphics.Color color)
        {
            int index = 0;
            foreach (var item in Colors)
            {
                if (color == item)
                {
                    return index;
                }

                index++;
            }

            return -1;
        }

        /// <summary>
        /// Despite the parameter name, the input is a popup layout dimension: WrapContent becomes
        /// an Unspecified spec, and any fixed pixel width becomes an Exactly spec of that size.
        /// </summary>
        int MakeDropDownMeasureSpec(int measureSpec)
        {
            MeasureSpecMode mode;
            if (measureSpec == ViewGroup.LayoutParams.WrapContent)
            {
                mode = MeasureSpecMode.Unspecified;
            }
            else
            {
                mode = MeasureSpecMode.Exactly;
            }

            return View.MeasureSpec.MakeMeasureSpec(View.MeasureSpec.GetSize(measureSpec), mode);
        }

        /// <summary>
        /// In edit mode the bar is resized to exactly one item-width per edit action, with one
        /// column each. In tool mode it is restored to full width with the six-column grid. The
        /// layout parameters are reassigned so the width change takes effect.
        /// </summary>
        void ChangeStatusForRecyclerView()
        {
            if (_isShapeEditing)
            {
                var layoutPara = _recyclerView.LayoutParameters;
                int count = _editToolAdapter._sources.Count;
                _recyclerView.SetAdapter(_editToolAdapter);
                layoutPara.Width = (int)(_editToolAdapter._sources.Count * Resources.GetDimension(Resource.Dimension.color_item_width));
                _recyclerView.LayoutParameters = layoutPara;
                _recyclerView.SetLayoutManager(new GridLayoutManager(this, count));
                _editToolAdapter.NotifyDataSetChanged();
            }
            else
            {
                var layoutPara = _recyclerView.LayoutParameters;
                layoutPara.Width = ViewGroup.LayoutParams.MatchParent;
                _recyclerView.LayoutParameters = layoutPara;
                _recyclerView.SetAdapter(_toolAdapter);
                _recyclerView.SetLayoutManager(new GridLayoutManager(this, 6));
                _toolAdapter.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Delete, Input and color changes are handled directly; every size, style, location and
        /// font action opens the sub-item popup, and unknown actions are ignored.
        /// </summary>
        void EditToolItemClicked(EditToolEventArgs ea)
        {
            switch (ea.EditShapeAction)
            {
                case EditShapeAction.Delete:
                    Delete();
                    break;
                case EditShapeAction.Input:
                    Input();
                    break;
                case EditShapeAction.ChangeColor:
                    SelectShapeColor(ea);
                    break;
                case EditShapeAction.ChangeSize:
                case EditShapeAction.ChangeSingleArrowStyle:
                case EditShapeAction.ChangeDoubleArrowStyle:
                case EditShapeAction.ChangeTextLocation:
                case EditShapeAction.ChangeFontSize:
                case EditShapeAction.ChangeArrowStyleAndTextLocation:
                    ShowEditToolSubitem(ea);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Any edit in progress on the current tool is finished before the selected shape is
        /// removed.
        /// </summary>
        void Delete()
        {
            EndEdit();
            RemoveSelection();
        }

        /// <summary>
        /// Pushes the editor type set in ConfigureTools together with the first selected shape;
        /// selections that are neither Dimension nor Text are ignored.
        /// </summary>
        void Input()
        {
            if (Sketch.Selection.FirstOrDefault() is Dimension dimension)
            {
                ToolManager.Push(AddDimensionTool.EditDimensionTool, dimension);
                return;
            }

            if (Sketch.Selection.FirstOrDefault() is Text text)
            {
                ToolManager.Push(AddTextTool.EditTextTool, text);
                return;
            }
        }

        /// <summary>
        /// The highlighted starting color is the stroke color for stroked shapes, the foreground
        /// color for Text, and white otherwise. The chosen color is applied through an undoable
        /// command built from the chosen and current values, and the edit bar is then redrawn.
        /// </summary>
        void SelectShapeColor(EditToolEventArgs ea)
        {
            Android.Graphics.Color originColor = Android.Graphics.Color.White;
            if (ea.Shape is IStroke shape)
            {
                originColor = shape.StrokeColor.ToColor();
            }
            else if (ea.Shape is Text text)
            {
                originColor = text.ForegroundColor.ToColor();
            }
            SelectColor(ea.View, GetSelectedColorIndex(originColor), color =>
            {
                if (ea.Shape is IStroke shape)
                {
                    var command = Command.Create(shape, color.ToUInt(), shape.StrokeColor, (o, v) => { o.StrokeColor = v; });
                    CommandManager.Execute(command);
                }
                else if (ea.Shape is Text text)
                {
                    var command = Command.Create(text, color.ToUInt(), text.ForegroundColor, (o, v) => { o.ForegroundColor = v; });
                    CommandManager.Execute(command);
                }

                _editToolAdapter.NotifyDataSetChanged();
            });

        }

        void EndEdit()
        {
            if (_toolManager.CurrentTool is IEditable editable && editable.IsEditing)
            {
                editable.EndEdit();
            }
        }

        /// <summary>
        /// Only the first selected shape is removed, through a command pairing Sketch.RemoveShape
        /// with Sketch.AddShape so undo can put it back.
        /// </summary>
        void RemoveSelection()
        {
            var shape = Sketch.Selection.FirstOrDefault();
            if (shape != null)
            {
                var command = new Command<IShape>(shape, Sketch.RemoveShape, Sketch.AddShape);
                CommandManager.Execute(command);
            }
        }

        /// <summary>
        /// Unlike the color popup, this width is not capped at the screen width. The popup is
        /// shifted left by half its measured width and up by its height plus the bar height, so it
        /// sits centered above the tapped item. After a choice, the edit adapter is reloaded for
        /// the same shape.
        /// </summary>
        void ShowEditToolSubitem(EditToolEventArgs ea)
        {
            View popView = LayoutInflater.From(this).Inflate(Resource.Layout.select_color_window, null);
            var adapter = new ShapeEditActionAdapter(ea.Shape, ea.EditShapeAction, CommandManager);
            var popWidth = adapter.ItemCount * Resources.GetDimension(Resource.Dimension.color_item_width);
            PopupWindow popWindow = new PopupWindow(popView, (int)popWidth, ViewGroup.LayoutParams.WrapContent, true);
            var recyclerView = popView.FindViewById<RecyclerView>(Resource.Id.rv);
            adapter.ItemClicked += (s, e) =>
            {
                popWindow?.Dismiss();
                _editToolAdapter.SetShape(ea.Shape);
                _editToolAdapter.NotifyDataSetChanged();
            };
            recyclerView.SetLayoutManager(new GridLayoutManager(this, adapter.ItemCount));
            recyclerView.SetAdapter(adapter);
            adapter.NotifyDataSetChanged();
            popView.Measure(MakeDropDownMeasureSpec(popWindow.Width), MakeDropDownMeasureSpec(popWindow.Height));
            int x = -popWindow.ContentView.MeasuredWidth / 2;
            int y = -(popWindow.ContentView.MeasuredHeight + _recyclerView.Height);
            popWindow.ShowAsDropDown(ea.View, x, y, GravityFlags.Start);
        }
    }
}
