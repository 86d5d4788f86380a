/*
 * Static helpers that turn model values into text, images and forms for the UI. Enum values map to
 * localized strings or alarm images from Resources, with a fallback for values not listed.
 * Equipment stages give the labels for execute and cancel actions, and two predicates sort stages
 * into pending groups. Port type names are resolved to resource strings by reflection.
 */
using System;
using DALDARA.Mobile.Model;
using System.Windows.Forms;
using System.Drawing;
using DALDARA.Mobile.MainApplication.Properties;
using System.Reflection;
using System.Globalization;

namespace DALDARA.Mobile.MainApplication
{
    public static class UIHelpers
    {
        /// <summary>
        /// Only racks get the rack view; every other floor equipment type gets the details form.
        /// The form is created but not shown, and the caller owns and disposes it.
        /// </summary>
        public static Form GetDefaultFloorEquipmentForm(FloorEquipment floorEquipment, Room parentRoom)
        {
            if (floorEquipment.FloorEquipmentType == FloorEquipmentType.Rack)
                return new RackViewForm(floorEquipment, parentRoom);
            else
                return new FloorEquipmentDetailsForm(floorEquipment, parentRoom);
        }

        /// <summary>
        /// Unlisted heights fall back to the shared "unknown" string.
        /// </summary>
        public static string RackEquipmentContainerHeightToString(BladeEnclosureHeight bladeEnclosureHeight)
        {
            switch (bladeEnclosureHeight)
            {
                case BladeEnclosureHeight.Full:
                    return Resources.StrFullHeight;
                case BladeEnclosureHeight.Half:
                    return Resources.StrHalfHeight;
                case BladeEnclosureHeight.FullAndHalf:
                    return Resources.StrFullAndHalfHeight;
                default:
                    return Resources.StrUnknown;
            }
        }

        /// <summary>
        /// Uses the same full and half strings as the enclosure height method above, so both kinds
        /// of height read alike.
        /// </summary>
        public static string RackEquipmentContainerItemHeightToString(BladeHeight bladeHeight)
        {
            switch (bladeHeight)
            {
                case BladeHeight.Full:
                    return Resources.StrFullHeight;
                case BladeHeight.Half:
                    return Resources.StrHalfHeight;
                default:
                    return Resources.StrUnknown;
            }
        }

        /// <summary>
        /// Anything but the upper or lower slot reads as not mounted, not as unknown.
        /// </summary>
        public static string RackEquipmentContainerSlotToString(RackEquipmentContainerItemSlot rackEquipmentContainerItemSlot)
        {
            switch (rackEquipmentContainerItemSlot)
            {
                case RackEquipmentContainerItemSlot.UpperSlot:
                    return Resources.StrUpperSlot;
                case RackEquipmentContainerItemSlot.LowerSlot:
                    return Resources.StrLowerSlot;
                default:
                    return Resources.StrNotMounted;
            }
        }

        /// <summary>
        /// Unlisted widths fall back to the "unknown" string.
        /// </summary>
        public static string RackEquipmentContainerItemWidthToString(BladeWidth width)
        {
            switch (width)
            {
                case BladeWidth.Single:
                    return Resources.StrSingleWidth;
                case BladeWidth.Double:
                    return Resources.StrDoubleWidth;
                default:
                    return Resources.StrUnknown;
            }
        }

        /// <summary>
        /// NotMounted has its own case; only values not listed here read as unknown.
        /// </summary>
        public static string RackMountPositionToString(RackMountPosition rackMountPosition)
        {
            switch (rackMountPosition)
            {
                case RackMountPosition.Front:
                    return Resources.StrFront;
                case RackMountPosition.Rear:
                    return Resources.StrRear;
                case RackMountPosition.LeftRear:
                    return Resources.StrLeftRear;
                case RackMountPosition.RightRear:
                    return Resources.StrRightRear;
                case RackMountPosition.NotMounted:
                    return Resources.StrNotMounted;
                case RackMountPosition.Top:
                    return Resources.StrTop; 
                default:
                    return Resources.StrUnknown;
            }
        }

