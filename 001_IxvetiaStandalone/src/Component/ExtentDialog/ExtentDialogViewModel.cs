/*
 * Keeps a rectangular extent as four doubles edited as text in a dialog, keeping the last valid
 * value whenever input fails to parse.
 */
using System.ComponentModel.DataAnnotations;
using System.Dynamic;
using Caliburn.Micro;
using Unity;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.Standalone.Component.ExtentDialog
{
	public class ExtentDialogViewModel : GlobalisedScreen
	{
		[Dependency]
		public IWindowManager WindowManager { get; set; }

		#region Override from Screen

		public override string DisplayName
		{
			get { return GlobalisationHelper.LocaliseString("WIZARD_MAPSERVICE_EXTENT"); }
		}

		#endregion

		#region Private Class Members

		private double _MinX;
		private double _MinY;

		private double _MaxX;
		private double _MaxY;

		#endregion

		#region Public Class Methods

		/// <summary>
		/// Order is MinX, MaxX, MinY, MaxY: X bounds first, not mins first.
		/// </summary>
		public double[] GetExtent()
		{
			return new double[]
			{
				_MinX,
				_MaxX,
				_MinY,
				_MaxY
			};
		}

		#endregion

		#region Bindable Properties

		public string MinX
		{
			get { return _MinX.ToString(); }
			set
			{
				// A failed TryParse writes 0 into the field, so the old value is restored; "12.5"
				// then "abc" keeps 12.5.
				var lastVal = _MinX;
				if (!double.TryParse(value, out _MinX))
				{
					_MinX = lastVal;
				}

				// Raised even on failure, so the view re-reads and shows the kept value.
				NotifyOfPropertyChange(() => MinX);
			}
		}

		public string MinY
		{
			get { return _MinY.ToString(); }
			set
			{
				var lastVal = _MinY;
				if (!double.TryParse(value, out _MinY))
				{
					_MinY = lastVal;
				}

				NotifyOfPropertyChange(() => MinY);
			}
		}

		public string MaxX
		{
			get { return _MaxX.ToString(); }
			set
			{
				var lastVal = _MaxX;
				if (!double.TryParse(value, out _MaxX))
				{
					_MaxX = lastVal;
				}

				NotifyOfPropertyChange(() => MaxX);
			}
		}

		public string MaxY
		{
			get { return _MaxY.ToString(); }
			set
			{
				var lastVal = _MaxY;
				if (!double.TryParse(value, out _MaxY))
				{
					_MaxY = lastVal;
				}

				NotifyOfPropertyChange(() => MaxY);
			}
		}

		#endregion


		public void ShowDialog()
		{
			// Opens the dialog on the UI thread whatever thread calls this.
			Execute.OnUIThread(() =>
			{
				WindowManager.ShowDialogAsync(this);
			});
		}

		internal void Reset()
		{
			// Uses the setters so each change notifies the view.
			MinX = "0";
			MinY = "0";
			MaxX = "0";
			MaxY = "0";
		}
	}
}
