using System;
using System.ComponentModel;
using Gartatec.Xmlable;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Interface of project information base.
	/// </summary>
	public interface IProjectInfo : IXmlable, INotifyPropertyChanged
	{
		///<summary>
		/// Project owner
		///</summary>
		IContactInfo ProjectOwner { get; }

		///<summary>
		/// Project site address
		///</summary>
		IContactInfo ProjectAddress { get; }

		/// <summary>
		/// Each date is nullable, so a step that has not happened stays null instead of holding a
		/// default date. The paired By string names who did that step.
		/// </summary>
		DateTime? InstallationDate { get; set; }
		string InstallationBy { get; set; }
		DateTime? MeasurementDate { get; set; }
		string MeasurementBy { get; set; }
		DateTime? CutDate { get; set; }
		string CutBy { get; set; }

		///<summary>
		/// Project note.
		///</summary>
		string ProjectNote { get; set; }
	}

}
