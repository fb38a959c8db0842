/*
 * One labelled value in a summary: a label that is either a localisation key or literal text, a
 * value string, and an owner type.
 */
using System;
using System.Collections.Concurrent;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Helper;
using Caliburn.Micro;
using System.Windows.Controls;

namespace Ixvetia.Standalone.Shared.Wizard
{
    public class SummaryItem : GlobalisedScreen
    {
        private string _ItemNameKey = null;

        public string ItemNameKey
        {
            get => _ItemNameKey;
            set
            {
                _ItemNameKey = value;
            }
        }

        /// <summary>
        /// Both branches pass the label through StringHelper.CutWhenAtEnd with ":". Only the source
        /// of the text differs.
        /// </summary>
        [GlobalisationUpdateScreenProperty]
        public string ItemName => IsSummaryNameKey ? StringHelper.CutWhenAtEnd(GlobalisationHelper.LocaliseString(ItemNameKey), ":") : StringHelper.CutWhenAtEnd(ItemNameKey, ":");


        private string _Value = null;
        public string Value
        {
            get => _Value;
            set
            {
                _Value = value;
            }
        }

        private Type _OwnerType = null;
        public Type OwnerType
        {
            get => _OwnerType;
            set
            {
                _OwnerType = value;
            }
        }

        /// <summary>
        /// Only code in the same assembly can set this. While it is false, ItemNameKey is shown as
        /// literal text.
        /// </summary>
        public bool IsSummaryNameKey { get; internal set; } = false;
    }
}
