/*
 * Builds the switch list of a view-options panel, with each switch bound to a visibility flag of
 * ViewOptionData. The first section holds the general flags and gets one extra switch on pads. A
 * second section of assignment-related flags is always built but is shown only while
 * AssignmentVisible is true. The assignment switch's setter keeps the two in step by adding or
 * removing that second section whenever the switch is toggled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Gartatec.Droid.DetailItems;
using Gartatec.ValvoLio;
using String = Gartatec.ValvoLio.Resource.String;
using Setting = Gartatec.ValvoLio.Setting.Setting;

namespace Gartatec.Fep.Dialogs
{
    public class ViewOptionLayout: DetailItemsLayout<ViewOptionData>
    {
        /// <summary>
        /// Sections handed to the base layout; also checked when deciding whether the assignment
        /// section is already present.
        /// </summary>
        private List<DetailSection> _allSections;
        /// <summary>
        /// Assignment-only switches, kept in one section so they can be removed and re-added
        /// together.
        /// </summary>
        private DetailSection _assignmentExtraSection;

        public ViewOptionLayout(Context context) : base(context)
        {
        }

        public ViewOptionLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ViewOptionLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ViewOptionLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public ViewOptionLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        /// <summary>
        /// Called by the base layout to get its initial sections; it reads
        /// DataContext.AssignmentVisible, so DataContext must be non-null when this runs.
        /// </summary>
        protected override List<DetailSection> InitDetailSections()
        {
            _allSections = new List<DetailSection>();
            var section1 = new DetailSection(this);
            _allSections.Add(section1);

            section1.AddItem(new SwitchItem<ViewOptionData>(this)
            {
                Title = GetString(String.product_legend),
                Property = nameof(ViewOptionData.ProductSummaryVisible),
            });

            section1.AddItem(new SwitchItem<ViewOptionData>(this)
            {
                Title = GetString(String.grid),
                Property = nameof(ViewOptionData.GridVisile)
            });

            section1.AddItem(new SwitchItem<ViewOptionData>(this)
            {
                Title = GetString(String.imported_plan),
                Property = nameof(ViewOptionData.PlanImageVisible)
            });

            section1.AddItem(new SwitchItem<ViewOptionData>(this)
            {
                Title = GetString(String.dimension),
                Property = nameof(ViewOptionData.DimensionVisible)
            });
            
            section1.AddItem(new SwitchItem<ViewOptionData>(this)
            {
                Title = GetString(String.wall_section),
                Property = nameof(ViewOptionData.WallSectionVisible)
            });

            if (Setting.IsPad())
            {
                section1.AddItem(new SwitchItem<ViewOptionData>(this)
                {
                    Title = GetString(String.walls_on_right_side),
                    Property = nameof(ViewOptionData.WallVisible)
                });
            }
            
            section1.AddItem(new SwitchItem<ViewOptionData>(this)
            {
                Title = GetString(String.label),
                Property = nameof(ViewOptionData.LabelVisible)
            });

            // Uses an explicit setter and getter instead of Property, so flipping the flag also
            // shows or hides the assignment section right away.
            section1.AddItem(new SwitchItem<ViewOptionData>(this)
            {
                Title = GetString(String.assignment),
                Setter = (s, v) => {
                    s.AssignmentVisible = v;
                    ChangeAssignmentSectionState(v);
                },
                Getter = s => s.AssignmentVisible
            });

            section1.AddItem(new SwitchItem<ViewOptionData>(this)
            {
                Title = GetString(String.cut_dimension),
                Property = nameof(ViewOptionData.CutDimensionVisible)
            });

            // Fills _assignmentExtraSection, which the check below and
            // ChangeAssignmentSectionState rely on.
            CreateSecondSection();

            // Sets the starting state: a false flag gives one section and a true flag gives two.
            if(DataContext.AssignmentVisible)
            {
                _allSections.Add(_assignmentExtraSection);
            }
            return _allSections;
        }

        /// <summary>
        /// Turning the flag on adds the section through the base layout unless the list already
        /// contains it; turning it off removes it.
        /// </summary>
        private void ChangeAssignmentSectionState(bool assignmentVisible)
        {
            if (assignmentVisible)
            {
                if (!_allSections.Contains(_assignmentExtraSection))
                {
                    AddSection(_assignmentExtraSection);
                }
            }
            else
            {
                RemoveSection(_assignmentExtraSection);
            }
        }

        /// <summary>
        /// Each call creates a new section and stores it in the field, replacing whatever object
        /// ChangeAssignmentSectionState would otherwise add or remove.
        /// </summary>
        private DetailSection CreateSecondSection()
        {
            _assignmentExtraSection = new DetailSection(this);

            _assignmentExtraSection.AddItem(new SwitchItem<ViewOptionData>(this)
            {
                Title = GetString(String.seam),
                Property = nameof(ViewOptionData.SeamVisible)
            });

            _assignmentExtraSection.AddItem(new SwitchItem<ViewOptionData>(this)
            {
                Title = GetString(String.cut_label),
                Property = nameof(ViewOptionData.CutLabelVisible)
            });

            _assignmentExtraSection.AddItem(new SwitchItem<ViewOptionData>(this)
            {
                Title = GetString(String.start_point),
                Property = nameof(ViewOptionData.StartPointVisible)
            });

            _assignmentExtraSection.AddItem(new SwitchItem<ViewOptionData>(this)
            {
                Title = GetString(String.layout_direction),
                Property = nameof(ViewOptionData.LayoutDirectionVisible)
            });

            _assignmentExtraSection.AddItem(new SwitchItem<ViewOptionData>(this)
            {
                Title = GetString(String.tile_texture),
                Property = nameof(ViewOptionData.TextureVisible)
            });

            _assignmentExtraSection.AddItem(new SwitchItem<ViewOptionData>(this)
            {
                Title = GetString(String.self_coving),
                Property = nameof(ViewOptionData.SelfCovingVisible)
            });

            return _assignmentExtraSection;
        }
    }
}
