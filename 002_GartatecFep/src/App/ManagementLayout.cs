/*
 * Defines the edit form used by ManagementActivity for a project's info. It builds three sections,
 * covering installation, measurement and cut. Each section holds a date picker followed by a text
 * field naming who did the work. Every item reads and writes its property on the bound
 * IProjectInfo through its Getter and Setter lambdas.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Util;

using Gartatec.Droid.DetailItems;

namespace Gartatec.Fep.App
{
	public class ManagementLayout
		: DetailItemsLayout<Fep.Model.IProjectInfo>
	{
		#region Constructors
		public ManagementLayout(Context context) : base(context) { }
		public ManagementLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public ManagementLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		public ManagementLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
		/// <summary>
		/// The standard Android view constructors. This last one is used when the runtime wraps an
		/// existing Java instance.
		/// </summary>
		public ManagementLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		#endregion

		#region Protected Methods
		/// <summary>
		/// Sections and items appear in the order they are added here.
		/// </summary>
		protected override System.Collections.Generic.List<DetailSection> InitDetailSections()
		{
			var sections = new System.Collections.Generic.List<DetailSection>();

			// Installation section: when the installation happened and who did it.
			var section = new DetailSection(this);
			sections.Add(section);

			section.AddItem(new DatePickerItem<Fep.Model.IProjectInfo>(this)
			{
				Title = GetString(Resource.String.installationtime),
				Getter = p => p.InstallationDate,
				Setter = (p, d) => p.InstallationDate = d
			});

			section.AddItem(new EditTextItem<Fep.Model.IProjectInfo>(this)
			{
				Title = GetString(Resource.String.installationmaker),
				Getter = p => p.InstallationBy,
				Setter = (p, s) => p.InstallationBy = s
			});

			// Measurement section, using the same date and name pairing.
			section = new DetailSection(this);
			sections.Add(section);

			section.AddItem(new DatePickerItem<Fep.Model.IProjectInfo>(this)
			{
				Title = GetString(Resource.String.measuretime),
				Getter = p => p.MeasurementDate,
				Setter = (p, d) => p.MeasurementDate = d
			});

			section.AddItem(new EditTextItem<Fep.Model.IProjectInfo>(this)
			{
				Title = GetString(Resource.String.measureName),
				Getter = p => p.MeasurementBy,
				Setter = (p, s) => p.MeasurementBy = s
			});

			// Cut section: CutDate and CutBy, with a title taken from the throughtime resource.
			section = new DetailSection(this);
			sections.Add(section);

			section.AddItem(new DatePickerItem<Fep.Model.IProjectInfo>(this)
			{
				Title = GetString(Resource.String.throughtime),
				Getter = p => p.CutDate,
				Setter = (p, d) => p.CutDate = d
			});

			section.AddItem(new EditTextItem<Fep.Model.IProjectInfo>(this)
			{
				Title = GetString(Resource.String.cutName),
				Getter = p => p.CutBy,
				Setter = (p, s) => p.CutBy = s
			});

			return sections;
		}
		#endregion
	}
}
