/*
 * Each test builds a MessageDialogViewModel whose mocked window manager, when asked to show that
 * dialog, runs the given press action on it and reports true. The dialog's answer therefore comes
 * from what the action clicked or typed, as the null from Cancel shows.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Caliburn.Micro;
using Ixvetia.Standalone.Shared.Dialogs;
using Moq;
using NUnit.Framework;

namespace Ixvetia.Standalone.Shared.Tests
{
    /// <summary>
    /// The message dialog shows itself through the window manager; the "user" presses a button
    /// while it is shown.
    /// </summary>
    [TestFixture]
    public class MessageDialogViewModelTest
    {
        private static MessageDialogViewModel DialogAnsweredBy(System.Action<MessageDialogViewModel> press)
        {
            var dialog = new MessageDialogViewModel();
            var windowManager = new Mock<IWindowManager>();
            // Matches only this dialog instance with null context and settings.
            windowManager.Setup(w => w.ShowDialogAsync(dialog, null, null))
                .Returns(() =>
                {
                    press(dialog);
                    return Task.FromResult<bool?>(true);
                });
            dialog.WindowManager = windowManager.Object;
            return dialog;
        }

        [Test]
        public void QuestionReturnsTheButtonPressed()
        {
            Assert.AreEqual(true, DialogAnsweredBy(d => d.TrueClicked()).ShowDialogByMessage(MessageDialogType.YesNoQuestion, "Delete?"));
            Assert.AreEqual(false, DialogAnsweredBy(d => d.FalseClicked()).ShowDialogByMessage(MessageDialogType.YesNoQuestion, "Delete?"));
            // Cancel is pressed on the three-way question, where it yields null.
            Assert.IsNull(DialogAnsweredBy(d => d.CancelClicked()).ShowDialogByMessage(MessageDialogType.YesNoCancelQuestion, "Save?"));
        }

        [Test]
        public void ErrorDialogOffersOk()
        {
            bool? okShown = null;

            DialogAnsweredBy(d => { okShown = d.ShowOkButton; d.TrueClicked(); }).ShowDialogByMessage(MessageDialogType.OKError, "Saving failed.");

            Assert.AreEqual(true, okShown);
        }

        [Test]
        public void InputDialogKeepsOkDisabledWhileTheValidatorComplains()
        {
            bool? okEnabledForBadText = null;
            var dialog = DialogAnsweredBy(d =>
            {
                // Empty text makes the validator complain, which must disable OK; valid text is
                // then typed before OK is pressed.
                d.InputText = "";
                okEnabledForBadText = d.CanTrueClicked;
                d.InputText = "Roads";
                d.TrueClicked();
            });

            // The validator returns a message for empty text and null to accept; the initial text
            // x is replaced by the typed answer.
            var text = dialog.ShowDialogWithInput("Name?", "x", t => string.IsNullOrEmpty(t) ? "A name is needed." : null);

            Assert.AreEqual(false, okEnabledForBadText);
            Assert.AreEqual("Roads", text);
        }

        [Test]
        public void CancelledInputDialogReturnsNoText()
        {
            var dialog = DialogAnsweredBy(d => d.CancelClicked());

            // Cancel yields null even though an initial text was supplied.
            Assert.IsNull(dialog.ShowDialogWithInput("Name?", "Roads", null));
        }
    }
}
