namespace SelsaRen.Common.UI.Properties {

    internal partial class GuiStrings {

        internal static string AtLeastOneWeekDayMustBeSelected {
            get {
                return ResourceManager.GetString("AtLeastOneWeekDayMustBeSelected", resourceCulture);
            }
        }

        internal static string HoursAndMinutesCannotBeBothZero {
            get {
                return ResourceManager.GetString("HoursAndMinutesCannotBeBothZero", resourceCulture);
            }
        }

        internal static string TheStartTimeCannotBeInThePast {
            get {
                return ResourceManager.GetString("TheStartTimeCannotBeInThePast", resourceCulture);
            }
        }

        internal static string TheScheduleIsOutOfRange {
            get {
                return ResourceManager.GetString("TheScheduleIsOutOfRange", resourceCulture);
            }
        }
    }
}
