/*
 * Code-behind for a two-box password control. Each box's text goes through CFacade().EP and is
 * stored in password1 or password2, then OnPasswordChanged compares the pair: on a match it raises
 * PasswordChanged and shows black text, otherwise red, and PasswordMatchingChanged reports the
 * result whenever the comparison runs. CryptoEnvironment and UseOldCrypto are passed to every
 * CFacade call. Setting IsPasswordEmpty rewrites both boxes under the offClearing flag, and text
 * equal to EMPTYPASSWORD is ignored by both change handlers.
 */
namespace Ixvetia.Standalone.Shared.Control
{
    using System;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using Ixvetia.Shared;
    using Ixvetia.Shared.CLib;
    using Ixvetia.Shared.Exceptions;

    /// <summary>
    /// Interaktionslogik für IXVETIAPasswordBox.xaml
    /// </summary>
    public partial class IXVETIAPasswordBox
    {
        /// <summary>
        /// Spacer text shown while IsPasswordEmpty is false; the change handlers skip it, and
        /// OnPasswordChanged treats a stored value equal to it as not entered.
        /// </summary>
        private static readonly string EMPTYPASSWORD = "      ";

        public Ixvetia.Shared.CLib.Environment CryptoEnvironment
        {
            get { return (Ixvetia.Shared.CLib.Environment)GetValue(CryptoEnvironmentProperty); }
            set { SetValue(CryptoEnvironmentProperty, value); }
        }
        
        /// <summary>
        /// Defaults to Environment.WO_ADMIN and is read on every EP and DP call.
        /// </summary>
        public static readonly DependencyProperty CryptoEnvironmentProperty =
            DependencyProperty.RegisterAttached("CryptoEnvironment"
                    , typeof(Ixvetia.Shared.CLib.Environment)
                    , typeof(IXVETIAPasswordBox)
                    , new PropertyMetadata(Ixvetia.Shared.CLib.Environment.WO_ADMIN));

        public event EventHandler PasswordChanged;

        public event EventHandler<PasswordMatchingEventArgs> PasswordMatchingChanged;
        
        /// <summary>
        /// Both start as EMPTYPASSWORD, so filling only one box always compares as a mismatch until
        /// the other is filled too.
        /// </summary>
        private string password1 = EMPTYPASSWORD;
        private string password2 = EMPTYPASSWORD;

        /// <summary>
        /// True only while OnIsPasswordEmptyPropertyChanged writes the boxes; OnPasswordChanged
        /// returns at once while it is set.
        /// </summary>
        private bool offClearing;
        
        public IXVETIAPasswordBox()
        {
            InitializeComponent();
        }
        
        public static readonly DependencyProperty IsPasswordEmptyProperty =
             DependencyProperty.Register(
             "IsPasswordEmpty", typeof(bool), typeof(IXVETIAPasswordBox),
             new PropertyMetadata(false, new PropertyChangedCallback(OnIsPasswordEmptyPropertyChanged)));

        /// <summary>
        /// Runs when IsPasswordEmpty changes: true clears both boxes, false fills them with
        /// EMPTYPASSWORD. offClearing is set around the writes so the box handlers' call into
        /// OnPasswordChanged neither recolours nor raises events.
        /// </summary>
        private static void OnIsPasswordEmptyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            lock ((d as IXVETIAPasswordBox).PasswordBox1)
            {
                (d as IXVETIAPasswordBox).offClearing = true;
                (d as IXVETIAPasswordBox).PasswordBox1.Password = (bool)e.NewValue ? "" : EMPTYPASSWORD;
                (d as IXVETIAPasswordBox).PasswordBox2.Password = (bool)e.NewValue ? "" : EMPTYPASSWORD;
                (d as IXVETIAPasswordBox).offClearing = false;
            }
        }

        public bool IsPasswordEmpty
        {
            get { return (bool)GetValue(IsPasswordEmptyProperty); }
            set { SetValue(IsPasswordEmptyProperty, value); }
        }
        
        public static DependencyProperty UseOldCryptoProperty =
             DependencyProperty.RegisterAttached("UseOldCrypto"
             , typeof(bool)
             , typeof(IXVETIAPasswordBox)
             , new PropertyMetadata(false));

        public bool UseOldCrypto
        {
            get { return (bool)GetValue(UseOldCryptoProperty); }
            set { SetValue(UseOldCryptoProperty, value); }
        }
        
        /// <summary>
        /// Starts true, so a control nobody has typed into reports a match.
        /// </summary>
        public static DependencyProperty IsPasswordMatchingProperty =
             DependencyProperty.RegisterAttached("IsPasswordMatching"
             , typeof(bool)
             , typeof(IXVETIAPasswordBox)
             , new PropertyMetadata(true));

        public bool IsPasswordMatching
        {
            get { return (bool)GetValue(IsPasswordMatchingProperty); }
            set { SetValue(IsPasswordMatchingProperty, value); }
        }

        public static DependencyProperty IsPasswordValidProperty =
             DependencyProperty.RegisterAttached("IsPasswordValid"
             , typeof(bool)
             , typeof(IXVETIAPasswordBox)
             , new PropertyMetadata(true));

        public bool IsPasswordValid
        {
            get { return (bool)GetValue(IsPasswordValidProperty); }
            set { SetValue(IsPasswordValidProperty, value); }
        }
        
