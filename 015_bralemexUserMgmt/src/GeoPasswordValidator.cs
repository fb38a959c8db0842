/*
 * Checks a user ID and a password against configurable rules and throws a GeoException for the
 * first rule that fails; Validate returns normally when all rules pass. The checks run in a fixed
 * order: allowed characters in the user ID, minimal length, minimal counts of digits, letters and
 * other characters, and finally that the password differs from the user ID. By default, the rules
 * require a password of at least one character that is not equal to the user ID.
 */
using System;
using System.Linq;
using log4net;

namespace bralemex.UserMgmt
{
	/// <summary>
	/// PasswordValidator
	/// </summary>
	public class GeoPasswordValidator
	{
		protected static readonly ILog logger = log4net.LogManager.GetLogger(typeof(GeoPasswordValidator));

		public int MinimalSize { get; set; } = 1;
		public int MinimalNumberDigits { get; set; } = 0;
		public int MinimalNumberLetters { get; set; } = 0;
		public int MinimalNumberSpecialCharacters { get; set; } = 0;
		public bool PasswordDiffersFromUserID { get; set; } = true;

		public void Validate(string pUserID, string pPassword)
		{
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start Validate for " + pUserID);
            }

			// A null password is treated as empty, so it fails the length check whenever
			// MinimalSize is above zero.
			if (string.IsNullOrEmpty(pPassword))
			{
				pPassword = "";
			}

            // Each user ID character must be an ASCII letter, an ASCII digit or one of . _ - @ \,
            // so "j.doe@x" passes and "j doe" fails on the space.
            for (int i = 0; i < pUserID.Length; i++)
			{
				if (pUserID[i].Equals('.') ||
					pUserID[i].Equals('_') ||
					pUserID[i].Equals('-') ||
					pUserID[i].Equals('@') ||
					pUserID[i].Equals('\\') ||
					((pUserID[i] >= 'A' && pUserID[i] <= 'Z') ||
					(pUserID[i] >= 'a' && pUserID[i] <= 'z') ||
					(pUserID[i] >= '0' && pUserID[i] <= '9')))
				{
				}
				else
				{
					throw new GeoException(GeoException.PWD_CONTAINS_INVALID_CHARACTERS, MinimalSize.ToString());
				}
			}

			// A MinimalSize of zero or less turns the length check off.
			if (this.MinimalSize > 0 && pPassword.Length < MinimalSize)
			{
				throw new GeoException(GeoException.PWD_MINIMAL_SIZE, MinimalSize.ToString());
			}

			if (this.MinimalNumberDigits > 0)
			{
                // char.IsDigit and char.IsLetter cover Unicode, so non-ASCII digits and letters
                // count as well.
                if (pPassword.Count(x => char.IsDigit(x)) < MinimalNumberDigits)
                {
                    throw new GeoException(GeoException.PWD_MINIMAL_NUMBER_DIGITS, MinimalNumberDigits.ToString());
                }
			}

			if (this.MinimalNumberLetters > 0)
			{
                if (pPassword.Count(x => char.IsLetter(x)) < MinimalNumberLetters)
                {
                    throw new GeoException(GeoException.PWD_MINIMAL_NUMBER_LETTERS, MinimalNumberLetters.ToString());
                }
			}

			if (this.MinimalNumberSpecialCharacters > 0)
			{
				// Special characters are whatever is neither digit nor letter; for "ab1!?" that is
				// 5 - 1 - 2 = 2.
				if (pPassword.Length - pPassword.Count(x => char.IsDigit(x)) - pPassword.Count(x => char.IsLetter(x)) < MinimalNumberSpecialCharacters)
				{
					throw new GeoException(GeoException.PWD_MINIMAL_NUMBER_SPECIAL_CHARACTERS, MinimalNumberSpecialCharacters.ToString());
				}
			}

			// The comparison is ordinal and case-sensitive, so the password "Admin" passes for the
			// user ID "admin".
			if (PasswordDiffersFromUserID && (pPassword.Equals(pUserID)))
			{
				throw new GeoException(GeoException.PWD_DIFFER_FROM_LOGIN, MinimalNumberLetters.ToString());
			}
		}


		private System.Collections.ArrayList arrReplacementItems = new System.Collections.ArrayList(10);

	}
}
