/*
 * Maps one-byte engineering unit codes to readable unit descriptions, with the units grouped under
 * one-byte device variable classification codes. The static constructor builds one shared table:
 * Initialize creates each classification, fills it with code and description pairs, and adds it to
 * the static collection. A lookup first finds the classification and then the unit code inside it,
 * because the same unit code can mean different units in different classifications. If either step
 * fails, the result is the default "?". A lookup that names no classification uses classification
 * 0x00, which holds a merged table of many of the units.
 */
namespace IXRORA.HART
{
    /// <summary>
    /// Static and read-only from the outside: callers can only ask for descriptions. After the
    /// static constructor finishes, no shown code adds to or changes the table.
    /// </summary>
    public static class EngineeringUnitManager
    {
        /// <summary>
        /// Returned when the classification lookup fails and also when the unit lookup fails. None
        /// of the registered descriptions is "?", so a caller can test for this value to detect an
        /// unresolved code, but cannot tell which of the two lookups failed.
        /// </summary>
        private const string DefaultEngineeringUnitDescription = "?";

        /// <summary>
        /// The only state the class keeps, shared by every call. It is assigned once in the static
        /// constructor, filled by Initialize, and indexed by classification code in
        /// GetEngineeringUnitDescription.
        /// </summary>
        private static DeviceVariableClassificationCollection items;

        /// <summary>
        /// C# runs a static constructor once, before the first use of any static member. The whole
        /// table is therefore built on the first call to GetEngineeringUnitDescription, not at
        /// program start.
        /// </summary>
        static EngineeringUnitManager()
        {
            // The collection must exist before Initialize runs, because Initialize calls
            // items.Add. With these two lines swapped, the constructor would throw a
            // NullReferenceException, and every later use of the class would fail with a
            // TypeInitializationException.
            items = new DeviceVariableClassificationCollection();
            Initialize();
        }