        /// <summary>
        /// With no PasswordChanged subscriber the comparison is skipped entirely, so
        /// PasswordMatchingChanged is not raised either.
        /// </summary>
        private void OnPasswordChanged(string unencryptedPassword)
        {
            if (PasswordChanged == null || offClearing)
            {
                return;
            }

            // Accepts when both stored values are null or empty, or when both are real values (not
            // EMPTYPASSWORD) with equal CFacade().DP results. Example: box one typed, box two
            // still EMPTYPASSWORD, so the second clause fails and both boxes turn red.
            if ((string.IsNullOrEmpty(password1) && string.IsNullOrEmpty(password2))
                || ((!string.IsNullOrEmpty(password1)) && (!string.Equals(password1, EMPTYPASSWORD))
                    && (!string.IsNullOrEmpty(password2)) && (!string.Equals(password2, EMPTYPASSWORD))
                    && string.Equals(new CFacade().DP(password1, CryptoEnvironment, UseOldCrypto, "")
                       , new CFacade().DP(password2, CryptoEnvironment, UseOldCrypto, ""))))
            {
                // NewPassword gets the stored password1 value; the unencrypted argument is the
                // typed text of whichever box just changed.
                PasswordChanged(this, new PasswordChangedEventArgs(password1, unencryptedPassword));
                this.PasswordBox1.Foreground = System.Windows.Media.Brushes.Black;
                this.PasswordBox2.Foreground = System.Windows.Media.Brushes.Black;
                IsPasswordMatching = true;
                IsPasswordValid = true;
            }
            else
            {
                this.PasswordBox1.Foreground = System.Windows.Media.Brushes.Red;
                this.PasswordBox2.Foreground = System.Windows.Media.Brushes.Red;
                IsPasswordMatching = false;
                // A mismatch leaves validity true; only the failure path in
                // PasswordBox_PasswordChanged sets it false.
                IsPasswordValid = true;
            }

            if (PasswordMatchingChanged != null)
            {
                PasswordMatchingChanged(this, new PasswordMatchingEventArgs(IsPasswordMatching));
            }
        }

        /// <summary>
        /// Returns CFacade().EP of the typed text; any exception reaches the caller's catch block.
        /// </summary>
        private string gerEncryptedPassword(string unencryptedPassword, bool useOldCrypto)
        {
            return new CFacade().EP(unencryptedPassword, CryptoEnvironment, useOldCrypto);
        }
        
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var passwordBox = sender as PasswordBox;

            if (passwordBox == null)
            {
                throw new GuiException("Should not be possible: Fatal error: PasswordBox_PasswordChanged Sender is null");
            }

            // Skipping the spacer keeps its display from overwriting password1 or starting a
            // comparison.
            if (!passwordBox.Password.Equals(EMPTYPASSWORD))
            {
                // handle the case of an invalis crypto input
                // for instance if a string has been encrypted otherwise an exception is thrown
                try 
                {
                    password1 = this.gerEncryptedPassword(passwordBox.Password, UseOldCrypto);
                    this.OnPasswordChanged(passwordBox.Password);
                }
                catch (Exception) 
                {
                    // On an exception from EP or the comparison, text for which CryptoFacade.ISVp
                    // is false is marked invalid in red; otherwise the exception is rethrown. If
                    // EP itself threw, password1 keeps its previous value.
                    if (!((passwordBox.Password != null) && CryptoFacade.ISVp(passwordBox.Password)))
                    {
                        PasswordBox1.Foreground = System.Windows.Media.Brushes.Red;
                        PasswordBox2.Foreground = System.Windows.Media.Brushes.Red;
                        IsPasswordValid = false;
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as PasswordBox_PasswordChanged but writes password2, and any exception is
        /// swallowed, leaving colours and flags unchanged.
        /// </summary>
        private void PasswordBox2_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var passwordBox = sender as PasswordBox;

            if (passwordBox == null)
            {
                throw new GuiException("Should not be possible: Fatal error: PasswordBox_PasswordChanged Sender is null");
            }

            if (!passwordBox.Password.Equals(EMPTYPASSWORD))
            {
                try 
                {
                    password2 = this.gerEncryptedPassword(passwordBox.Password, UseOldCrypto);
                    this.OnPasswordChanged(passwordBox.Password);
                }
                catch 
                {
                }
            }
        }
        
        private void PasswordBox_GotFocus(object sender, RoutedEventArgs e)
        {
            var passwordBox = sender as PasswordBox;

            if (passwordBox == null)
            {
                throw new GuiException("Should not be possible: Fatal error: PasswordBox_PasswordChanged Sender is null");
            }

            // An empty box has nothing to select, so no thread is started.
            if (!string.IsNullOrEmpty(passwordBox.Password))
            {
                // A worker thread sleeps 10 ms and then queues SelectAll with BeginInvoke, so the
                // selection runs on the UI thread in a later dispatcher pass, after this GotFocus
                // handler has returned.
                var thread = new Thread(new ThreadStart(()
                =>
                {
                    Thread.Sleep(10);
                    passwordBox.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal
                        , new Action(()
                    => 
                    {
                        passwordBox.SelectAll();
                    })
                    );
                }));
                
                thread.Start();
            }
        }
    }
}
