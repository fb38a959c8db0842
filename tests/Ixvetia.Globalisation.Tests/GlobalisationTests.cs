/*
 * Checks string lookup and the culture switch on the shared GlobalisationSettings.Instance. Known
 * keys give English text and unknown keys give a placeholder. A culture change notifies marked
 * properties of registered view models and calls handlers added through
 * CultureChangedEventManager. Because that instance is shared, TearDown switches back to English
 * after each test.
 */
using System;
using Caliburn.Micro;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Globalisation.Settings;
using NUnit.Framework;

namespace Ixvetia.Globalisation.Tests
{
    [TestFixture]
    public class GlobalisationTests
    {
        [TearDown]
        public void TearDown()
        {
            // Without this reset, a test that left German active would break the English
            // expectations of the tests after it.
            GlobalisationSettings.Instance.ChangeCulture(GlobalisationSettings.TWO_LETTER_EN);
        }

        [Test]
        public void LocaliseString_KnownKey_GivesEnglishText()
        {
            Assert.AreEqual("Service", GlobalisationHelper.LocaliseString(Constants.ServiceLabel, GlobalisationSettings.TWO_LETTER_EN));
            Assert.IsTrue(Constants.ServiceLabel.IsStringLocalisable());
        }

        [Test]
        public void LocaliseString_UnknownKey_GivesPlaceholder()
        {
            // An unknown key yields the key behind a NO_TRANSLATION_ prefix, not null.
            Assert.AreEqual("NO_TRANSLATION_NoSuchKeyAnywhere", "NoSuchKeyAnywhere".LocaliseString());
            Assert.IsFalse("NoSuchKeyAnywhere".IsStringLocalisable());
        }

        [Test]
        public void ChangeCulture_NotifiesMarkedPropertiesOfRegisteredViewModels()
        {
            var viewModel = new ScreenWithLocalisedTitle();
            GlobalisationUpdateScreenProperty.RegisterViewModelToUpdate(viewModel);
            string changed = null;
            // Keeps only the last name raised, so the assertion fails if some other property is
            // raised after Title.
            viewModel.PropertyChanged += (s, e) => changed = e.PropertyName;

            GlobalisationSettings.Instance.ChangeCulture(GlobalisationSettings.TWO_LETTER_DE);

            Assert.AreEqual(nameof(ScreenWithLocalisedTitle.Title), changed);
            Assert.AreEqual(GlobalisationSettings.CULTURE_DE, GlobalisationSettings.Instance.CurrentCulture.Name);
        }

        [Test]
        public void CultureChangedEventManager_CallsInstanceHandlersUntilRemoved()
        {
            var listener = new Listener();
            CultureChangedEventManager.AddHandler(GlobalisationSettings.Instance, listener.OnCultureChanged);

            GlobalisationSettings.Instance.ChangeCulture(GlobalisationSettings.TWO_LETTER_DE);
            // Removing the handler between the two changes makes Calls equal 1 only if the first
            // change reached the listener and the second did not.
            CultureChangedEventManager.RemoveHandler(GlobalisationSettings.Instance, listener.OnCultureChanged);
            GlobalisationSettings.Instance.ChangeCulture(GlobalisationSettings.TWO_LETTER_EN);

            Assert.AreEqual(1, listener.Calls);
        }

        private class ScreenWithLocalisedTitle : PropertyChangedBase
        {
            [GlobalisationUpdateScreenProperty]
            public string Title => "Title".LocaliseString();
        }

        private class Listener
        {
            public int Calls;

            public void OnCultureChanged(object sender, EventArgs e) => this.Calls++;
        }
    }
}
