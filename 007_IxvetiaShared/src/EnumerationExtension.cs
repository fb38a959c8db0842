/*
 * Turns an enum type, or a nullable enum type, into an array of value and description pairs that
 * XAML can use as list items. The constructor checks the type through the EnumType setter, and
 * ProvideValue strips Nullable again before listing values, so no null entry appears in the list.
 */
using System;
using System.Linq;
using System.Windows.Markup;
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.Shared;

public class EnumerationExtension : MarkupExtension {
    public Func<bool, object> EnumFilter { get; set; }

    private Type _enumType;
    public Type EnumType {
        get => _enumType;
        private set {
            // Setting the same type again skips validation. A nullable enum passes because the
            // check uses its underlying type, but the nullable type is what gets stored.
            if (_enumType == value) {
                return;
            }

            var enumType = Nullable.GetUnderlyingType(value) ?? value;

            if (enumType.IsEnum == false) {
                throw new ArgumentException("Type must be for an Enum.");
            }

            _enumType = value;
        }
    }

    public EnumerationExtension(Type enumType) {
        if (enumType is null) {
            throw new ArgumentNullException("EnumType");
        }

        EnumType = enumType;
    }

    public override object ProvideValue(IServiceProvider serviceProvider) {
        var enumType = Nullable.GetUnderlyingType(EnumType) ?? EnumType;

        return (from object enumValue in Enum.GetValues(enumType) select new EnumerationMember {
            Value = enumValue,
            Description = GlobalisationHelper.GetEnumDescription(enumType, enumValue)
        }).ToArray();
    }

    public class EnumerationMember {
        public string Description { get; set; }
        /// <summary>
        /// Worked out from Description on every read rather than stored.
        /// </summary>
        public string LocalisedText => GlobalisationHelper.LocaliseString(Description, null);
        public object Value { get; set; }

        public EnumerationMember() {
        }

        public EnumerationMember(object enumValue) {
            Value = enumValue;
            Description = GlobalisationHelper.GetEnumDescription(enumValue.GetType(), enumValue);
        }

        public override string ToString() => Description;
    }
}