        /// <summary>
        /// Initialize the collection of device variable classification codes and engineering unit codes.
        /// </summary>
        private static void Initialize()
        {
            // One local is reused for every classification. Each block assigns a new instance,
            // fills it and adds it. The block after it then points the local at a fresh object,
            // and that new object is what it fills.
            DeviceVariableClassification deviceVariableClassification;

            // Classification 0x00 is the table the one-argument overload searches. It collects
            // units that also appear under the specific classifications below, plus a few entries
            // that appear nowhere else.
            deviceVariableClassification = new DeviceVariableClassification(0x00, "Device Variable Not Classified");

            // To make a new unit resolvable without a classification, it has to be added in this
            // block as well as in its specific classification further down. This block holds no
            // unit in the 0xAA to 0xBE range, so those codes resolve only when a classification is
            // passed.
            deviceVariableClassification.AddEngineeringUnit(0x20, "°C");
            deviceVariableClassification.AddEngineeringUnit(0x21, "°F");
            deviceVariableClassification.AddEngineeringUnit(0x22, "°R");
            deviceVariableClassification.AddEngineeringUnit(0x23, "K");
            // These pressure codes 0x01 to 0x0E match those added under Pressure (0x41). The
            // Pressure-only codes 0xAA to 0xB3 are not copied here.
            deviceVariableClassification.AddEngineeringUnit(0x01, "inches of water at 68 degrees F");
            deviceVariableClassification.AddEngineeringUnit(0x02, "inches of mercury at 0 degrees C");
            deviceVariableClassification.AddEngineeringUnit(0x03, "feet of water at 68 degrees F");
            deviceVariableClassification.AddEngineeringUnit(0x04, "millimeters of water at 68 degrees F");
            deviceVariableClassification.AddEngineeringUnit(0x05, "millimeters of mercury at 0 degrees C");
            deviceVariableClassification.AddEngineeringUnit(0x06, "pounds per square inch");
            deviceVariableClassification.AddEngineeringUnit(0x07, "bars");
            deviceVariableClassification.AddEngineeringUnit(0x08, "millibars");
            deviceVariableClassification.AddEngineeringUnit(0x09, "grams per square centimeter");
            deviceVariableClassification.AddEngineeringUnit(0x0A, "kilograms per square centimeter");
            deviceVariableClassification.AddEngineeringUnit(0x0B, "pascals");
            deviceVariableClassification.AddEngineeringUnit(0x0C, "kilopascals");
            deviceVariableClassification.AddEngineeringUnit(0x0D, "torr");
            deviceVariableClassification.AddEngineeringUnit(0x0E, "atmospheres");
            // Codes are added out of numeric order, so 0x91 follows 0x0E here. Lookups go by code,
            // so the order of these calls only matters for reading and for keeping the copies in
            // step.
            deviceVariableClassification.AddEngineeringUnit(0x91, "inches of water at 60 degrees F");
            // 0xED to 0xEF are pressure units that are also registered under Pressure further
            // down.
            deviceVariableClassification.AddEngineeringUnit(0xED, "megapascals");
            deviceVariableClassification.AddEngineeringUnit(0xEE, "inches of water at 4 degrees C");
            deviceVariableClassification.AddEngineeringUnit(0xEF, "millimeters of water at 4 degrees C");
            // This flow block mirrors Volumetric Flow (0x42), except for the 0xAA to 0xBE codes,
            // which are left out here.
            deviceVariableClassification.AddEngineeringUnit(0x0F, "cubic feet per minute");
            deviceVariableClassification.AddEngineeringUnit(0x10, "gallons per minute");
            deviceVariableClassification.AddEngineeringUnit(0x11, "liters per minute");
            deviceVariableClassification.AddEngineeringUnit(0x12, "imperial gallons per minute");
            deviceVariableClassification.AddEngineeringUnit(0x13, "cubic meter per hour");
            deviceVariableClassification.AddEngineeringUnit(0x16, "gallons per second");
            deviceVariableClassification.AddEngineeringUnit(0x17, "million gallons per day");
            deviceVariableClassification.AddEngineeringUnit(0x18, "liters per second");
            deviceVariableClassification.AddEngineeringUnit(0x19, "million liters per day");
            deviceVariableClassification.AddEngineeringUnit(0x1A, "cubic feet per second");
            deviceVariableClassification.AddEngineeringUnit(0x1B, "cubic feet per day");
            deviceVariableClassification.AddEngineeringUnit(0x1C, "cubic meters per second");
            deviceVariableClassification.AddEngineeringUnit(0x1D, "cubic meters per day");
            deviceVariableClassification.AddEngineeringUnit(0x1E, "imperial gallons per hour");
            deviceVariableClassification.AddEngineeringUnit(0x1F, "imperial gallons per day");
            deviceVariableClassification.AddEngineeringUnit(0x79, "normal cubic meter per hour");
            deviceVariableClassification.AddEngineeringUnit(0x7A, "normal liter per hour");
            deviceVariableClassification.AddEngineeringUnit(0x7B, "standard cubic feet per minute");
            deviceVariableClassification.AddEngineeringUnit(0x82, "cubic feet per hour");
            deviceVariableClassification.AddEngineeringUnit(0x83, "cubic meters per minute");
            deviceVariableClassification.AddEngineeringUnit(0x84, "barrels per second");
            deviceVariableClassification.AddEngineeringUnit(0x85, "barrels per minute");
            deviceVariableClassification.AddEngineeringUnit(0x86, "barrels per hour");
            deviceVariableClassification.AddEngineeringUnit(0x87, "barrels per day");
            deviceVariableClassification.AddEngineeringUnit(0x88, "gallons per hour");
            deviceVariableClassification.AddEngineeringUnit(0x89, "imperial gallons per second");
            deviceVariableClassification.AddEngineeringUnit(0x8A, "liters per hour");
            deviceVariableClassification.AddEngineeringUnit(0xEB, "gallons per day");
            // These velocity codes match the six added under Velocity (0x43).
            deviceVariableClassification.AddEngineeringUnit(0x14, "feet per second");
            deviceVariableClassification.AddEngineeringUnit(0x15, "meters per second");
            deviceVariableClassification.AddEngineeringUnit(0x72, "inches per second");
            deviceVariableClassification.AddEngineeringUnit(0x73, "inches per minute");
            deviceVariableClassification.AddEngineeringUnit(0x74, "feet per minute");
            deviceVariableClassification.AddEngineeringUnit(0x78, "meters per hour");
            // This volume block mirrors Volume (0x44), except for 0xAA to 0xAC, which Volume
            // defines and this table does not.
            deviceVariableClassification.AddEngineeringUnit(0x28, "gallons");
            deviceVariableClassification.AddEngineeringUnit(0x29, "liters");
            deviceVariableClassification.AddEngineeringUnit(0x2A, "imperial gallons");
            deviceVariableClassification.AddEngineeringUnit(0x2B, "cubic meters");
            deviceVariableClassification.AddEngineeringUnit(0x2E, "barrels");
            deviceVariableClassification.AddEngineeringUnit(0x6E, "bushels");
            deviceVariableClassification.AddEngineeringUnit(0x6F, "cubic yards");
            deviceVariableClassification.AddEngineeringUnit(0x70, "cubic feet");
            deviceVariableClassification.AddEngineeringUnit(0x71, "cubic inches");
            deviceVariableClassification.AddEngineeringUnit(0x7C, "bbl liq");
            deviceVariableClassification.AddEngineeringUnit(0xA6, "normal cubic meter");
            deviceVariableClassification.AddEngineeringUnit(0xA7, "normal liter");
            deviceVariableClassification.AddEngineeringUnit(0xA8, "standard cubic feet");
            deviceVariableClassification.AddEngineeringUnit(0xEC, "hectoliters");
            // Length codes. 0x97 "feet in sixteenths", which Length also includes, is added
            // further down in this table at the 0x97 line rather than here.
            deviceVariableClassification.AddEngineeringUnit(0x2C, "feet");
            deviceVariableClassification.AddEngineeringUnit(0x2D, "meters");
            deviceVariableClassification.AddEngineeringUnit(0x2F, "inches");
            deviceVariableClassification.AddEngineeringUnit(0x30, "centimeters");
            deviceVariableClassification.AddEngineeringUnit(0x31, "millimeters");
            // These time codes match the four added under Time (0x46).
            deviceVariableClassification.AddEngineeringUnit(0x32, "minutes");
            deviceVariableClassification.AddEngineeringUnit(0x33, "seconds");
            deviceVariableClassification.AddEngineeringUnit(0x34, "hours");
            deviceVariableClassification.AddEngineeringUnit(0x35, "days");
            // Mass codes, including 0x7D "ounce", matching Mass (0x47).
            deviceVariableClassification.AddEngineeringUnit(0x3C, "grams");
            deviceVariableClassification.AddEngineeringUnit(0x3D, "kilograms");
            deviceVariableClassification.AddEngineeringUnit(0x3E, "metric tons");
            deviceVariableClassification.AddEngineeringUnit(0x3F, "pounds");
            deviceVariableClassification.AddEngineeringUnit(0x40, "short tons");
            deviceVariableClassification.AddEngineeringUnit(0x41, "long tons");
            deviceVariableClassification.AddEngineeringUnit(0x7D, "ounce");
            // Mass flow codes 0x46 to 0x58 form one continuous run, matching Mass Flow (0x48).
            deviceVariableClassification.AddEngineeringUnit(0x46, "grams per second");
            deviceVariableClassification.AddEngineeringUnit(0x47, "grams per minute");
            deviceVariableClassification.AddEngineeringUnit(0x48, "grams per hour");
            deviceVariableClassification.AddEngineeringUnit(0x49, "kilograms per second");
            deviceVariableClassification.AddEngineeringUnit(0x4A, "kilograms per minute");
            deviceVariableClassification.AddEngineeringUnit(0x4B, "kilograms per hour");
            deviceVariableClassification.AddEngineeringUnit(0x4C, "kilograms per day");
            deviceVariableClassification.AddEngineeringUnit(0x4D, "metric tons per minute");
            deviceVariableClassification.AddEngineeringUnit(0x4E, "metric tons per hour");
            deviceVariableClassification.AddEngineeringUnit(0x4F, "metric tons per day");
            deviceVariableClassification.AddEngineeringUnit(0x50, "pounds per second");
            deviceVariableClassification.AddEngineeringUnit(0x51, "pounds per minute");
            deviceVariableClassification.AddEngineeringUnit(0x52, "pounds per hour");
            deviceVariableClassification.AddEngineeringUnit(0x53, "pounds per day");
            deviceVariableClassification.AddEngineeringUnit(0x54, "short tons per minute");
            deviceVariableClassification.AddEngineeringUnit(0x55, "short tons per hour");
            deviceVariableClassification.AddEngineeringUnit(0x56, "short tons per day");
            deviceVariableClassification.AddEngineeringUnit(0x57, "long tons per hour");
            deviceVariableClassification.AddEngineeringUnit(0x58, "long tons per day");
            // Unit codes and classification codes are separate number spaces. As a unit code, 0x5A
            // means "specific gravity item"; as a classification code, 0x5A selects Concentration.
            // For example, GetEngineeringUnitDescription(0x5A, 0x49) is meant to give "specific
            // gravity item", while GetEngineeringUnitDescription(0x65, 0x5A) is meant to give
            // "degrees brix".
            deviceVariableClassification.AddEngineeringUnit(0x5A, "specific gravity item");
            deviceVariableClassification.AddEngineeringUnit(0x5B, "grams per cubic centimeter");
            deviceVariableClassification.AddEngineeringUnit(0x5C, "kilograms per cubic meter");
            deviceVariableClassification.AddEngineeringUnit(0x5D, "pounds per gallon");
            deviceVariableClassification.AddEngineeringUnit(0x5E, "pounds per cubic foot");
            deviceVariableClassification.AddEngineeringUnit(0x5F, "grams per milliliter");
            deviceVariableClassification.AddEngineeringUnit(0x60, "kilograms per liter");
            deviceVariableClassification.AddEngineeringUnit(0x61, "grams per liter");
            deviceVariableClassification.AddEngineeringUnit(0x62, "pounds per cubic inch");
            deviceVariableClassification.AddEngineeringUnit(0x63, "short tons per cubic yard");
            deviceVariableClassification.AddEngineeringUnit(0x64, "degrees twaddell");
            // 0x65 is skipped in this density run because it is "degrees brix", which is added
            // later in this table and under Concentration.
            deviceVariableClassification.AddEngineeringUnit(0x66, "degrees baume heavy");
            deviceVariableClassification.AddEngineeringUnit(0x67, "degrees baume light");
            deviceVariableClassification.AddEngineeringUnit(0x68, "degrees API");
            deviceVariableClassification.AddEngineeringUnit(0x92, "micrograms per liter");
            deviceVariableClassification.AddEngineeringUnit(0x93, "micrograms per cubic meter");
            // These viscosity codes match Viscosity (0x4A).
            deviceVariableClassification.AddEngineeringUnit(0x36, "centistokes");
            deviceVariableClassification.AddEngineeringUnit(0x37, "centipoise");
            // These are electrical units that are split across Emf (0x53), Current (0x54) and
            // Resistance (0x55) further down.
            deviceVariableClassification.AddEngineeringUnit(0x24, "millivolts");
            deviceVariableClassification.AddEngineeringUnit(0x3A, "volts");
            deviceVariableClassification.AddEngineeringUnit(0x27, "milliamperes");
            deviceVariableClassification.AddEngineeringUnit(0x25, "ohms");
            // In this table 0xA3 reads "kohms", but under Resistance the same code reads "kilo
            // ohms". The returned text for 0xA3 therefore depends on which classification the
            // caller passes.
            deviceVariableClassification.AddEngineeringUnit(0xA3, "kohms");
            // These energy codes match Energy (Work) (0x4D); 0x7F and 0x81 below belong with Power
            // (0x4F).
            deviceVariableClassification.AddEngineeringUnit(0x45, "newton meter");
            deviceVariableClassification.AddEngineeringUnit(0x59, "deka therm");
            deviceVariableClassification.AddEngineeringUnit(0x7E, "foot pound force");
            deviceVariableClassification.AddEngineeringUnit(0x80, "kilo watt hour");
            deviceVariableClassification.AddEngineeringUnit(0xA2, "mega calorie");
            deviceVariableClassification.AddEngineeringUnit(0xA4, "mega joule");
            deviceVariableClassification.AddEngineeringUnit(0xA5, "british thermal unit");
            deviceVariableClassification.AddEngineeringUnit(0x7F, "kilo watt");
            deviceVariableClassification.AddEngineeringUnit(0x81, "horsepower");
            deviceVariableClassification.AddEngineeringUnit(0x8C, "mega calorie per hour");
            deviceVariableClassification.AddEngineeringUnit(0x8D, "mega joule per hour");
            deviceVariableClassification.AddEngineeringUnit(0x8E, "british thermal unit per hour");
            // These codes are split between Angular Velocity (0x4B, 0x75 to 0x77) and Frequency
            // (0x50, 0x26).
            deviceVariableClassification.AddEngineeringUnit(0x75, "degrees per second");
            deviceVariableClassification.AddEngineeringUnit(0x76, "revolutions per second");
            deviceVariableClassification.AddEngineeringUnit(0x77, "revolutions per minute");
            deviceVariableClassification.AddEngineeringUnit(0x26, "hertz");
            // This mixed group feeds several classifications: Conductance (0x38, 0x42, 0x43),
            // Analytical (0x39, 0x3B), Force (0x44), and Concentration and Volume Per Mass (0x65,
            // 0x69 to 0x6D).
            deviceVariableClassification.AddEngineeringUnit(0x38, "microsiemens");
            deviceVariableClassification.AddEngineeringUnit(0x39, "percent");
            deviceVariableClassification.AddEngineeringUnit(0x3B, "pH");
            deviceVariableClassification.AddEngineeringUnit(0x42, "milli siemens per centimeter");
            deviceVariableClassification.AddEngineeringUnit(0x43, "micro siemens per centimeter");
            deviceVariableClassification.AddEngineeringUnit(0x44, "newton");
            deviceVariableClassification.AddEngineeringUnit(0x65, "degrees brix");
            deviceVariableClassification.AddEngineeringUnit(0x69, "percent solids per weight");
            deviceVariableClassification.AddEngineeringUnit(0x6A, "percent solids per volume");
            deviceVariableClassification.AddEngineeringUnit(0x6B, "degrees balling");
            deviceVariableClassification.AddEngineeringUnit(0x6C, "proof per volume");
            deviceVariableClassification.AddEngineeringUnit(0x6D, "proof per mass");
            // This mixed group feeds Concentration (0x8B, 0xA9), Angle (0x8F, 0x90), Mass Per
            // Volume (0x94), Volume Per Volume (0x95, 0x9A, 0x9B), Length (0x97), Volume Per Mass
            // (0x98), Capacitance (0x99) and Analytical (0x96, 0xA0, 0xA1).
            deviceVariableClassification.AddEngineeringUnit(0x8B, "parts per million");
            deviceVariableClassification.AddEngineeringUnit(0x8F, "degrees");
            deviceVariableClassification.AddEngineeringUnit(0x90, "radian");
            deviceVariableClassification.AddEngineeringUnit(0x94, "percent consistency");
            deviceVariableClassification.AddEngineeringUnit(0x95, "volume percent");
            deviceVariableClassification.AddEngineeringUnit(0x96, "percent steam quality");
            deviceVariableClassification.AddEngineeringUnit(0x97, "feet in sixteenths");
            deviceVariableClassification.AddEngineeringUnit(0x98, "cubic feet per pound");
            deviceVariableClassification.AddEngineeringUnit(0x99, "picofarads");
            deviceVariableClassification.AddEngineeringUnit(0x9A, "milliliters per liter");
            deviceVariableClassification.AddEngineeringUnit(0x9B, "microliters per liter");
            deviceVariableClassification.AddEngineeringUnit(0xA0, "percent plato");
            deviceVariableClassification.AddEngineeringUnit(0xA1, "percent lower explosion level");
            deviceVariableClassification.AddEngineeringUnit(0xA9, "parts per billion");
            // 0xFA to 0xFD are added only to classification 0x00. Passing any other classification
            // together with one of these codes finds no matching entry.
            deviceVariableClassification.AddEngineeringUnit(0xFA, "Not Used");
            deviceVariableClassification.AddEngineeringUnit(0xFB, "None");
            deviceVariableClassification.AddEngineeringUnit(0xFC, "Unknown");
            deviceVariableClassification.AddEngineeringUnit(0xFD, "Special");

            // Every classification is added only after all of its units are registered. The shown
            // code never modifies a classification once it is in the collection.
            items.Add(deviceVariableClassification);

            // Temperature registers the same four codes as the start of the unclassified table.
            deviceVariableClassification = new DeviceVariableClassification(0x40, "Temperature");

            deviceVariableClassification.AddEngineeringUnit(0x20, "°C");
            deviceVariableClassification.AddEngineeringUnit(0x21, "°F");
            deviceVariableClassification.AddEngineeringUnit(0x22, "°R");
            deviceVariableClassification.AddEngineeringUnit(0x23, "K");

            items.Add(deviceVariableClassification);

            // Pressure reuses 0x01 to 0x0E, 0x91 and 0xED to 0xEF from the unclassified table and
            // adds 0xAA to 0xB3, which appear only here.
            deviceVariableClassification = new DeviceVariableClassification(0x41, "Pressure");

            deviceVariableClassification.AddEngineeringUnit(0x01, "inches of water at 68 degrees F");
            deviceVariableClassification.AddEngineeringUnit(0x02, "inches of mercury at 0 degrees C");
            deviceVariableClassification.AddEngineeringUnit(0x03, "feet of water at 68 degrees F");
            deviceVariableClassification.AddEngineeringUnit(0x04, "millimeters of water at 68 degrees F");
            deviceVariableClassification.AddEngineeringUnit(0x05, "millimeters of mercury at 0 degrees C");
            deviceVariableClassification.AddEngineeringUnit(0x06, "pounds per square inch");
            deviceVariableClassification.AddEngineeringUnit(0x07, "bars");
            deviceVariableClassification.AddEngineeringUnit(0x08, "millibars");
            deviceVariableClassification.AddEngineeringUnit(0x09, "grams per square centimeter");
            deviceVariableClassification.AddEngineeringUnit(0x0A, "kilograms per square centimeter");
            deviceVariableClassification.AddEngineeringUnit(0x0B, "pascals");
            deviceVariableClassification.AddEngineeringUnit(0x0C, "kilopascals");
            deviceVariableClassification.AddEngineeringUnit(0x0D, "torr");
            deviceVariableClassification.AddEngineeringUnit(0x0E, "atmospheres");
            deviceVariableClassification.AddEngineeringUnit(0x91, "inches of water at 60 degrees F");
            // 0xAA has a different meaning in each classification that defines it. It is
            // "centimeters of water at 4 degrees C" under 0x41, "beer barrels per second" under
            // 0x42, "beer barrel" under 0x44, "milligrams per liter" under 0x49, "mega ohms" under
            // 0x55, "parts per thousand" under 0x5A, and "g - Gravitational Acceleration" under
            // 0x60.
            deviceVariableClassification.AddEngineeringUnit(0xAA, "centimeters of water at 4 degrees C");
            deviceVariableClassification.AddEngineeringUnit(0xAB, "meters of water at 4 degrees C");
            deviceVariableClassification.AddEngineeringUnit(0xAC, "centimeters of mercury at 0 degrees C");
            deviceVariableClassification.AddEngineeringUnit(0xAD, "pounds per square foot");
            deviceVariableClassification.AddEngineeringUnit(0xAE, "hectoPascals");
            deviceVariableClassification.AddEngineeringUnit(0xAF, "pounds per square inch absolute");
            deviceVariableClassification.AddEngineeringUnit(0xB0, "kilograms per square meter");
            deviceVariableClassification.AddEngineeringUnit(0xB1, "feet water 4 degrees C");
            deviceVariableClassification.AddEngineeringUnit(0xB2, "feet water at 60 degrees F");
            deviceVariableClassification.AddEngineeringUnit(0xB3, "meters of mercury at 0 degrees C");
            deviceVariableClassification.AddEngineeringUnit(0xED, "megapascals");
            deviceVariableClassification.AddEngineeringUnit(0xEE, "inches of water at 4 degrees C");
            deviceVariableClassification.AddEngineeringUnit(0xEF, "millimeters of water at 4 degrees C");

            items.Add(deviceVariableClassification);

            // Volumetric Flow holds every flow unit from the unclassified table plus the 0xAA to
            // 0xBE run, which is registered only under this classification.
            deviceVariableClassification = new DeviceVariableClassification(0x42, "Volumetric Flow");

            deviceVariableClassification.AddEngineeringUnit(0x0F, "cubic feet per minute");
            deviceVariableClassification.AddEngineeringUnit(0x10, "gallons per minute");
            deviceVariableClassification.AddEngineeringUnit(0x11, "liters per minute");
            deviceVariableClassification.AddEngineeringUnit(0x12, "imperial gallons per minute");
            deviceVariableClassification.AddEngineeringUnit(0x13, "cubic meter per hour");
            deviceVariableClassification.AddEngineeringUnit(0x16, "gallons per second");
            deviceVariableClassification.AddEngineeringUnit(0x17, "million gallons per day");
            deviceVariableClassification.AddEngineeringUnit(0x18, "liters per second");
            deviceVariableClassification.AddEngineeringUnit(0x19, "million liters per day");
            deviceVariableClassification.AddEngineeringUnit(0x1A, "cubic feet per second");
            deviceVariableClassification.AddEngineeringUnit(0x1B, "cubic feet per day");
            deviceVariableClassification.AddEngineeringUnit(0x1C, "cubic meters per second");
            deviceVariableClassification.AddEngineeringUnit(0x1D, "cubic meters per day");
            deviceVariableClassification.AddEngineeringUnit(0x1E, "imperial gallons per hour");
            deviceVariableClassification.AddEngineeringUnit(0x1F, "imperial gallons per day");
            deviceVariableClassification.AddEngineeringUnit(0x79, "normal cubic meter per hour");
            deviceVariableClassification.AddEngineeringUnit(0x7A, "normal liter per hour");
            deviceVariableClassification.AddEngineeringUnit(0x7B, "standard cubic feet per minute");
            deviceVariableClassification.AddEngineeringUnit(0x82, "cubic feet per hour");
            deviceVariableClassification.AddEngineeringUnit(0x83, "cubic meters per minute");
            deviceVariableClassification.AddEngineeringUnit(0x84, "barrels per second");
            deviceVariableClassification.AddEngineeringUnit(0x85, "barrels per minute");
            deviceVariableClassification.AddEngineeringUnit(0x86, "barrels per hour");
            deviceVariableClassification.AddEngineeringUnit(0x87, "barrels per day");
            deviceVariableClassification.AddEngineeringUnit(0x88, "gallons per hour");
            deviceVariableClassification.AddEngineeringUnit(0x89, "imperial gallons per second");
            deviceVariableClassification.AddEngineeringUnit(0x8A, "liters per hour");
            // 0xAA to 0xAD here are barrel-based flow units, while the same codes under Pressure
            // are water and mercury head units. This is why the lookup must be scoped by
            // classification.
            deviceVariableClassification.AddEngineeringUnit(0xAA, "beer barrels per second");
            deviceVariableClassification.AddEngineeringUnit(0xAB, "beer barrels per minute");
            deviceVariableClassification.AddEngineeringUnit(0xAC, "beer barrels per hour");
            deviceVariableClassification.AddEngineeringUnit(0xAD, "beer barrels per day");
            deviceVariableClassification.AddEngineeringUnit(0xAE, "normal liter per day");
            deviceVariableClassification.AddEngineeringUnit(0xAF, "normal liter per minute");
            deviceVariableClassification.AddEngineeringUnit(0xB0, "normal liter per second");
            deviceVariableClassification.AddEngineeringUnit(0xB1, "standard liter per day");
            deviceVariableClassification.AddEngineeringUnit(0xB2, "standard liter per hour");
            deviceVariableClassification.AddEngineeringUnit(0xB3, "standard liter per minute");
            deviceVariableClassification.AddEngineeringUnit(0xB4, "standard liter per second");
            deviceVariableClassification.AddEngineeringUnit(0xB5, "normal cubic meter per day");
            deviceVariableClassification.AddEngineeringUnit(0xB6, "normal cubic meter per minute");
            deviceVariableClassification.AddEngineeringUnit(0xB7, "normal cubic meter per second");
            deviceVariableClassification.AddEngineeringUnit(0xB8, "standard cubic feet per day");
            deviceVariableClassification.AddEngineeringUnit(0xB9, "standard cubic feet per hour");
            deviceVariableClassification.AddEngineeringUnit(0xBA, "standard cubic feet per second");
            deviceVariableClassification.AddEngineeringUnit(0xBB, "standard cubic meter per day");
            deviceVariableClassification.AddEngineeringUnit(0xBC, "standard cubic meter per hour");
            deviceVariableClassification.AddEngineeringUnit(0xBD, "standard cubic meter per minute");
            deviceVariableClassification.AddEngineeringUnit(0xBE, "standard cubic meter per second");
            deviceVariableClassification.AddEngineeringUnit(0xEB, "gallons per day");

            items.Add(deviceVariableClassification);

            // Velocity registers the same six codes as the unclassified velocity block.
            deviceVariableClassification = new DeviceVariableClassification(0x43, "Velocity");

            deviceVariableClassification.AddEngineeringUnit(0x14, "feet per second");
            deviceVariableClassification.AddEngineeringUnit(0x15, "meters per second");
            deviceVariableClassification.AddEngineeringUnit(0x72, "inches per second");
            deviceVariableClassification.AddEngineeringUnit(0x73, "inches per minute");
            deviceVariableClassification.AddEngineeringUnit(0x74, "feet per minute");
            deviceVariableClassification.AddEngineeringUnit(0x78, "meters per hour");

            items.Add(deviceVariableClassification);

            // Volume reuses the unclassified volume codes and adds 0xAA to 0xAC.
            deviceVariableClassification = new DeviceVariableClassification(0x44, "Volume");

            deviceVariableClassification.AddEngineeringUnit(0x28, "gallons");
            deviceVariableClassification.AddEngineeringUnit(0x29, "liters");
            deviceVariableClassification.AddEngineeringUnit(0x2A, "imperial gallons");
            deviceVariableClassification.AddEngineeringUnit(0x2B, "cubic meters");
            deviceVariableClassification.AddEngineeringUnit(0x2E, "barrels");
            deviceVariableClassification.AddEngineeringUnit(0x6E, "bushels");
            deviceVariableClassification.AddEngineeringUnit(0x6F, "cubic yards");
            deviceVariableClassification.AddEngineeringUnit(0x70, "cubic feet");
            deviceVariableClassification.AddEngineeringUnit(0x71, "cubic inches");
            deviceVariableClassification.AddEngineeringUnit(0x7C, "bbl liq");
            deviceVariableClassification.AddEngineeringUnit(0xA6, "normal cubic meter");
            deviceVariableClassification.AddEngineeringUnit(0xA7, "normal liter");
            deviceVariableClassification.AddEngineeringUnit(0xA8, "standard cubic feet");
            // "beer barrel" under Volume shares its code 0xAA with "beer barrels per second" under
            // Volumetric Flow. The classification passed selects which of the two is returned.
            deviceVariableClassification.AddEngineeringUnit(0xAA, "beer barrel");
            deviceVariableClassification.AddEngineeringUnit(0xAB, "standard liter");
            deviceVariableClassification.AddEngineeringUnit(0xAC, "standard cubic meter");
            deviceVariableClassification.AddEngineeringUnit(0xEC, "hectoliters");

            items.Add(deviceVariableClassification);

            // Length is the unclassified length codes plus 0x97.
            deviceVariableClassification = new DeviceVariableClassification(0x45, "Length");

            deviceVariableClassification.AddEngineeringUnit(0x2C, "feet");
            deviceVariableClassification.AddEngineeringUnit(0x2D, "meters");
            deviceVariableClassification.AddEngineeringUnit(0x2F, "inches");
            deviceVariableClassification.AddEngineeringUnit(0x30, "centimeters");
            deviceVariableClassification.AddEngineeringUnit(0x31, "millimeters");
            deviceVariableClassification.AddEngineeringUnit(0x97, "feet in sixteenths");

            items.Add(deviceVariableClassification);

            // Time uses the same four codes, 0x32 to 0x35, as the unclassified table.
            deviceVariableClassification = new DeviceVariableClassification(0x46, "Time");

            deviceVariableClassification.AddEngineeringUnit(0x32, "minutes");
            deviceVariableClassification.AddEngineeringUnit(0x33, "seconds");
            deviceVariableClassification.AddEngineeringUnit(0x34, "hours");
            deviceVariableClassification.AddEngineeringUnit(0x35, "days");

            items.Add(deviceVariableClassification);

            // Mass includes 0x7D "ounce", which is numbered outside the 0x3C to 0x41 run.
            deviceVariableClassification = new DeviceVariableClassification(0x47, "Mass");

            deviceVariableClassification.AddEngineeringUnit(0x3C, "grams");
            deviceVariableClassification.AddEngineeringUnit(0x3D, "kilograms");
            deviceVariableClassification.AddEngineeringUnit(0x3E, "metric tons");
            deviceVariableClassification.AddEngineeringUnit(0x3F, "pounds");
            deviceVariableClassification.AddEngineeringUnit(0x40, "short tons");
            deviceVariableClassification.AddEngineeringUnit(0x41, "long tons");
            deviceVariableClassification.AddEngineeringUnit(0x7D, "ounce");

            items.Add(deviceVariableClassification);

            // Mass Flow covers 0x46 to 0x58 with no gaps, the same as the unclassified block.
            deviceVariableClassification = new DeviceVariableClassification(0x48, "Mass Flow");

            deviceVariableClassification.AddEngineeringUnit(0x46, "grams per second");
            deviceVariableClassification.AddEngineeringUnit(0x47, "grams per minute");
            deviceVariableClassification.AddEngineeringUnit(0x48, "grams per hour");
            deviceVariableClassification.AddEngineeringUnit(0x49, "kilograms per second");
            deviceVariableClassification.AddEngineeringUnit(0x4A, "kilograms per minute");
            deviceVariableClassification.AddEngineeringUnit(0x4B, "kilograms per hour");
            deviceVariableClassification.AddEngineeringUnit(0x4C, "kilograms per day");
            deviceVariableClassification.AddEngineeringUnit(0x4D, "metric tons per minute");
            deviceVariableClassification.AddEngineeringUnit(0x4E, "metric tons per hour");
            deviceVariableClassification.AddEngineeringUnit(0x4F, "metric tons per day");
            deviceVariableClassification.AddEngineeringUnit(0x50, "pounds per second");
            deviceVariableClassification.AddEngineeringUnit(0x51, "pounds per minute");
            deviceVariableClassification.AddEngineeringUnit(0x52, "pounds per hour");
            deviceVariableClassification.AddEngineeringUnit(0x53, "pounds per day");
            deviceVariableClassification.AddEngineeringUnit(0x54, "short tons per minute");
            deviceVariableClassification.AddEngineeringUnit(0x55, "short tons per hour");
            deviceVariableClassification.AddEngineeringUnit(0x56, "short tons per day");
            deviceVariableClassification.AddEngineeringUnit(0x57, "long tons per hour");
            deviceVariableClassification.AddEngineeringUnit(0x58, "long tons per day");

            items.Add(deviceVariableClassification);

            // Mass Per Volume also takes 0x94 "percent consistency" and adds 0xAA "milligrams per
            // liter". The unclassified table does not define 0xAA.
            deviceVariableClassification = new DeviceVariableClassification(0x49, "Mass Per Volume");

            deviceVariableClassification.AddEngineeringUnit(0x5A, "specific gravity item");
            deviceVariableClassification.AddEngineeringUnit(0x5B, "grams per cubic centimeter");
            deviceVariableClassification.AddEngineeringUnit(0x5C, "kilograms per cubic meter");
            deviceVariableClassification.AddEngineeringUnit(0x5D, "pounds per gallon");
            deviceVariableClassification.AddEngineeringUnit(0x5E, "pounds per cubic foot");
            deviceVariableClassification.AddEngineeringUnit(0x5F, "grams per milliliter");
            deviceVariableClassification.AddEngineeringUnit(0x60, "kilograms per liter");
            deviceVariableClassification.AddEngineeringUnit(0x61, "grams per liter");
            deviceVariableClassification.AddEngineeringUnit(0x62, "pounds per cubic inch");
            deviceVariableClassification.AddEngineeringUnit(0x63, "short tons per cubic yard");
            deviceVariableClassification.AddEngineeringUnit(0x64, "degrees twaddell");
            deviceVariableClassification.AddEngineeringUnit(0x66, "degrees baume heavy");
            deviceVariableClassification.AddEngineeringUnit(0x67, "degrees baume light");
            deviceVariableClassification.AddEngineeringUnit(0x68, "degrees API");
            deviceVariableClassification.AddEngineeringUnit(0x92, "micrograms per liter");
            deviceVariableClassification.AddEngineeringUnit(0x93, "micrograms per cubic meter");
            deviceVariableClassification.AddEngineeringUnit(0x94, "percent consistency");
            deviceVariableClassification.AddEngineeringUnit(0xAA, "milligrams per liter");

            items.Add(deviceVariableClassification);

            // Viscosity holds only the two codes 0x36 and 0x37.
            deviceVariableClassification = new DeviceVariableClassification(0x4A, "Viscosity");

            deviceVariableClassification.AddEngineeringUnit(0x36, "centistokes");
            deviceVariableClassification.AddEngineeringUnit(0x37, "centipoise");

            items.Add(deviceVariableClassification);

            // Angular Velocity codes 0x75 to 0x77 sit between Velocity codes 0x74 and 0x78 but
            // belong to this classification.
            deviceVariableClassification = new DeviceVariableClassification(0x4B, "Angular Velocity");

            deviceVariableClassification.AddEngineeringUnit(0x75, "degrees per second");
            deviceVariableClassification.AddEngineeringUnit(0x76, "revolutions per second");
            deviceVariableClassification.AddEngineeringUnit(0x77, "revolutions per minute");

            items.Add(deviceVariableClassification);

            // Area is registered with no units. A lookup under 0x4C finds the classification but
            // no unit inside it, so it can only end at the "?" fallback.
            deviceVariableClassification = new DeviceVariableClassification(0x4C, "Area");

            // Area is still added, so a lookup under 0x4C reaches the unit step rather than
            // failing at the classification step; both paths return the same "?".
            items.Add(deviceVariableClassification);

            // Energy (Work) registers seven codes, all of which also appear in the unclassified
            // table.
            deviceVariableClassification = new DeviceVariableClassification(0x4D, "Energy (Work)");

            deviceVariableClassification.AddEngineeringUnit(0x45, "newton meter");
            deviceVariableClassification.AddEngineeringUnit(0x59, "deka therm");
            deviceVariableClassification.AddEngineeringUnit(0x7E, "foot pound force");
            deviceVariableClassification.AddEngineeringUnit(0x80, "kilo watt hour");
            deviceVariableClassification.AddEngineeringUnit(0xA2, "mega calorie");
            deviceVariableClassification.AddEngineeringUnit(0xA4, "mega joule");
            deviceVariableClassification.AddEngineeringUnit(0xA5, "british thermal unit");

            items.Add(deviceVariableClassification);

            // Force has a single unit, 0x44.
            deviceVariableClassification = new DeviceVariableClassification(0x4E, "Force");

            deviceVariableClassification.AddEngineeringUnit(0x44, "newton");

            items.Add(deviceVariableClassification);

            // Power mixes codes from two ranges, 0x7F and 0x81 together with 0x8C to 0x8E.
            deviceVariableClassification = new DeviceVariableClassification(0x4F, "Power");

            deviceVariableClassification.AddEngineeringUnit(0x7F, "kilo watt");
            deviceVariableClassification.AddEngineeringUnit(0x81, "horsepower");
            deviceVariableClassification.AddEngineeringUnit(0x8C, "mega calorie per hour");
            deviceVariableClassification.AddEngineeringUnit(0x8D, "mega joule per hour");
            deviceVariableClassification.AddEngineeringUnit(0x8E, "british thermal unit per hour");

            items.Add(deviceVariableClassification);

            // Frequency has a single unit, 0x26.
            deviceVariableClassification = new DeviceVariableClassification(0x50, "Frequency");

            deviceVariableClassification.AddEngineeringUnit(0x26, "hertz");

            items.Add(deviceVariableClassification);

            // Analytical reuses 0x39, 0x3B, 0x96, 0xA0 and 0xA1 from the unclassified table.
            deviceVariableClassification = new DeviceVariableClassification(0x51, "Analytical");

            deviceVariableClassification.AddEngineeringUnit(0x39, "percent");
            deviceVariableClassification.AddEngineeringUnit(0x3B, "pH");
            deviceVariableClassification.AddEngineeringUnit(0x96, "percent steam quality");
            deviceVariableClassification.AddEngineeringUnit(0xA0, "percent plato");
            deviceVariableClassification.AddEngineeringUnit(0xA1, "percent lower explosion level");

            items.Add(deviceVariableClassification);

            // Capacitance has a single unit, 0x99.
            deviceVariableClassification = new DeviceVariableClassification(0x52, "Capacitance");

            deviceVariableClassification.AddEngineeringUnit(0x99, "picofarads");

            items.Add(deviceVariableClassification);

            // Emf registers 0x24 and 0x3A; the unclassified table lists these under the same
            // names.
            deviceVariableClassification = new DeviceVariableClassification(0x53, "Emf");

            deviceVariableClassification.AddEngineeringUnit(0x24, "millivolts");
            deviceVariableClassification.AddEngineeringUnit(0x3A, "volts");

            items.Add(deviceVariableClassification);

            // Current has a single unit, 0x27.
            deviceVariableClassification = new DeviceVariableClassification(0x54, "Current");

            deviceVariableClassification.AddEngineeringUnit(0x27, "milliamperes");

            items.Add(deviceVariableClassification);

            // Resistance adds the 0xAA to 0xAD codes, which exist only under this classification.
            deviceVariableClassification = new DeviceVariableClassification(0x55, "Resistance");

            deviceVariableClassification.AddEngineeringUnit(0x25, "ohms");
            // Under this classification the description for 0xA3 is "kilo ohms", unlike the
            // "kohms" text that the unclassified table returns for the same code.
            deviceVariableClassification.AddEngineeringUnit(0xA3, "kilo ohms");
            deviceVariableClassification.AddEngineeringUnit(0xAA, "mega ohms");
            deviceVariableClassification.AddEngineeringUnit(0xAB, "Ohm cm");
            deviceVariableClassification.AddEngineeringUnit(0xAC, "KOhm cm");
            deviceVariableClassification.AddEngineeringUnit(0xAD, "MOhm cm");

            items.Add(deviceVariableClassification);

            // Angle registers 0x8F and 0x90.
            deviceVariableClassification = new DeviceVariableClassification(0x56, "Angle");

            deviceVariableClassification.AddEngineeringUnit(0x8F, "degrees");
            deviceVariableClassification.AddEngineeringUnit(0x90, "radian");

            items.Add(deviceVariableClassification);

            // Conductance registers 0x38, 0x42 and 0x43.
            deviceVariableClassification = new DeviceVariableClassification(0x57, "Conductance");

            deviceVariableClassification.AddEngineeringUnit(0x38, "microsiemens");
            deviceVariableClassification.AddEngineeringUnit(0x42, "milli siemens per centimeter");
            deviceVariableClassification.AddEngineeringUnit(0x43, "micro siemens per centimeter");

            items.Add(deviceVariableClassification);

            // Volume Per Volume registers 0x95, 0x9A and 0x9B.
            deviceVariableClassification = new DeviceVariableClassification(0x58, "Volume Per Volume");

            deviceVariableClassification.AddEngineeringUnit(0x95, "volume percent");
            deviceVariableClassification.AddEngineeringUnit(0x9A, "milliliters per liter");
            deviceVariableClassification.AddEngineeringUnit(0x9B, "microliters per liter");

            items.Add(deviceVariableClassification);

            // Volume Per Mass registers 0x6B and 0x98.
            deviceVariableClassification = new DeviceVariableClassification(0x59, "Volume Per Mass");

            deviceVariableClassification.AddEngineeringUnit(0x6B, "degrees balling");
            deviceVariableClassification.AddEngineeringUnit(0x98, "cubic feet per pound");

            items.Add(deviceVariableClassification);

            // Concentration takes 0x65 and 0x69 to 0x6D except 0x6B, which is registered under
            // Volume Per Mass, plus 0x8B, 0xA9 and the new 0xAA.
            deviceVariableClassification = new DeviceVariableClassification(0x5A, "Concentration");

            deviceVariableClassification.AddEngineeringUnit(0x65, "degrees brix");
            deviceVariableClassification.AddEngineeringUnit(0x69, "percent solids per weight");
            deviceVariableClassification.AddEngineeringUnit(0x6A, "percent solids per volume");
            deviceVariableClassification.AddEngineeringUnit(0x6C, "proof per volume");
            deviceVariableClassification.AddEngineeringUnit(0x6D, "proof per mass");
            deviceVariableClassification.AddEngineeringUnit(0x8B, "parts per million");
            deviceVariableClassification.AddEngineeringUnit(0xA9, "parts per billion");
            deviceVariableClassification.AddEngineeringUnit(0xAA, "parts per thousand");

            items.Add(deviceVariableClassification);

            // Classification codes jump from 0x5A to 0x60 here. No classification is registered
            // for 0x5B to 0x5F, so those codes exercise the path where the collection yields no
            // classification.
            deviceVariableClassification = new DeviceVariableClassification(0x60, "Acceleration");

            // Every unit in Acceleration uses the 0xAA to 0xAC range. None of these codes resolves
            // through the one-argument overload.
            deviceVariableClassification.AddEngineeringUnit(0xAA, "g - Gravitational Acceleration");
            deviceVariableClassification.AddEngineeringUnit(0xAB, "feet per second squared");
            deviceVariableClassification.AddEngineeringUnit(0xAC, "meter per second squared");

            // This is the last classification added. After this line the table holds 27
            // classifications, from 0x00 through 0x60.
            items.Add(deviceVariableClassification);

        }