        /// <summary>
        /// The two move stages put LinkedEquipmentLocation into a format string, formatted with the
        /// current culture; any stage other than the four pending ones gets the generic execute
        /// label.
        /// </summary>
        public static string ExecuteChangeString(Equipment rackEquipment)
        {
            switch (rackEquipment.Stage)
            {
                case EquipmentStage.PendingMoveDestination:
                    return string.Format(CultureInfo.CurrentCulture, Resources.StrExecuteMoveDestinationFormat, rackEquipment.LinkedEquipmentLocation);
                case EquipmentStage.PendingAdd:
                    return Resources.StrExecuteAdd;
                case EquipmentStage.PendingMoveSource:
                    return string.Format(CultureInfo.CurrentCulture, Resources.StrExecuteMoveSourceFormat, rackEquipment.LinkedEquipmentLocation);
                case EquipmentStage.PendingDelete:
                    return Resources.StrExecuteDelete;
                default:
                    return Resources.StrExecuteChange;
            }
        }

        /// <summary>
        /// Uses the same stage cases as ExecuteChangeString, with cancel strings in place of
        /// execute strings.
        /// </summary>
        public static string CancelChangeString(Equipment rackEquipment)
        {
            switch (rackEquipment.Stage)
            {
                case EquipmentStage.PendingMoveDestination:
                    return  string.Format(CultureInfo.CurrentCulture, Resources.StrCancelMoveDestinationFormat, rackEquipment.LinkedEquipmentLocation);
                case EquipmentStage.PendingAdd:
                    return Resources.StrCancelAdd;
                case EquipmentStage.PendingMoveSource:
                    return string.Format(CultureInfo.CurrentCulture, Resources.StrCancelMoveSourceFormat, rackEquipment.LinkedEquipmentLocation);
                case EquipmentStage.PendingDelete:
                    return Resources.StrCancelDelete;
                default:
                    return Resources.StrCancelChange;
            }
        }

        /// <summary>
        /// Builds a property name from the port type and reads it from the public static members of
        /// Resources. Example: "Fiber" looks up StrFiber. A name with no matching property returns
        /// null, so callers must handle null.
        /// </summary>
        public static string PortTypeString(string portType)
        {
            string PortTypeResourceString = "Str" + portType;
            Type type = typeof(Resources);
            if (type != null)
            {
                PropertyInfo propertyInfo = type.GetProperty(PortTypeResourceString, BindingFlags.Static | BindingFlags.Public);
                if (propertyInfo != null)
                {
                    return (string)propertyInfo.GetValue(null, null);
                }
            }
            
            return null;
        }

        /// <summary>
        /// A subset of the pending stages: move destination and add only, not move source or
        /// delete.
        /// </summary>
        public static bool IsReservedEquipmentStage(EquipmentStage equipmentStage)
        {
            return equipmentStage == EquipmentStage.PendingMoveDestination ||
                equipmentStage == EquipmentStage.PendingAdd;
        }

        /// <summary>
        /// True for the four stages that ExecuteChangeString and CancelChangeString handle by name.
        /// </summary>
        public static bool IsPendingEquipmentStage(EquipmentStage equipmentStage)
        {
            return equipmentStage == EquipmentStage.PendingMoveDestination ||
                equipmentStage == EquipmentStage.PendingAdd ||
                equipmentStage == EquipmentStage.PendingMoveSource ||
                equipmentStage == EquipmentStage.PendingDelete;
        }

        /// <summary>
        /// Critical, Failure and Error share the critical image; any other severity returns null.
        /// </summary>
        public static Bitmap GetBitmapImage(AlarmSeverity severity)
        {
            switch (severity)
            {
                case AlarmSeverity.Informational:
                    return Resources.ImgAlarmInfo;
                case AlarmSeverity.Warning:
                    return Resources.ImgAlarmWarning;
                case AlarmSeverity.Critical:
                    return Resources.ImgAlarmCritical;
                case AlarmSeverity.Failure:
                    return Resources.ImgAlarmCritical;
                case AlarmSeverity.Error:
                    return Resources.ImgAlarmCritical;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Same mapping as GetBitmapImage, returning icons instead; unlisted severities return
        /// null.
        /// </summary>
        public static Icon GetIconImage(AlarmSeverity severity)
        {
            switch (severity)
            {
                case AlarmSeverity.Informational:
                    return Resources.IconAlarmInfo;
                case AlarmSeverity.Warning:
                    return Resources.IconAlarmWarning;
                case AlarmSeverity.Critical:
                    return Resources.IconAlarmCritical;
                case AlarmSeverity.Failure:
                    return Resources.IconAlarmCritical;
                case AlarmSeverity.Error:
                    return Resources.IconAlarmCritical;
                default:
                    return null;
            }
        }
    }
}
