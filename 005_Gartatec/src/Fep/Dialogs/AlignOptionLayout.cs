/*
 * Shows one section of switches that edit the snapping flags of an AlignOption, plus a "disable
 * all" switch whose state is derived from those flags. Each switch's setter changes the flags and
 * then calls ResetDataContext. That method stores the option as DataContext, saves it through
 * SharedPreferences, refreshes the disable-all switch and redraws the layout. The disable-all
 * switch reads as on only when all five flags are off. Turning it on clears them all, and turning
 * it off sets them all. SharedPreferences must be assigned before the user toggles anything.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Gartatec.Droid;
using Gartatec.Droid.DetailItems;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.Views;
using Gartatec.Revertible;

namespace Gartatec.Fep.Dialogs;

public class AlignOptionLayout : DetailItemsLayout<AlignOption>
{
    /// <summary>
    /// Kept as fields so the setters and the AffectedItems lists can refer to the other switches
    /// after creation.
    /// </summary>
    private SwitchItem<AlignOption> _autoCloseItem;
    private SwitchItem<AlignOption> _cornerItem;
    private SwitchItem<AlignOption> _roomSideItem;
    private SwitchItem<AlignOption> _roomCornerItem;
    private SwitchItem<AlignOption> _horz45Item;
    private SwitchItem<AlignOption> _disableAllItem;
    /// <summary>
    /// Passed to SaveAlignOption on every toggle, so it has to be assigned before any switch
    /// changes.
    /// </summary>
    public ISharedPreferences SharedPreferences { get; set; }

    /// <summary>
    /// Read once, when InitDetailSections creates the auto-close switch, so changing it afterwards
    /// does not update that switch's Visible.
    /// </summary>
    public bool CanClose { get; set; } = true;

    public AlignOptionLayout(Context context) : base(context)
    {
    }

    public AlignOptionLayout(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    public AlignOptionLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
    {
    }

    public AlignOptionLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected AlignOptionLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    protected override void InitData(AlignOption dataContext)
    {
        base.InitData(dataContext);
    }

    /// <summary>
    /// True only when every flag is false; for example AutoClose false with Corner true gives
    /// false, so the disable-all switch shows off.
    /// </summary>
    private bool CanDeselectAll(AlignOption a)
    {
        return !a.AutoClose && !a.Corner && !a.RoomSide && !a.RoomCorner && !a.HorzVert45;
    }

    protected override List<DetailSection> InitDetailSections()
    {
        List<DetailSection> result = new List<DetailSection>();

        DetailSection section = new DetailSection(this);
        result.Add(section);

        // Created first so that each of the five option switches can list it in AffectedItems.
        _disableAllItem = new SwitchItem<AlignOption>(this)
        {
            Title = GetString(Resource.String.align_disable_all),
            Getter = a => CanDeselectAll(a),
            Setter = (a, b) =>
            {
                // The switch means "everything off", so its new state is inverted: turning it on
                // (b true) writes false to all five flags, after which CanDeselectAll returns true
                // and the switch stays on.
                b = !b;
                
                a.AutoClose = b;
                a.Corner = b;
                a.RoomSide = b;
                a.RoomCorner = b;
                a.HorzVert45 = b;

                ResetDataContext(a);
            }
        };

        _autoCloseItem = new SwitchItem<AlignOption>(this)
        {
            Title = GetString(Resource.String.align_auto_close),
            Visible = CanClose,
            Getter = a => DataContext.AutoClose,
            Setter = (a, b) =>
            {
                a.AutoClose = b;

                ResetDataContext(a);
            }
        };

        // Marks the disable-all switch as depending on this flag, since its state is computed from
        // all five.
        _autoCloseItem.AffectedItems = new List<BaseDetailItem>() {_disableAllItem};

        _cornerItem = new SwitchItem<AlignOption>(this)
        {
            Title = GetString(Resource.String.align_snap_corner),
            Getter = a => DataContext.Corner,
            Setter = (a, b) =>
            {
                a.Corner = b;

                ResetDataContext(a);
            }
        };

        _cornerItem.AffectedItems = new List<BaseDetailItem>() {_disableAllItem};

        _roomSideItem = new SwitchItem<AlignOption>(this)
        {
            Title = GetString(Resource.String.align_snap_room_side),
            Getter = a => DataContext.RoomSide,
            Setter = (a, b) =>
            {
                a.RoomSide = b;

                ResetDataContext(a);
            }
        };

        _roomSideItem.AffectedItems = new List<BaseDetailItem>() {_disableAllItem};

        _roomCornerItem = new SwitchItem<AlignOption>(this)
        {
            Title = GetString(Resource.String.align_snap_room_corner),
            Getter = a => DataContext.RoomCorner,
            Setter = (a, b) =>
            {
                a.RoomCorner = b;

                ResetDataContext(a);
            }
        };

        _roomCornerItem.AffectedItems = new List<BaseDetailItem>() {_disableAllItem};

        _horz45Item = new SwitchItem<AlignOption>(this)
        {
            Title = GetString(Resource.String.align_horz_vert_45),
            Getter = a => DataContext.HorzVert45,
            Setter = (a, b) =>
            {
                a.HorzVert45 = b;

                ResetDataContext(a);
            }
        };
        _horz45Item.AffectedItems = new List<BaseDetailItem>() {_disableAllItem};


        // A bulk change through disable-all alters every flag, so all five switches are listed as
        // affected.
        _disableAllItem.AffectedItems = new List<BaseDetailItem>()
        {
            _autoCloseItem,
            _cornerItem,
            _roomSideItem,
            _roomCornerItem,
            _horz45Item
        };

        // The order of adding items sets the display order, which puts disable-all last.
        section.AddItem(_autoCloseItem);
        section.AddItem(_cornerItem);
        section.AddItem(_roomSideItem);
        section.AddItem(_roomCornerItem);
        section.AddItem(_horz45Item);
        section.AddItem(_disableAllItem);

        return result;
    }

    /// <summary>
    /// Shared by every setter: it persists the whole option after each single toggle.
    /// </summary>
    private void ResetDataContext(AlignOption alignOption)
    {
        DataContext = alignOption;
        SharedPreferences.SaveAlignOption(DataContext);

        // Refreshed explicitly because its Getter depends on the other five flags, which the
        // toggle may just have changed.
        _disableAllItem.RefreshItem();
        Invalidate();
    }
}
