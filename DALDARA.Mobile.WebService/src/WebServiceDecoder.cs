/*
 * Turns length-prefixed text records into model objects. Each record is a run of "length;value"
 * segments, which SplitEncoding cuts into a list: element 0 is a record tag, and each later
 * element is a field at a fixed position for that kind of record. The Is… predicates test the tag,
 * or the tail for blade enclosures, so a caller can pick the matching Get… method. Each Get…
 * method reads its fields by index and converts letter or digit codes, bit masks and GUID strings
 * through the static helpers. Most code mappers write a trace line and return a default on unknown
 * codes, while number and GUID parsing throws on bad text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.WebService
{
    /// <summary>
    /// Holds no fields, so any instance gives the same result for the same input; the instance
    /// methods only call SplitEncoding and the static helpers.
    /// </summary>
    public class WebServiceDecoder
    {
        #region member functions
        /// <summary>
        /// Each segment is decimal digits, a ';', then exactly that many characters, so a value may
        /// itself contain ';'. Example: "1;R3;a;b" gives "R" (index 0 to 3) and then "a;b" (index 3
        /// to 8). A string with no ';' at all, including an empty one, gives an empty list. A
        /// trailing part without ';' or a length that runs past the end makes Substring throw, and
        /// non-digit prefixes make Int32.Parse throw.
        /// </summary>
        public IList<string> SplitEncoding(string encoding)
        {
            IList<string> strings = new List<string>();
            if (-1 == encoding.IndexOf(';')) return strings;

            int index = 0;
            while (index < encoding.Length)
            {
                // The text before the next ';' is the length prefix. A "0;" segment gives an empty
                // value and moves the index on by two, which is how optional fields arrive as
                // empty strings.
                string type = encoding.Substring(index, encoding.IndexOf(';', index) - index);
                string value = encoding.Substring(index + type.Length + 1, Int32.Parse(type, CultureInfo.InvariantCulture));
                // Skips the prefix, its ';' and the value, so the next pass starts on the
                // following prefix.
                index = index + type.Length + 1 + value.Length;
                strings.Add(value);
            }
            return strings;
        }

        public Room GetRoom(string encoding)
        {
            // Element 0 is the tag that IsRoom tests and is not checked here, so fields start at
            // index 1. A record with too few segments makes the list indexer throw.
            IList<String> splitEncoding = SplitEncoding(encoding);

            RoomType type = GetRoomType(splitEncoding[1]);
            Guid identifier = new Guid(splitEncoding[2]);
            string name = splitEncoding[3];
            string description = splitEncoding[4];

            return new Room(identifier, name, description, type);
        }

        public FloorEquipment GetFloorEquipment(string encoding)
        {
            IList<String> splitEncoding = SplitEncoding(encoding);

            // Floor equipment fields run from 1 to 12: type code, identifier, text fields, then
            // two floor-space integers.
            FloorEquipmentType type = GetFloorEquipmentType(splitEncoding[1]);
            Guid identifier = new Guid(splitEncoding[2]);
            string name = splitEncoding[3];
            string description = splitEncoding[4];
            string model = splitEncoding[5];
            string serialNumber = splitEncoding[6];
            string maintenanceContract = splitEncoding[7];
            string releaseCode = splitEncoding[8];
            string barCode = splitEncoding[9];

            string assetTag = splitEncoding[10];
            int requiredFloorSpaceFirst = Int32.Parse(splitEncoding[11], CultureInfo.InvariantCulture);
            // The constructor call below passes the Second value before model and the First value
            // as its last argument, so their places differ from the field order.
            int requiredFloorSpaceSecond = Int32.Parse(splitEncoding[12], CultureInfo.InvariantCulture);

            return new FloorEquipment(identifier, type, name, description, assetTag, serialNumber, releaseCode
                , barCode, requiredFloorSpaceSecond, model, maintenanceContract, requiredFloorSpaceFirst);
        }

        public RackEquipment GetRackEquipment(string encoding)
        {
            IList<String> splitEncoding = SplitEncoding(encoding);

            // Fields 1 to 18 use the same positions as in GetRackEquipmentContainer, so a change
            // to one layout needs the same change in the other.
            RackEquipmentPowerType powerType = GetRackEquipmentPowerType(splitEncoding[1]);
            Guid identifier = new Guid(splitEncoding[2]);
            string name = splitEncoding[3];
            string description = splitEncoding[4];
            string barCode = splitEncoding[5];
            string model = splitEncoding[6];
            string serialNumber = splitEncoding[7];
            EquipmentStage stage = GetEquipmentStage(splitEncoding[8]);
            string releaseCode = splitEncoding[9];
            ICollection<RackMountPosition> availableRackMountPositions = GetAvailableRackMountPositions(splitEncoding[10]);
            RackMountPosition rackMountPosition = GetRackMountPosition(splitEncoding[11]);
            int requiredDepth = Int32.Parse(splitEncoding[12], CultureInfo.InvariantCulture);
            int heightUnits = Int32.Parse(splitEncoding[13], CultureInfo.InvariantCulture);
            // An empty field 14 is stored as Guid.Empty. Any other text must be a valid GUID, or
            // the Guid constructor throws.
            Guid deviceModelIdentifier = string.IsNullOrEmpty(splitEncoding[14]) ? Guid.Empty : new Guid(splitEncoding[14]);
            string assetTag = splitEncoding[15];
            PowerRedundancy powerRedundancy = GetPowerRedundancy(splitEncoding[16]);
            // long.Parse gets no culture argument here, so it uses the current culture, unlike the
            // Int32 parses above.
            long powerDemand = long.Parse(splitEncoding[17]);
            // GetPowerPhases has no empty check, so field 18 must hold a number.
            ICollection<PowerPhase> powerPhases = GetPowerPhases(splitEncoding[18]);
            RackEquipmentType rackEquipmentType;

            // Field 19 is optional. With only indices 0 to 18, or with an empty field 19, the
            // record is plain rack equipment. Otherwise GetRackEquipmentType decides: "BL" gives a
            // container item, "BE", "F", "H" or "FH" give a container, and other codes give plain
            // equipment.
            if (splitEncoding.Count > 19)
            {
                rackEquipmentType = !String.IsNullOrEmpty(splitEncoding[19]) ? GetRackEquipmentType(splitEncoding[19]) : RackEquipmentType.RackEquipment;
            }
            else
            {
                rackEquipmentType = RackEquipmentType.RackEquipment;
            }

            return new RackEquipment(identifier, powerType, rackEquipmentType, name, barCode, serialNumber, description,
                releaseCode, model, assetTag, deviceModelIdentifier, stage, rackMountPosition, heightUnits,
                requiredDepth, powerRedundancy, powerDemand, availableRackMountPositions, powerPhases);
        }

        public RackEquipment GetRackEquipmentContainer(string encoding)
        {
            // Reads the same fields 1 to 18 as GetRackEquipment, then adds the blade naming
            // convention (19), start index (20) and supported heights (21). The type is always
            // RackEquipmentContainer, whatever field 1 or the tag holds.
            IList<String> splitEncoding = SplitEncoding(encoding);

            RackEquipmentPowerType powerType = GetRackEquipmentPowerType(splitEncoding[1]);
            Guid identifier = new Guid(splitEncoding[2]);
            string name = splitEncoding[3];
            string description = splitEncoding[4];
            string barCode = splitEncoding[5];
            string model = splitEncoding[6];
            string serialNumber = splitEncoding[7];
            EquipmentStage stage = GetEquipmentStage(splitEncoding[8]);
            string releaseCode = splitEncoding[9];
            ICollection<RackMountPosition> availableRackMountPositions = GetAvailableRackMountPositions(splitEncoding[10]);
            RackMountPosition rackMountPosition = GetRackMountPosition(splitEncoding[11]);
            int requiredDepth = Int32.Parse(splitEncoding[12], CultureInfo.InvariantCulture);
            int heightUnits = Int32.Parse(splitEncoding[13], CultureInfo.InvariantCulture);
            Guid deviceModelIdentifier = string.IsNullOrEmpty(splitEncoding[14]) ? Guid.Empty : new Guid(splitEncoding[14]);
            string assetTag = splitEncoding[15];
            PowerRedundancy powerRedundancy = GetPowerRedundancy(splitEncoding[16]);
            long powerDemand = long.Parse(splitEncoding[17]);
            ICollection<PowerPhase> powerPhases = GetPowerPhases(splitEncoding[18]);

            string bladeNamingConvention = splitEncoding[19];
            int bladeStartIndex = Int32.Parse(splitEncoding[20], CultureInfo.InvariantCulture);
            // Field 21 is passed as both arguments, so a single code carries both flags. "F" gives
            // Full, "H" gives Half, "FH" matches the second check and gives FullAndHalf, and
            // anything else gives Unspecified with a trace.
            BladeEnclosureHeight bladeEnclosureHeight = GetSupportedBladeHeights(splitEncoding[21], splitEncoding[21]);

            return new RackEquipment(identifier, powerType, RackEquipmentType.RackEquipmentContainer, name, barCode, serialNumber, description,
                releaseCode, model, assetTag, deviceModelIdentifier, stage, rackMountPosition, heightUnits,
                requiredDepth, powerRedundancy, powerDemand, availableRackMountPositions, powerPhases, bladeStartIndex, bladeEnclosureHeight, bladeNamingConvention);
        }

        public RackEquipmentContainerItem GetRackEquipmentContainerItem(string encoding)
        {
            // Container items use a shorter layout. After the release code (9) come the device
            // model identifier (10), asset tag (11), height code (12), numeric width (13), slot
            // number (14), slot name (15) and a parent device model identifier kept as a string
            // (16).
            IList<String> splitEncoding = SplitEncoding(encoding);
            RackEquipmentPowerType powerType = GetRackEquipmentPowerType(splitEncoding[1]);
            Guid identifier = new Guid(splitEncoding[2]);
            string name = splitEncoding[3];
            string description = splitEncoding[4];
            string barCode = splitEncoding[5];
            string model = splitEncoding[6];
            string serialNumber = splitEncoding[7];
            EquipmentStage stage = GetEquipmentStage(splitEncoding[8]);
            string releaseCode = splitEncoding[9];
            Guid deviceModelIdentifier = !string.IsNullOrEmpty(splitEncoding[10]) ? new Guid(splitEncoding[10]) : Guid.Empty;
            string assetTag = splitEncoding[11];
            BladeHeight bladeHeight = GetRackEquipmentContainerItemHeight(splitEncoding[12]);
            int bladeWidth = Int32.Parse(splitEncoding[13], CultureInfo.InvariantCulture);
            // Only an exactly empty slot number becomes 0. Other text must parse as an integer.
            int bladeSlot = splitEncoding[14] != "" ? Int32.Parse(splitEncoding[14], CultureInfo.InvariantCulture) : 0;
            // An empty slot name maps to Unspecified without a trace line, so unslotted items stay
            // quiet.
            RackEquipmentContainerItemSlot slot = GetRackEquipmentContainerItemSlot(splitEncoding[15]);
            string parentDeviceModelIdentifier = splitEncoding[16];

            return new RackEquipmentContainerItem(identifier, powerType, name, description, barCode, model, 
                serialNumber, stage, bladeHeight, bladeWidth.AsBladeWidth(), slot, bladeSlot, 
                42, releaseCode, deviceModelIdentifier, assetTag, parentDeviceModelIdentifier);
        }

        public CustomProperty GetCustomProperty(string encoding, Guid parentIdentifier)
        {
            // The parent identifier comes from the caller and is not in the record. Only name (1)
            // and value (2) are read.
            IList<String> splitEncoding = SplitEncoding(encoding);

            string name = splitEncoding[1];
            string value = splitEncoding[2];

            return new CustomProperty(parentIdentifier, name, value);
        }

        public Device GetDevice(string encoding)
        {
            // Device records carry no identifier. Fields 1 to 7 are read as plain strings, and all
            // image file names arrive as one string.
            IList<String> splitEncoding = SplitEncoding(encoding);
            string name = splitEncoding[1];
            string description = splitEncoding[2];
            string barCode = splitEncoding[3];
            string model = splitEncoding[4];
            string serialNumber = splitEncoding[5];
            string assetTag = splitEncoding[6];
            string deviceImageFileNames = splitEncoding[7];


            return new Device(name, assetTag, serialNumber, model, description, barCode, deviceImageFileNames);
        }

        public TagItem GetTag(string encoding)
        {
            IList<String> splitEncoding = SplitEncoding(encoding);

            // Field 1 is a tag-type letter: "K" for a tag, "C" for a category, and anything else
            // falls back to a tag.
            TagType type = GetTagType(splitEncoding[1]);
            Guid identifier = new Guid(splitEncoding[2]);
            string name = splitEncoding[3];
            string description = splitEncoding[4];

            return new TagItem(identifier, type, name, description);
        }

        public PowerCable GetPowerCable(string encoding)
        {
            IList<String> splitEncoding = SplitEncoding(encoding);

            // Power cables have no type code, so the identifier sits at field 1. Empty source or
            // destination fields (3, 4) become Guid.Empty instead of throwing.
            Guid identifier = new Guid(splitEncoding[1]);
            PowerPhase powerPhase = GetPowerPhase(splitEncoding[2]);
            Guid sourceIdentifier = !string.IsNullOrEmpty(splitEncoding[3]) ? new Guid(splitEncoding[3]) : Guid.Empty;
            Guid destinationIdentifier = !string.IsNullOrEmpty(splitEncoding[4]) ? new Guid(splitEncoding[4]) : Guid.Empty;

            return new PowerCable(identifier, sourceIdentifier, destinationIdentifier, powerPhase);
        }

        public CatalogCategory GetCatalogCategory(string encoding)
        {
            IList<string> splitEncoding = this.SplitEncoding(encoding);

            // Only two fields are read: the category name and its image file name.
            string name = splitEncoding[1];
            string imageFileName = splitEncoding[2];

            return new CatalogCategory(name, imageFileName);
        }

        public CatalogItem GetCatalogItem(string encoding)
        {
            // Fields 1 to 7 are common to all catalog items. From field 8 on, the layout depends
            // on the type code in field 2. Values a type does not read keep the defaults set
            // below: no positions, power demand 1, depth and width 0, Unspecified heights and
            // widths, and empty property strings.
            IList<string> splitEncoding = this.SplitEncoding(encoding);

            RackEquipmentPowerType rackEquipmentPowerType = GetRackEquipmentPowerType(splitEncoding[1]);
            // GetRackEquipmentType returns only RackEquipment, RackEquipmentContainer or
            // RackEquipmentContainerItem. So one case of each switch below always runs,
            // catalogItem is never left null, and an unknown code is treated as plain rack
            // equipment.
            RackEquipmentType rackEquipmentType = GetRackEquipmentType(splitEncoding[2]);
            string imageFileName = splitEncoding[3];

            Guid catalogItemIdentifier = new Guid(splitEncoding[4]);
            string model = splitEncoding[5];
            string categoryName = splitEncoding[6];
            string description = splitEncoding[7];

            ICollection<RackMountPosition> availableRackMountPositions = new List<RackMountPosition>();
            long powerDemand = 1;
            int requiredDepth = 0;
            int requiredWidth = 0;
            BladeEnclosureHeight bladeEnclosureHeight = BladeEnclosureHeight.Unspecified;
            string resourceProperties = string.Empty;
            string resourceBladeProperties = string.Empty;
            BladeHeight bladeHeight = BladeHeight.Unspecified;
            BladeWidth bladeWidth = BladeWidth.Unspecified;
            IList<CatalogProperty> catalogProperties = new List<CatalogProperty>();

            switch (rackEquipmentType)
            {
                case RackEquipmentType.RackEquipmentContainerItem:
                    resourceBladeProperties = splitEncoding[8];
                    // Each flag is compared with one literal. Anything but "F" counts as Half and
                    // anything but "1" as Double, so these fields never yield Unspecified here.
                    bladeHeight = splitEncoding[9] == "F" ? BladeHeight.Full : BladeHeight.Half;
                    bladeWidth = splitEncoding[10] == "1" ? BladeWidth.Single : BladeWidth.Double;
                    resourceProperties = splitEncoding[11];
                    break;
                case RackEquipmentType.RackEquipmentContainer:
                    // Enclosure layout: positions mask (8), depth (9), blade properties (10),
                    // width (11), full and half support (12, 13), power demand (14) and properties
                    // (15).
                    availableRackMountPositions = GetAvailableRackMountPositions(splitEncoding[8]);
                    requiredDepth = Int32.Parse(splitEncoding[9], CultureInfo.InvariantCulture);
                    resourceBladeProperties = splitEncoding[10];
                    requiredWidth = Int32.Parse(splitEncoding[11]);
                    // Support comes as two separate fields. "F" and "H" give FullAndHalf, "F" and
                    // "" give Full, and "" and "H" give Half.
                    bladeEnclosureHeight = GetSupportedBladeHeights(splitEncoding[12], splitEncoding[13]);
                    powerDemand = long.Parse(splitEncoding[14]);
                    resourceProperties = splitEncoding[15];
                    break;
                case RackEquipmentType.RackEquipment:
                    // Plain rack equipment reads depth from field 9 and power demand from field
                    // 10, and its properties string sits in field 11.
                    availableRackMountPositions = GetAvailableRackMountPositions(splitEncoding[8]);
                    powerDemand = long.Parse(splitEncoding[10]);
                    requiredDepth = int.Parse(splitEncoding[9], CultureInfo.InvariantCulture);
                    resourceProperties = splitEncoding[11];
                    break;
            }

            // The properties string is itself length-prefixed, and an empty one yields no entries.
            // The loop pairs elements (0,1), (2,3) and so on as name and value, and its Count - 1
            // bound drops an unpaired last element. Five elements, for example, give two
            // properties.
            IList<string> catalogPropertiesList = this.SplitEncoding(resourceProperties);
            
            //Feed the catalogProperties List<>
            for (int i = 0; i < catalogPropertiesList.Count - 1; i += 2)
            {
                catalogProperties.Add(new CatalogProperty(catalogPropertiesList[i], catalogPropertiesList[i + 1]));
            }

            CatalogItem catalogItem = null;
            switch (rackEquipmentType)
            {
                case RackEquipmentType.RackEquipment:
                    catalogItem = new CatalogItemRackEquipment(
                        catalogItemIdentifier, imageFileName, categoryName, description, model, rackEquipmentPowerType, 
                        rackEquipmentType, requiredDepth, powerDemand, availableRackMountPositions, catalogProperties);
                    break;
                case RackEquipmentType.RackEquipmentContainer:
                    // Only the enclosure item gets the width, the blade property string and the
                    // supported heights.
                    catalogItem = new CatalogItemBladeEnclosure(
                        catalogItemIdentifier, imageFileName, categoryName, description, model, 
                        rackEquipmentPowerType, rackEquipmentType, requiredDepth, powerDemand,
                        availableRackMountPositions, catalogProperties, requiredWidth, resourceBladeProperties, bladeEnclosureHeight);
                    break;
                case RackEquipmentType.RackEquipmentContainerItem:
                    // Blade items take no depth, power demand or mount positions, so the defaults
                    // set for those are not used here.
                    catalogItem = new CatalogItemBlade(catalogItemIdentifier, imageFileName, categoryName, description, model,
                        rackEquipmentPowerType, rackEquipmentType, catalogProperties, bladeHeight, bladeWidth, resourceBladeProperties);
                    break;
            }

            return catalogItem;
        }

        public ConnectorRoute GetConnectorRoute(string encoding, Guid parentIdentifier)
        {
            IList<String> splitEncoding = SplitEncoding(encoding);

            // The route number must be an integer. Source and destination are kept as raw strings,
            // and the parent identifier comes from the caller.
            int number = Int32.Parse(splitEncoding[1], CultureInfo.InvariantCulture);
            string source = splitEncoding[2];
            string destination = splitEncoding[3];

            return new ConnectorRoute(parentIdentifier, number, source, destination);
        }

        #endregion

        #region static member functions
        /// <summary>
        /// Unknown codes trace and return StoreRoom, the same result as "T".
        /// </summary>
        public static RoomType GetRoomType(string encoding)
        {
            switch (encoding)
            {
                case "S":
                    return RoomType.ServerRoom;
                case "T":
                    return RoomType.StoreRoom;
                case "E":
                    return RoomType.ElectricalRoom;
                default:
                    TraceEx.WriteLine("Unknown room type");
                    return RoomType.StoreRoom;
            }
        }

        /// <summary>
        /// Only "R" gives a rack. "U" and unknown codes both give Unspecified, and unknown codes
        /// also trace.
        /// </summary>
        public static FloorEquipmentType GetFloorEquipmentType(string encoding)
        {
            switch (encoding)
            {
                case "U":
                    return FloorEquipmentType.Unspecified;
                case "R":
                    return FloorEquipmentType.Rack;
                default:
                    TraceEx.WriteLine("Unknown floor equipment type");
                    return FloorEquipmentType.Unspecified;
            }
        }

        /// <summary>
        /// Maps the letter in field 1 of equipment and catalog records. Unknown codes trace and
        /// give Unspecified.
        /// </summary>
        public static RackEquipmentPowerType GetRackEquipmentPowerType(string encoding)
        {
            switch (encoding)
            {
                case "U":
                    return RackEquipmentPowerType.Unspecified;
                case "C":
                    return RackEquipmentPowerType.PowerConsumer;
                case "D":
                    return RackEquipmentPowerType.PowerDistributor;
                default:
                    TraceEx.WriteLine("Unknown Rack equipment type");
                    return RackEquipmentPowerType.Unspecified;
            }
        }

        /// <summary>
        /// The checks run in order, so both FullAndHalf forms are tested before the single flags.
        /// "F" with "FH" gives Full, because only the first argument is compared with "F". "FH"
        /// with "H" gives Half.
        /// </summary>
        public static BladeEnclosureHeight GetSupportedBladeHeights(string fullSupport, string halfSupport)
        {
            if (fullSupport == "F" && halfSupport == "H") return BladeEnclosureHeight.FullAndHalf;
            if (fullSupport == "FH" && halfSupport == "FH") return BladeEnclosureHeight.FullAndHalf;
            if (fullSupport == "F") return BladeEnclosureHeight.Full;
            if (halfSupport == "H") return BladeEnclosureHeight.Half;
            

            TraceEx.WriteLine("Unknown Blade Enclosure support (full;half support): " + fullSupport + ";" + halfSupport);
            return BladeEnclosureHeight.Unspecified;
        }

        /// <summary>
        /// Single-letter height codes. Unknown codes trace and give Unspecified.
        /// </summary>
        public static BladeHeight GetRackEquipmentContainerItemHeight(string encoding)
        {
            switch (encoding)
            {
                case "F":
                    return BladeHeight.Full;
                case "H":
                    return BladeHeight.Half;
                default:
                    TraceEx.WriteLine("Unknown Rack equipment height");
                    return BladeHeight.Unspecified;
            }
        }

        /// <summary>
        /// Slot names are matched in full, with case, by the switch. Empty text gives Unspecified
        /// silently, and other unknown text traces first.
        /// </summary>
        public static RackEquipmentContainerItemSlot GetRackEquipmentContainerItemSlot(string encoding)
        {
            switch (encoding)
            {
                case "UpperSlot":
                    return RackEquipmentContainerItemSlot.UpperSlot;
                case "LowerSlot":
                    return RackEquipmentContainerItemSlot.LowerSlot;
                case "":
                    return RackEquipmentContainerItemSlot.Unspecified;
                default:
                    TraceEx.WriteLine("Unknown Rack equipment Slot");
                    return RackEquipmentContainerItemSlot.Unspecified;
            }


        }

        /// <summary>
        /// Two-letter width codes. Unknown text traces and gives Unspecified.
        /// </summary>
        public static BladeWidth GetRackEquipmentContainerItemWidth(string encoding)
        {
            switch (encoding)
            {
                case "DW":
                    return BladeWidth.Double;
                case "SW":
                    return BladeWidth.Single;
                default:
                    TraceEx.WriteLine("Unknown Rack equipment item width");
                    return BladeWidth.Unspecified;
            }
        }

        /// <summary>
        /// Four codes give a container, the same ones IsRackEquipmentContainer looks for at a
        /// record's end, and "BL" gives a container item. Everything else, including null and
        /// empty, gives RackEquipment without a trace line.
        /// </summary>
        public static RackEquipmentType GetRackEquipmentType(string encoding)
        {
            switch (encoding)
            {

                case "BE":
                    return RackEquipmentType.RackEquipmentContainer;
                case "F":
                    return RackEquipmentType.RackEquipmentContainer;
                case "H":
                    return RackEquipmentType.RackEquipmentContainer;
                case "FH":
                    return RackEquipmentType.RackEquipmentContainer;
                case "BL":
                    return RackEquipmentType.RackEquipmentContainerItem;
                default:
                    return RackEquipmentType.RackEquipment;

            }
            
        }

        /// <summary>
        /// Accepts the same letters and returns the same values as GetRackEquipmentPowerType. Only
        /// the trace text differs.
        /// </summary>
        public static RackEquipmentPowerType GetRackEquipmentContainerType(string encoding)
        {
            switch (encoding)
            {
                case "U":
                    return RackEquipmentPowerType.Unspecified;
                case "C":
                    return RackEquipmentPowerType.PowerConsumer;
                case "D":
                    return RackEquipmentPowerType.PowerDistributor;
                default:
                    TraceEx.WriteLine("Unknown RackEquipmentContainer type");
                    return RackEquipmentPowerType.Unspecified;
            }
        }

        /// <summary>
        /// Six stage letters. Unknown codes trace and fall back to Existing.
        /// </summary>
        public static EquipmentStage GetEquipmentStage(string encoding)
        {
            switch (encoding)
            {
                case "N":
                    return EquipmentStage.New;
                case "E":
                    return EquipmentStage.Existing;
                case "D":
                    return EquipmentStage.PendingMoveDestination;
                case "A":
                    return EquipmentStage.PendingAdd;
                case "S":
                    return EquipmentStage.PendingMoveSource;
                case "R":
                    return EquipmentStage.PendingDelete;
                default:
                    TraceEx.WriteLine("Unknown equipment stage");
                    return EquipmentStage.Existing;
            }
        }

        /// <summary>
        /// Reads the field as a decimal bit mask and adds one position per set bit, lowest first.
        /// For example, "5" (binary 101) gives Front then LeftRear. Bits above 0x20 are ignored,
        /// and an empty field gives an empty list.
        /// </summary>
        public static ICollection<RackMountPosition> GetAvailableRackMountPositions(string encoding)
        {
            List<RackMountPosition> availablePositions = new List<RackMountPosition>();
            if (string.IsNullOrEmpty(encoding)) return availablePositions;

            int positions = Int32.Parse(encoding, CultureInfo.InvariantCulture);
            if((positions & 0x01) != 0) availablePositions.Add(RackMountPosition.Front);
            if((positions & 0x02) != 0) availablePositions.Add(RackMountPosition.Rear);
            if((positions & 0x04) != 0) availablePositions.Add(RackMountPosition.LeftRear);
            if((positions & 0x08) != 0) availablePositions.Add(RackMountPosition.RightRear);
            if((positions & 0x10) != 0) availablePositions.Add(RackMountPosition.NotMounted);
            if((positions & 0x20) != 0) availablePositions.Add(RackMountPosition.Top);
            
            return availablePositions;
        }

        /// <summary>
        /// Single-letter mount codes, where "B" means Rear. Unknown codes trace and give
        /// NotMounted.
        /// </summary>
        public static RackMountPosition GetRackMountPosition(string encoding)
        {
            switch (encoding)
            {
                case "F":
                    return RackMountPosition.Front;
                case "B":
                    return RackMountPosition.Rear;
                case "L":
                    return RackMountPosition.LeftRear;
                case "R":
                    return RackMountPosition.RightRear;
                case "N":
                    return RackMountPosition.NotMounted;
                case "T":
                    return RackMountPosition.Top;
                default:
                    TraceEx.WriteLine("Unknown rack mount position");
                    return RackMountPosition.NotMounted;
            }
        }

        /// <summary>
        /// Empty and unknown text both give None, but only unknown text traces.
        /// </summary>
        public static PowerRedundancy GetPowerRedundancy(string encoding)
        {
            switch (encoding)
            {
                case "":
                    return PowerRedundancy.None;
                case "0":
                    return PowerRedundancy.N;
                case "1":
                    return PowerRedundancy.NPlusOne;
                case "2":
                    return PowerRedundancy.TwoN;
                case "3":
                    return PowerRedundancy.TwoNPlusOne;
                default:
                    TraceEx.WriteLine("Unknown power redundancy");
                    return PowerRedundancy.None;
            }
        }

        /// <summary>
        /// Uses the same bit-mask scheme as the mount positions. For example, "9" (binary 1001)
        /// gives L1 and L1_L2, and "0" gives an empty list. Unlike GetAvailableRackMountPositions,
        /// an empty field makes Int32.Parse throw.
        /// </summary>
        public static ICollection<PowerPhase> GetPowerPhases(string encoding)
        {
            int phases = Int32.Parse(encoding, CultureInfo.InvariantCulture);
            List<PowerPhase> powerPhases = new List<PowerPhase>();
            if ((phases & 0x01) != 0) powerPhases.Add(PowerPhase.L1);
            if ((phases & 0x02) != 0) powerPhases.Add(PowerPhase.L2);
            if ((phases & 0x04) != 0) powerPhases.Add(PowerPhase.L3);
            if ((phases & 0x08) != 0) powerPhases.Add(PowerPhase.L1_L2);
            if ((phases & 0x10) != 0) powerPhases.Add(PowerPhase.L1_L3);
            if ((phases & 0x20) != 0) powerPhases.Add(PowerPhase.L2_L3);
            if ((phases & 0x40) != 0) powerPhases.Add(PowerPhase.L1_L2_L3);

            return powerPhases;
        }

        /// <summary>
        /// Only "K" and "C" are known. Unknown codes trace and give Tag.
        /// </summary>
        public static TagType GetTagType(string encoding)
        {
            switch (encoding)
            {
                case "K":
                    return TagType.Tag;
                case "C":
                    return TagType.Category;
                default:
                    TraceEx.WriteLine("Unknown tag type");
                    return TagType.Tag;
            }
        }

        /// <summary>
        /// Digits 0 to 6 follow the same phase order as the bits in GetPowerPhases. Unknown text
        /// traces and gives None, a value the bit mask never produces.
        /// </summary>
        public static PowerPhase GetPowerPhase(string encoding)
        {
            switch (encoding)
            {
                case "0":
                    return PowerPhase.L1;
                case "1":
                    return PowerPhase.L2;
                case "2":
                    return PowerPhase.L3;
                case "3":
                    return PowerPhase.L1_L2;
                case "4":
                    return PowerPhase.L1_L3;
                case "5":
                    return PowerPhase.L2_L3;
                case "6":
                    return PowerPhase.L1_L2_L3;
                default:
                    TraceEx.WriteLine("Unknown power phase");
                    return PowerPhase.None;
            }
        }

        #endregion

        #region static member functions

        /// <summary>
        /// Most kinds are told apart by the first segment, a one-character tag written as "1;" plus
        /// a letter and compared ordinally. Null gives false, so none of these throw.
        /// </summary>
        public static bool IsRoom(string encoding)
        {
            return (encoding != null && encoding.StartsWith("1;O", StringComparison.Ordinal));
        }

        /// <summary>
        /// Tests the start of the record. IsRackEquipmentContainer looks for the same "1;F" text at
        /// the end instead.
        /// </summary>
        public static bool IsFloorEquipment(string encoding)
        {
            return (encoding != null && encoding.StartsWith("1;F", StringComparison.Ordinal));
        }

        /// <summary>
        /// Plain rack equipment, decoded by GetRackEquipment.
        /// </summary>
        public static bool IsRackEquipment(string encoding)
        {
            return (encoding != null && encoding.StartsWith("1;R", StringComparison.Ordinal));
        }

        /// <summary>
        /// Enclosures are recognised by their tail. TrimEnd removes every trailing '0', ';' and '1'
        /// character, so trailing empty fields ("0;") and one-character "0" or "1" values drop away
        /// before the suffix test. For example, "…2;BE0;" trims to "…2;BE" and gives true. A record
        /// starting with "2;BL" gives false.
        /// </summary>
        public static bool IsRackEquipmentContainer(string encoding)
        {
            if (string.IsNullOrEmpty(encoding)) return false;
            string noZerosOrOnesEncoding = encoding.TrimEnd(new char[] { '0', ';', '1' });

            if (noZerosOrOnesEncoding.EndsWith("1;F", StringComparison.Ordinal)
                && !encoding.StartsWith("2;BL", StringComparison.Ordinal)) return true;

            if (noZerosOrOnesEncoding.EndsWith("1;H", StringComparison.Ordinal)
                && !encoding.StartsWith("2;BL", StringComparison.Ordinal)) return true;

            if (noZerosOrOnesEncoding.EndsWith("2;FH", StringComparison.Ordinal)
                && !encoding.StartsWith("2;BL", StringComparison.Ordinal)) return true;

            if (noZerosOrOnesEncoding.EndsWith("2;BE", StringComparison.Ordinal)
                && !encoding.StartsWith("2;BL", StringComparison.Ordinal)) return true;

            return false;
        }

        /// <summary>
        /// Container items are the one kind here with a two-character tag, "2;BL".
        /// IsRackEquipmentContainer rejects records that start with it.
        /// </summary>
        public static bool IsRackEquipmentContainerItem(string encoding)
        {
            return (encoding != null && encoding.StartsWith("2;BL", StringComparison.Ordinal));
        }

        /// <summary>
        /// Device records, decoded by GetDevice.
        /// </summary>
        public static bool IsDevice(string encoding)
        {
            return (encoding != null && encoding.StartsWith("1;D", StringComparison.Ordinal));
        }

        /// <summary>
        /// Custom property records, which GetCustomProperty turns into properties of a caller-given
        /// parent.
        /// </summary>
        public static bool IsCustomProperty(string encoding)
        {
            return (encoding != null && encoding.StartsWith("1;C", StringComparison.Ordinal));
        }

        /// <summary>
        /// Power cable records, decoded by GetPowerCable.
        /// </summary>
        public static bool IsPowerCable(string encoding)
        {
            return (encoding != null && encoding.StartsWith("1;P", StringComparison.Ordinal));
        }

        /// <summary>
        /// Tag records, whose type letter is in field 1.
        /// </summary>
        public static bool IsTag(string encoding)
        {
            return (encoding != null && encoding.StartsWith("1;K", StringComparison.Ordinal));
        }

        /// <summary>
        /// Catalog category records, which hold a name and an image file name.
        /// </summary>
        public static bool IsCatalogCategory(string encoding)
        {
            return (encoding != null && encoding.StartsWith("1;G", StringComparison.Ordinal));
        }

        /// <summary>
        /// Catalog item records. GetCatalogItem then picks the field layout from field 2.
        /// </summary>
        public static bool IsCatalogItem(string encoding)
        {
            return (encoding != null && encoding.StartsWith("1;I", StringComparison.Ordinal));
        }

        /// <summary>
        /// Connector route records, which GetConnectorRoute attaches to a caller-given parent.
        /// </summary>
        public static bool IsConnectorRoute(string encoding)
        {
            return (encoding != null && encoding.StartsWith("1;N", StringComparison.Ordinal));
        }
        #endregion
    }
}
