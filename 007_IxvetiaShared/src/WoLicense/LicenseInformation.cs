using System;

namespace Ixvetia.Shared.WoLicense
{
	/// <summary>
	/// One licence entry: its code and until when it is valid.
	/// </summary>
	public class LicenseInformation
	{
		public string Code { get; set; }

		public DateTime? ValidUntil { get; set; }

		public bool IsExpired => ValidUntil.HasValue && ValidUntil.Value < DateTime.Now;

		public override string ToString()
		{
			return ValidUntil.HasValue ? $"{Code} ({ValidUntil.Value:yyyy-MM-dd})" : Code;
		}
	}
}
