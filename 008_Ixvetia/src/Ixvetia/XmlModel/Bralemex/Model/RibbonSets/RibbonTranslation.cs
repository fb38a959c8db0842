/*
 * Holds eleven translation strings, one per suffix from DE to AR, shared by RibbonMain and
 * RibbonSection through inheritance. Each property has a public getter and a protected setter, so
 * values are assigned only inside derived constructors, and any property a constructor skips stays
 * null.
 */
namespace Ixvetia.XmlModel.Bralemex.Model.RibbonSets
{
    /// <summary>
    /// The class is not abstract and has only the implicit parameterless constructor, so a plain
    /// instance has all eleven values null, and code outside the hierarchy cannot set them.
    /// </summary>
    public class RibbonTranslation
    {
        /// <summary>
        /// No backing field is validated: null and empty strings are stored as given, and no
        /// property falls back to another translation when its own is missing.
        /// </summary>
        private string _translationDE;
        public string TranslationDE
        {
            get
            {
                return _translationDE;
            }
            // Protected rather than private so that the RibbonMain and RibbonSection constructors
            // can assign the value; every property in this class follows the same pattern.
            protected set
            {
                _translationDE = value;
            }
        }

        private string _translationEN;
        public string TranslationEN
        {
            get
            {
                return _translationEN;
            }
            protected set
            {
                _translationEN = value;
            }
        }

        private string _translationFR;
        public string TranslationFR
        {
            get
            {
                return _translationFR;
            }
            protected set
            {
                _translationFR = value;
            }
        }

        private string _translationSK;
        public string TranslationSK
        {
            get
            {
                return _translationSK;
            }
            protected set
            {
                _translationSK = value;
            }
        }

        private string _translationES;
        public string TranslationES
        {
            get
            {
                return _translationES;
            }
            protected set
            {
                _translationES = value;
            }
        }

        private string _translationRO;
        public string TranslationRO
        {
            get
            {
                return _translationRO;
            }
            protected set
            {
                _translationRO = value;
            }
        }

        private string _translationRU;
        public string TranslationRU
        {
            get
            {
                return _translationRU;
            }
            protected set
            {
                _translationRU = value;
            }
        }
        
        private string _translationIT;
        public string TranslationIT
        {
            get
            {
                return _translationIT;
            }
            protected set
            {
                _translationIT = value;
            }
        }

        private string _translationTR;
        public string TranslationTR
        {
            get
            {
                return _translationTR;
            }
            protected set
            {
                _translationTR = value;
            }
        }

        private string _translationHU;
        public string TranslationHU
        {
            get
            {
                return _translationHU;
            }
            protected set
            {
                _translationHU = value;
            }
        }

		/// <summary>
		/// TranslationAR is the last constructor parameter in both derived classes, so a new
		/// translation means a new property here plus a new parameter in both constructors and at
		/// every call site.
		/// </summary>
		private string _translationAR;
		public string TranslationAR
		{
			get
			{
				return _translationAR;
			}
			protected set
			{
				_translationAR = value;
			}
		}
    }
}
