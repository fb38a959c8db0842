using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using System;

namespace JalsaTix.Printing.Pro.Desktop.Author
{
    /// <summary>
    /// Module class containing custom initialization and unload. 
    /// Many applications will just use this class or the FrameworkApplication directly,
    /// while some applications may require multiple modules to allow independent loading and unloading.
    /// </summary>
    internal class PrintingAuthorModule : Module
    {
        /// <summary>
        /// Retrieve the singleton instance to this module here
        /// </summary>
        public static PrintingAuthorModule Current => _this ?? (_this = (PrintingAuthorModule)FrameworkApplication.FindModule("PrintingAuthor_Module"));

        /// <summary>
        /// The logger is not created here; the GM getter and the logger service start it lazily on
        /// first use.
        /// </summary>
        private readonly GlobalMethods _globalMethods = new GlobalMethods();
        /// <summary>
        /// The global methods object
        /// </summary>
        public GlobalMethods GM
        {
            get
            {
                // Initializing here means any caller reaching the global methods gets a logger
                // without a separate setup step.
                DoInitializeLogger();
                return _globalMethods;
            }
        }
        /// <summary>
        /// (Re-)Initializes the loger object
        /// </summary>
        public void DoInitializeLogger()
        {
            // A failed init leaves the flag false, so the next call tries again instead of giving
            // up for the session.
            try
            {
                if (_loggingInitialized) return;
                // The flag is set only after this returns, so an exception here is swallowed and
                // retried later.
                _globalMethods.InitLogger();
                _loggingInitialized = true;
            }
            catch (Exception)
            {
                //log file might be used by an other program...                
            }
        }

        #region Overrides
        /// <summary>
        /// Called by Framework when ArcGIS Pro is closing
        /// </summary>
        /// <returns>False to prevent Pro from closing, otherwise True</returns>
        protected override bool CanUnload()
        {
            //return false to ~cancel~ Application close
            return true;
        }
        #endregion Overrides

        /// <summary>
        /// Cached after the first lookup so later accesses skip the framework search by module id.
        /// </summary>
        private static PrintingAuthorModule _this;
        private bool _loggingInitialized;
    }
}