        /// <summary>
        /// Searches only classification 0x00, the merged table. Codes such as 0xAA to 0xBE are not
        /// registered there, so they do not resolve to any of the meanings given them under the
        /// specific classifications. Callers that know the classification should use the
        /// two-argument overload.
        /// </summary>
        public static string GetEngineeringUnitDescription(byte engineeringUnitCode)
        {
            // The literal 0 is the classification code 0x00, not a position in the collection.
            return GetEngineeringUnitDescription(engineeringUnitCode, 0);
        }

        /// <summary>
        /// Takes the unit code first and the classification code second. Both are bytes, so
        /// swapping them still compiles but searches the wrong table. For example, (0x20, 0x40) is
        /// meant to give "°C" under Temperature.
        /// </summary>
        public static string GetEngineeringUnitDescription(byte engineeringUnitCode, byte deviceVariableClassificationCode)
        {
            DeviceVariableClassification deviceVariableClassification;
            EngineeringUnit engineeringUnit;

            // The classification code byte is passed straight to the collection's indexer. The
            // null check that follows covers a code for which that indexer yields no
            // classification, such as 0x5B.
            deviceVariableClassification = items[deviceVariableClassificationCode];

            // Skips the unit lookup when no classification was found, so the method falls through
            // to the default instead of dereferencing null.
            if (deviceVariableClassification != null)
            {

                // The unit code is looked up only inside the chosen classification. The same code
                // in another classification is never consulted, so (0xAA, 0x41) and (0xAA, 0x42)
                // are meant to give different descriptions.
                engineeringUnit = deviceVariableClassification.GetEngineeringUnit(engineeringUnitCode);

                // A missing unit, for example any code under Area (0x4C), takes the same fallback
                // as a missing classification.
                if (engineeringUnit != null)
                {

                    // Returns the description text exactly as registered in Initialize, so its
                    // spelling depends on the classification, as with 0xA3 "kohms" versus "kilo
                    // ohms".
                    return engineeringUnit.Description;
                }
            }

            // Reached whenever either lookup comes back null. It is the same "?" in both cases, so
            // callers see one marker for any unresolved pair of codes.
            return DefaultEngineeringUnitDescription;
        }

    }
}
