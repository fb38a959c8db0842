/*
 * Holds a fixed catalogue of ProOffice entity descriptors and exposes it through one static list.
 * Each entry pairs a German and an English group label with a German and an English object label,
 * an FnParameter string and a relative logo path. Entries of one group repeat the same group
 * labels and mostly the same logo, so a group label cannot identify an entry. Object labels also
 * recur across groups, as "Defect", "Measure" and "Construction" do. In the list as written,
 * FnParameter is the only field whose value differs in every entry.
 */
using System.Collections.Generic;

namespace Ixvetia.Standalone.Component.IntegrationWizard.Model
{
    /// <summary>
    /// Being static, the class cannot be instantiated, so Entities is the single list shared by
    /// every caller in the process. Code that needs one particular entry has to match on
    /// FnParameter. Matching on EntityEN or EntityObjectEN can hit several entries, for example
    /// "Building management" or "Defect".
    /// </summary>
    public static class DefinedProOfficeEntity
    {
        /// <summary>
        /// The getter-only static property fixes which list instance is returned, but the list
        /// itself stays mutable. An Add or Remove through it changes what every later reader sees,
        /// because all callers share the one instance. The initializer runs once, when the type is
        /// first used. Enumeration follows insertion order: entries are grouped by the
        /// namespace-like prefix of FnParameter (Bmm, then GeoMan.Areas through GeoMan.Water).
        /// After those come the contact, key, fleet and reservation entries. A new entry keeps that
        /// place in the order only if it is inserted at the matching position.
        /// </summary>
        public static List<ProOfficeEntity> Entities { get; } = new List<ProOfficeEntity>
        {
            new ProOfficeEntity
            {
                // Each initializer sets all six properties; EntityDE and EntityObjectDE carry
                // German text with umlauts such as "Gerät", so the source file's encoding must
                // preserve them. LogoUrl values are relative paths with no leading slash. Most lie
                // under pub/images/extapp/proOffice/, while the service desk entry points directly
                // to pub/images/extapp/. Within the "Grün und Spielplatz" group, the playground
                // inventory entry uses green_inventory.png rather than the group's shared logo.
                // FnParameter mostly starts with "GeoMan.", but this first entry uses "Bmm." and
                // the contact entry uses "dotNetBF.".
                EntityDE = "Instandhaltung",
                EntityEN = "Maintenance",
                EntityObjectDE = "Gerät",
                EntityObjectEN = "Device",
                FnParameter = "Bmm.Obj.Device",
                LogoUrl = "pub/images/extapp/proOffice/maintenance.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Flexible Objekte",
                EntityEN = "Flexible objects",
                EntityObjectDE = "Flexibles Objekt",
                EntityObjectEN = "Flexible object",
                FnParameter = "GeoMan.Areas.Area",
                LogoUrl = "pub/images/extapp/proOffice/mobile_objetcs.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "GDB",
                EntityEN = "Land-register database",
                EntityObjectDE = "Grundstück",
                EntityObjectEN = "Property",
                FnParameter = "GeoMan.Cadaster.LandParcel",
                LogoUrl = "pub/images/extapp/proOffice/land_register.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "GDB",
                EntityEN = "Land-register database",
                EntityObjectDE = "Eigentümer",
                EntityObjectEN = "Owner",
                FnParameter = "GeoMan.Cadaster.Owner",
                LogoUrl = "pub/images/extapp/proOffice/land_register.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Friedhofsverwaltung",
                EntityEN = "Cemetery management",
                EntityObjectDE = "Grab",
                EntityObjectEN = "Grave",
                FnParameter = "GeoMan.Cemetery.Grave",
                LogoUrl = "pub/images/extapp/proOffice/cemetery_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Friedhofsverwaltung",
                EntityEN = "Cemetery management",
                EntityObjectDE = "Grabstelle",
                EntityObjectEN = "Grave plot",
                FnParameter = "GeoMan.Cemetery.Place",
                LogoUrl = "pub/images/extapp/proOffice/cemetery_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Vertragsverwaltung",
                EntityEN = "Contract management",
                EntityObjectDE = "Vertrag",
                EntityObjectEN = "Contract",
                FnParameter = "GeoMan.Contracts.Contract",
                LogoUrl = "pub/images/extapp/proOffice/contract_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Objektverwaltung",
                EntityEN = "Building management",
                EntityObjectDE = "Gebäude",
                EntityObjectEN = "Building",
                FnParameter = "GeoMan.Facility.BuildingData",
                LogoUrl = "pub/images/extapp/proOffice/building_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Objektverwaltung",
                EntityEN = "Building management",
                EntityObjectDE = "Bauabschnitt",
                EntityObjectEN = "Construction stage",
                FnParameter = "GeoMan.Facility.ConstructionstageData",
                LogoUrl = "pub/images/extapp/proOffice/building_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Objektverwaltung",
                EntityEN = "Building management",
                EntityObjectDE = "Tür/Tor",
                EntityObjectEN = "Door/Gate",
                FnParameter = "GeoMan.Facility.DoorData",
                LogoUrl = "pub/images/extapp/proOffice/building_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Objektverwaltung",
                EntityEN = "Building management",
                EntityObjectDE = "Geschoss",
                EntityObjectEN = "Floor",
                FnParameter = "GeoMan.Facility.FloorData",
                LogoUrl = "pub/images/extapp/proOffice/building_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Objektverwaltung",
                EntityEN = "Building management",
                EntityObjectDE = "Liegenschaft",
                EntityObjectEN = "Real estate",
                FnParameter = "GeoMan.Facility.RealestateData",
                LogoUrl = "pub/images/extapp/proOffice/building_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Objektverwaltung",
                EntityEN = "Building management",
                EntityObjectDE = "Raum",
                EntityObjectEN = "Room",
                FnParameter = "GeoMan.Facility.RoomData",
                LogoUrl = "pub/images/extapp/proOffice/building_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Objektverwaltung",
                EntityEN = "Building management",
                EntityObjectDE = "Fenster",
                EntityObjectEN = "Window",
                FnParameter = "GeoMan.Facility.WindowData",
                LogoUrl = "pub/images/extapp/proOffice/building_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Grün und Spielplatz",
                EntityEN = "Green area and playground management",
                EntityObjectDE = "Pflegebezirk",
                EntityObjectEN = "Maintenance county",
                FnParameter = "GeoMan.Green.CareDistrict",
                LogoUrl = "pub/images/extapp/proOffice/green_area_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Grün und Spielplatz",
                EntityEN = "Green area and playground management",
                EntityObjectDE = "Teilfläche",
                EntityObjectEN = "Sub area",
                FnParameter = "GeoMan.Green.GreenArea",
                LogoUrl = "pub/images/extapp/proOffice/green_area_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Grün und Spielplatz",
                EntityEN = "Green area and playground management",
                EntityObjectDE = "Mangel",
                EntityObjectEN = "Defect",
                FnParameter = "GeoMan.Green.GreenFaultNote",
                LogoUrl = "pub/images/extapp/proOffice/green_area_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Grün und Spielplatz",
                EntityEN = "Green area and playground management",
                EntityObjectDE = "Spielplatz Inventar",
                EntityObjectEN = "Playground inventory",
                FnParameter = "GeoMan.Green.GreenInventory",
                LogoUrl = "pub/images/extapp/proOffice/green_inventory.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Grün und Spielplatz",
                EntityEN = "Green area and playground management",
                EntityObjectDE = "Maßnahme",
                EntityObjectEN = "Measure",
                FnParameter = "GeoMan.Green.GreenOrder",
                LogoUrl = "pub/images/extapp/proOffice/green_area_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Grün und Spielplatz",
                EntityEN = "Green area and playground management",
                EntityObjectDE = "Grünanlage",
                EntityObjectEN = "Green area",
                FnParameter = "GeoMan.Green.GreenSpace",
                LogoUrl = "pub/images/extapp/proOffice/green_area_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Grün und Spielplatz",
                EntityEN = "Green area and playground management",
                EntityObjectDE = "Bepflanzung",
                EntityObjectEN = "Planting",
                FnParameter = "GeoMan.Green.Planting",
                LogoUrl = "pub/images/extapp/proOffice/green_area_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Grün und Spielplatz",
                EntityEN = "Green area and playground management",
                EntityObjectDE = "Pflegebereich",
                EntityObjectEN = "Maintenance area",
                FnParameter = "GeoMan.Green.Project",
                LogoUrl = "pub/images/extapp/proOffice/green_area_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Inventarverwaltung",
                EntityEN = "Inventory management",
                EntityObjectDE = "Inventar",
                EntityObjectEN = "Inventory",
                FnParameter = "GeoMan.Inventories.Inventory",
                LogoUrl = "pub/images/extapp/proOffice/inventory_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Inventarverwaltung",
                EntityEN = "Inventory management",
                EntityObjectDE = "Mangel",
                EntityObjectEN = "Defect",
                FnParameter = "GeoMan.Inventories.InventoryFaultNote",
                LogoUrl = "pub/images/extapp/proOffice/inventory_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Inventarverwaltung",
                EntityEN = "Inventory management",
                EntityObjectDE = "Maßnahme",
                EntityObjectEN = "Measure",
                FnParameter = "GeoMan.Inventories.InventoryOrder",
                LogoUrl = "pub/images/extapp/proOffice/inventory_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Flurstücksverwaltung (DE) / Grundstücksverwaltung (Ö)",
                EntityEN = "Land parcel management",
                EntityObjectDE = "Flurstück (DE) / Grundstück (Ö)",
                EntityObjectEN = "Land parcel / Property",
                FnParameter = "GeoMan.LandParcel.LandParcel",
                LogoUrl = "pub/images/extapp/proOffice/parcel_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Flurstücksverwaltung (DE) / Grundstücksverwaltung (Ö)",
                EntityEN = "Land parcel management",
                EntityObjectDE = "Grundbuchseinlage",
                EntityObjectEN = "Land register entry",
                FnParameter = "GeoMan.LandParcel.RegisterSheet",
                LogoUrl = "pub/images/extapp/proOffice/parcel_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "ALKIS.buch",
                EntityEN = "ALKIS.book",
                EntityObjectDE = "Flurstück",
                EntityObjectEN = "Land parcel",
                FnParameter = "GeoMan.LandRegister.LandParcel",
                LogoUrl = "pub/images/extapp/proOffice/land_register.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Außenbeleuchtung",
                EntityEN = "Lighting cadastre",
                EntityObjectDE = "Verbindungspunkt",
                EntityObjectEN = "Juncture",
                FnParameter = "GeoMan.Lighting.Connection",
                LogoUrl = "pub/images/extapp/proOffice/exterior_lighting.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Außenbeleuchtung",
                EntityEN = "Lighting cadastre",
                EntityObjectDE = "Verteiler",
                EntityObjectEN = "Distribution",
                FnParameter = "GeoMan.Lighting.Distribution",
                LogoUrl = "pub/images/extapp/proOffice/exterior_lighting.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Außenbeleuchtung",
                EntityEN = "Lighting cadastre",
                EntityObjectDE = "Unterbrechung",
                EntityObjectEN = "Interruption",
                FnParameter = "GeoMan.Lighting.Interrupt",
                LogoUrl = "pub/images/extapp/proOffice/exterior_lighting.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Außenbeleuchtung",
                EntityEN = "Lighting cadastre",
                EntityObjectDE = "Lichtpunkt",
                EntityObjectEN = "Light point",
                FnParameter = "GeoMan.Lighting.Lamp",
                LogoUrl = "pub/images/extapp/proOffice/exterior_lighting.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Außenbeleuchtung",
                EntityEN = "Lighting cadastre",
                EntityObjectDE = "Beleuchtungsanlage",
                EntityObjectEN = "Lightning system",
                FnParameter = "GeoMan.Lighting.LightingSystem",
                LogoUrl = "pub/images/extapp/proOffice/exterior_lighting.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Außenbeleuchtung",
                EntityEN = "Lighting cadastre",
                EntityObjectDE = "Strang",
                EntityObjectEN = "Line",
                FnParameter = "GeoMan.Lighting.Port",
                LogoUrl = "pub/images/extapp/proOffice/exterior_lighting.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Energiemanagement",
                EntityEN = "Energy management",
                EntityObjectDE = "Zählpunkt",
                EntityObjectEN = "Metering point",
                FnParameter = "GeoMan.Metering.MeteringPoint",
                LogoUrl = "pub/images/extapp/proOffice/energy_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Gebührensplitting",
                EntityEN = "Fee splitting",
                EntityObjectDE = "Anschlussobjekt",
                EntityObjectEN = "Connection object",
                FnParameter = "GeoMan.SealingRegister.ConnectionObject",
                LogoUrl = "pub/images/extapp/proOffice/sealing_register.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Gebührensplitting",
                EntityEN = "Fee splitting",
                EntityObjectDE = "Wirtschaftliche Einheit",
                EntityObjectEN = "Economy unit",
                FnParameter = "GeoMan.SealingRegister.EconomyUnit",
                LogoUrl = "pub/images/extapp/proOffice/sealing_register.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Gebührensplitting",
                EntityEN = "Fee splitting",
                EntityObjectDE = "Flurstück/Grundstück",
                EntityObjectEN = "Land parcel / Property",
                FnParameter = "GeoMan.SealingRegister.LandParcel",
                LogoUrl = "pub/images/extapp/proOffice/sealing_register.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Gebührensplitting",
                EntityEN = "Fee splitting",
                EntityObjectDE = "Abrechnungseinheit",
                EntityObjectEN = "Accounting unit",
                FnParameter = "GeoMan.SealingRegister.Notification",
                LogoUrl = "pub/images/extapp/proOffice/sealing_register.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Gebührensplitting",
                EntityEN = "Fee splitting",
                EntityObjectDE = "Gebührenfläche",
                EntityObjectEN = "Fee area",
                FnParameter = "GeoMan.SealingRegister.SewageArea",
                LogoUrl = "pub/images/extapp/proOffice/sealing_register.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Gebührensplitting",
                EntityEN = "Fee splitting",
                EntityObjectDE = "Straße",
                EntityObjectEN = "Street",
                FnParameter = "GeoMan.SealingRegister.Street",
                LogoUrl = "pub/images/extapp/proOffice/sealing_register.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Gebührensplitting",
                EntityEN = "Fee splitting",
                EntityObjectDE = "Straßenknoten",
                EntityObjectEN = "Street node",
                FnParameter = "GeoMan.SealingRegister.StreetNode",
                LogoUrl = "pub/images/extapp/proOffice/sealing_register.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Gebührensplitting",
                EntityEN = "Fee splitting",
                EntityObjectDE = "Straßenabschnitt",
                EntityObjectEN = "Street section",
                FnParameter = "GeoMan.SealingRegister.StreetSection",
                LogoUrl = "pub/images/extapp/proOffice/sealing_register.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Service Desk",
                EntityEN = "Service desk",
                EntityObjectDE = "Meldung",
                EntityObjectEN = "Ticket",
                FnParameter = "GeoMan.ServiceDesk.Ticket",
                LogoUrl = "pub/images/extapp/service_desk.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Wartungsbuch Abwasser",
                EntityEN = "Maintenance log waste water",
                EntityObjectDE = "Gerinne",
                EntityObjectEN = "Channel",
                FnParameter = "GeoMan.Sewerage.Channel",
                LogoUrl = "pub/images/extapp/proOffice/wastewater_maintenance.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Wartungsbuch Abwasser",
                EntityEN = "Maintenance log waste water",
                EntityObjectDE = "Haltung",
                EntityObjectEN = "Section of sewer",
                FnParameter = "GeoMan.Sewerage.Deportment",
                LogoUrl = "pub/images/extapp/proOffice/wastewater_maintenance.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Wartungsbuch Abwasser",
                EntityEN = "Maintenance log waste water",
                EntityObjectDE = "Leitung",
                EntityObjectEN = "Pipe",
                FnParameter = "GeoMan.Sewerage.Pipeline",
                LogoUrl = "pub/images/extapp/proOffice/wastewater_maintenance.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Wartungsbuch Abwasser",
                EntityEN = "Maintenance log waste water",
                EntityObjectDE = "Anlagenteil",
                EntityObjectEN = "Plant part",
                FnParameter = "GeoMan.Sewerage.PlantPart",
                LogoUrl = "pub/images/extapp/proOffice/wastewater_maintenance.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Wartungsbuch Abwasser",
                EntityEN = "Maintenance log waste water",
                EntityObjectDE = "Rinne",
                EntityObjectEN = "Gutter",
                FnParameter = "GeoMan.Sewerage.Runnel",
                LogoUrl = "pub/images/extapp/proOffice/wastewater_maintenance.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Wartungsbuch Abwasser",
                EntityEN = "Maintenance log waste water",
                EntityObjectDE = "Kleinkläranlage",
                EntityObjectEN = "Small sewage treatment plant",
                FnParameter = "GeoMan.Sewerage.SewageWorks",
                LogoUrl = "pub/images/extapp/proOffice/wastewater_maintenance.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Wartungsbuch Abwasser",
                EntityEN = "Maintenance log waste water",
                EntityObjectDE = "ABA",
                EntityObjectEN = "Waste water treatment plant",
                FnParameter = "GeoMan.Sewerage.SewerageSystem",
                LogoUrl = "pub/images/extapp/proOffice/wastewater_maintenance.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Wartungsbuch Abwasser",
                EntityEN = "Maintenance log waste water",
                EntityObjectDE = "Schacht",
                EntityObjectEN = "Shaft",
                FnParameter = "GeoMan.Sewerage.Shaft",
                LogoUrl = "pub/images/extapp/proOffice/wastewater_maintenance.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Wartungsbuch Abwasser",
                EntityEN = "Maintenance log waste water",
                EntityObjectDE = "Bauwerk",
                EntityObjectEN = "Construction",
                FnParameter = "GeoMan.Sewerage.SpecialStructure",
                LogoUrl = "pub/images/extapp/proOffice/wastewater_maintenance.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Wildbach",
                EntityEN = "Torrent",
                EntityObjectDE = "Übelstand",
                EntityObjectEN = "Unsatisfactory state",
                FnParameter = "GeoMan.Torrents.InspectionFaultNote",
                LogoUrl = "pub/images/extapp/proOffice/torrent.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Wildbach",
                EntityEN = "Torrent",
                EntityObjectDE = "Begehungsabschnitt",
                EntityObjectEN = "Inspection section",
                FnParameter = "GeoMan.Torrents.InspectionSection",
                LogoUrl = "pub/images/extapp/proOffice/torrent.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Wildbach",
                EntityEN = "Torrent",
                EntityObjectDE = "Bauwerk",
                EntityObjectEN = "Construction",
                FnParameter = "GeoMan.Torrents.Structure",
                LogoUrl = "pub/images/extapp/proOffice/torrent.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Wildbach",
                EntityEN = "Torrent",
                EntityObjectDE = "Bauwerksmangel",
                EntityObjectEN = "Construction defect",
                FnParameter = "GeoMan.Torrents.StructureFaultNote",
                LogoUrl = "pub/images/extapp/proOffice/torrent.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Wildbach",
                EntityEN = "Torrent",
                EntityObjectDE = "Wildbach",
                EntityObjectEN = "Torrent",
                FnParameter = "GeoMan.Torrents.Torrent",
                LogoUrl = "pub/images/extapp/proOffice/torrent.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Baumkataster",
                EntityEN = "Tree cadastre",
                EntityObjectDE = "Mangel",
                EntityObjectEN = "Defect",
                FnParameter = "GeoMan.Tree.Damage.TreeFaultNote",
                LogoUrl = "pub/images/extapp/proOffice/tree_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Baumkataster",
                EntityEN = "Tree cadastre",
                EntityObjectDE = "Baum",
                EntityObjectEN = "Tree",
                FnParameter = "GeoMan.Tree.Tree",
                LogoUrl = "pub/images/extapp/proOffice/tree_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Baumkataster",
                EntityEN = "Tree cadastre",
                EntityObjectDE = "Baumbestand",
                EntityObjectEN = "Tree population",
                FnParameter = "GeoMan.Tree.TreeGroup",
                LogoUrl = "pub/images/extapp/proOffice/tree_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Baumkataster",
                EntityEN = "Tree cadastre",
                EntityObjectDE = "Maßnahme",
                EntityObjectEN = "Measure",
                FnParameter = "GeoMan.Tree.TreeOrder",
                LogoUrl = "pub/images/extapp/proOffice/tree_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Wartungsbuch Wasser",
                EntityEN = "Maintenance log water",
                EntityObjectDE = "Einbauteil",
                EntityObjectEN = "Assembly part",
                FnParameter = "GeoMan.Water.AssemblyPart",
                LogoUrl = "pub/images/extapp/proOffice/water_maintenance.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Wartungsbuch Wasser",
                EntityEN = "Maintenance log water",
                EntityObjectDE = "Hausanschluss",
                EntityObjectEN = "Household connection",
                FnParameter = "GeoMan.Water.Branch",
                LogoUrl = "pub/images/extapp/proOffice/water_maintenance.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Wartungsbuch Wasser",
                EntityEN = "Maintenance log water",
                EntityObjectDE = "Bauwerk",
                EntityObjectEN = "Construction",
                FnParameter = "GeoMan.Water.Construction",
                LogoUrl = "pub/images/extapp/proOffice/water_maintenance.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Wartungsbuch Wasser",
                EntityEN = "Maintenance log water",
                EntityObjectDE = "Armatur",
                EntityObjectEN = "Valve",
                FnParameter = "GeoMan.Water.Feeder",
                LogoUrl = "pub/images/extapp/proOffice/water_maintenance.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Wartungsbuch Wasser",
                EntityEN = "Maintenance log water",
                EntityObjectDE = "Hydrant",
                EntityObjectEN = "Hydrant",
                FnParameter = "GeoMan.Water.Hydrant",
                LogoUrl = "pub/images/extapp/proOffice/water_maintenance.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Wartungsbuch Wasser",
                EntityEN = "Maintenance log water",
                EntityObjectDE = "Leitung",
                EntityObjectEN = "Line",
                FnParameter = "GeoMan.Water.Line",
                LogoUrl = "pub/images/extapp/proOffice/water_maintenance.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Wartungsbuch Wasser",
                EntityEN = "Maintenance log water",
                EntityObjectDE = "Wassergewinnungsstelle",
                EntityObjectEN = "Water extraction source",
                FnParameter = "GeoMan.Water.Source",
                LogoUrl = "pub/images/extapp/proOffice/water_maintenance.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Wartungsbuch Wasser",
                EntityEN = "Maintenance log water",
                EntityObjectDE = "Gebiet",
                EntityObjectEN = "Area",
                FnParameter = "GeoMan.Water.WaterArea",
                LogoUrl = "pub/images/extapp/proOffice/water_maintenance.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Wartungsbuch Wasser",
                EntityEN = "Maintenance log water",
                EntityObjectDE = "WVA",
                EntityObjectEN = "Water supply plant",
                FnParameter = "GeoMan.Water.WaterSystem",
                LogoUrl = "pub/images/extapp/proOffice/water_maintenance.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Kontaktverwaltung",
                EntityEN = "Contact management",
                EntityObjectDE = "Firmen / Kontakte / Mitarbeiter",
                EntityObjectEN = "Companies / Contacts / Employees",
                FnParameter = "dotNetBF.Modules.Org.Person",
                LogoUrl = "pub/images/extapp/proOffice/contacts.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Schlüsselverwaltung",
                EntityEN = "Key management",
                EntityObjectDE = "Schlüssel",
                EntityObjectEN = "Key",
                FnParameter = "GeoMan.Keys.Key",
                LogoUrl = "pub/images/extapp/proOffice/key_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Fuhrparkverwaltung",
                EntityEN = "Fleet management",
                EntityObjectDE = "KFZ",
                EntityObjectEN = "Motor vehicle",
                FnParameter = "GeoMan.Fleet.MotorVehicle",
                LogoUrl = "pub/images/extapp/proOffice/fleet_management.png"
            },
            new ProOfficeEntity
            {
                EntityDE = "Reservierung",
                EntityEN = "Reservation",
                EntityObjectDE = "Reservierung",
                EntityObjectEN = "Reservation",
                FnParameter = "GeoMan.Reservation.Reservation",
                LogoUrl = "pub/images/extapp/proOffice/booking.png"
            }
        };
    }
}
