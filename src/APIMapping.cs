/*
 * Defines the JSON shapes exchanged with the remote REST API, read and written with
 * Newtonsoft.Json. Most responses share one envelope: a Result payload (a single object or a list)
 * beside ResponseCode, Status and Error, and list responses add TotalRecords. Almost every value
 * is typed string, so numbers and flags arrive as text and callers parse them as needed. The few
 * int and DateTime members are stricter: a JSON null or an unparseable value there makes the whole
 * deserialization throw. Empty classes accept any object and keep nothing, because Newtonsoft
 * ignores unknown members by default.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.AccessControl;
using System.Security.Permissions;
using Newtonsoft.Json.Serialization;

namespace VSAOrgCFieldToMach
{
    /// <summary>
    /// Container only: every type is nested here, so callers write APIMapping.X, and the class
    /// holds no state of its own.
    /// </summary>
    class APIMapping
    {
        /// <summary>
        /// Envelope for a paged agent list; TotalRecords is kept as text, so any arithmetic on it
        /// needs a parse first.
        /// </summary>
        public class GetAgentsRootObject
        {
            public string TotalRecords { get; set; }
            /// <summary>
            /// Null when the response has no Result member; an empty JSON array gives an empty list
            /// instead.
            /// </summary>
            public List<GetAgentsResult> Result { get; set; }
            public string ResponseCode { get; set; }
            /// <summary>
            /// Status is free text; GetCustomFieldValue tests the matching custom-field envelope
            /// with Contains("OK") rather than equality.
            /// </summary>
            public string Status { get; set; }
            public string Error { get; set; }
        }
        /// <summary>
        /// One agent record in which every member is a string, including Online, RamMBytes,
        /// CpuCount and the check-in and reboot times, so parsing is left to whoever consumes them.
        /// </summary>
        public class GetAgentsResult
        {
            public string AgentId { get; set; }
            public string AgentName { get; set; }
            public string Online { get; set; }
            public string OSType { get; set; }
            public string OSInfo { get; set; }
            public string OrgId { get; set; }
            public string MachineGroupId { get; set; }
            public string MachineGroup { get; set; }
            public string ComputerName { get; set; }
            public string IPv6Address { get; set; }
            public string IPAddress { get; set; }
            public string OperatingSystem { get; set; }
            public string OSVersion { get; set; }
            public string LastLoggedInUser { get; set; }
            public string LastRebootTime { get; set; }
            public string LastCheckInTime { get; set; }
            public string Country { get; set; }
            public string CurrentUser { get; set; }
            public string Contact { get; set; }
            public string TimeZone { get; set; }
            public string RamMBytes { get; set; }
            public string CpuCount { get; set; }
            public string CpuSpeed { get; set; }
            public string CpuType { get; set; }
            public string DomainWorkgroup { get; set; }
            public string AgentFlags { get; set; }
            public string AgentVersion { get; set; }
            public string ToolTipNotes { get; set; }
            public string ShowToolTip { get; set; }
            public string DefaultGateway { get; set; }
            public string DNSServer1 { get; set; }
            public string DNSServer2 { get; set; }
            public string DHCPServer { get; set; }
            public string PrimaryWINS { get; set; }
            public string SecondaryWINS { get; set; }
            public string ConnectionGatewayIP { get; set; }
            public string FirstCheckIn { get; set; }
            public string PrimaryKServer { get; set; }
            public string SecondaryKServer { get; set; }
            /// <summary>
            /// Attributes maps to an empty class, so whatever object the API sends here is read and
            /// discarded.
            /// </summary>
            public GetAgentsAttributes Attributes { get; set; }
        }
        public class GetAgentsAttributes
        {
        }
        /// <summary>
        /// Envelope for a paged organization list, laid out like GetAgentsRootObject.
        /// </summary>
        public class GetOrganizationsRootObject
        {
            public string TotalRecords { get; set; }
            public List<GetOrganizationsResult> Result { get; set; }
            public string ResponseCode { get; set; }
            public string Status { get; set; }
            public string Error { get; set; }
        }
        /// <summary>
        /// One organization from a list response. NoOfEmployees and AnnualRevenue are strings here
        /// but int in UpdateOrganizationRoot, so copying a fetched record into an update needs a
        /// parse that fails on empty or non-numeric text.
        /// </summary>
        public class GetOrganizationsResult
        {
            public string OrgId { get; set; }
            public string OrgName { get; set; }
            public string OrgRef { get; set; }
            public string OrgType { get; set; }
            public string DefaultDepartmentName { get; set; }
            public string DefaultMachineGroupName { get; set; }
            public string ParentOrgId { get; set; }
            public string Website { get; set; }
            public string NoOfEmployees { get; set; }
            public string AnnualRevenue { get; set; }
            public GetOrganizationsContactInfo ContactInfo { get; set; }
            /// <summary>
            /// Each entry is one name/value pair, and finding a field by name is the caller's job;
            /// the list is null when the member is absent.
            /// </summary>
            public List<GetOrganizationsCustomField> CustomFields { get; set; }
            public GetOrganizationsAttributes Attributes { get; set; }
        }
        /// <summary>
        /// Contact block with the same members as GetOrganizationContactInfo and
        /// UpdateOrganizationContactInfo, but a distinct type, so values move between them only by
        /// copying each member.
        /// </summary>
        public class GetOrganizationsContactInfo
        {
            public string PreferredContactMethod { get; set; }
            public string PrimaryPhone { get; set; }
            public string PrimaryFax { get; set; }
            public string PrimaryEmail { get; set; }
            public string Country { get; set; }
            public string Street { get; set; }
            public string City { get; set; }
            public string State { get; set; }
            public string ZipCode { get; set; }
            public string PrimaryTextMessagePhone { get; set; }
        }
        public class GetOrganizationsCustomField
        {
            public string FieldName { get; set; }
            public string FieldValue { get; set; }
        }
        /// <summary>
        /// Empty, so attributes in list responses are dropped, unlike GetOrganizationAttributes,
        /// which keeps ConfiguredForBMS.
        /// </summary>
        public class GetOrganizationsAttributes
        {

        }

        /// <summary>
        /// Envelope for an add-organization call; Result here is a plain string, not an object.
        /// </summary>
        public class AddOrganizationResultsRootObject
        {
            public string Result { get; set; }
            public string ResponseCode { get; set; }
            public string Status { get; set; }
            public string Error { get; set; }
        }
        /// <summary>
        /// Envelope for a single-organization lookup: Result is one object rather than a list, and
        /// there is no TotalRecords.
        /// </summary>
        public class GetOrganizationRootObject
        {
            public GetOrganizationResult Result { get; set; }
            public string ResponseCode { get; set; }
            public string Status { get; set; }
            public string Error { get; set; }
        }
        /// <summary>
        /// Single-organization record with the same members as GetOrganizationsResult, but with its
        /// own nested types.
        /// </summary>
        public class GetOrganizationResult
        {
            public string OrgId { get; set; }
            public string OrgName { get; set; }
            public string OrgRef { get; set; }
            public string OrgType { get; set; }
            public string DefaultDepartmentName { get; set; }
            public string DefaultMachineGroupName { get; set; }
            public string ParentOrgId { get; set; }
            public string Website { get; set; }
            public string NoOfEmployees { get; set; }
            public string AnnualRevenue { get; set; }
            public GetOrganizationContactInfo ContactInfo { get; set; }
            /// <summary>
            /// The type name is plural, but each element holds one name/value pair.
            /// </summary>
            public List<GetOrganizationCustomFields> CustomFields { get; set; }
            public GetOrganizationAttributes Attributes { get; set; }
        }
        public class GetOrganizationContactInfo
        {
            public string PreferredContactMethod { get; set; }
            public string PrimaryPhone { get; set; }
            public string PrimaryFax { get; set; }
            public string PrimaryEmail { get; set; }
            public string Country { get; set; }
            public string Street { get; set; }
            public string City { get; set; }
            public string State { get; set; }
            public string ZipCode { get; set; }
            public string PrimaryTextMessagePhone { get; set; }
        }
        public class GetOrganizationCustomFields
        {
            public string FieldName { get; set; }
            public string FieldValue { get; set; }
        }
        /// <summary>
        /// Only attribute class in this family that keeps a member; ConfiguredForBMS is kept as
        /// text.
        /// </summary>
        public class GetOrganizationAttributes
        {
            public string ConfiguredForBMS { get; set; }
        }

        /// <summary>
        /// Organization body shaped for sending. OrgId, ParentOrgId, NoOfEmployees and
        /// AnnualRevenue are int, so they serialize as JSON numbers and are 0 when left unset.
        /// String members left unset serialize as null, since Newtonsoft includes nulls by default.
        /// </summary>
        public class UpdateOrganizationRoot
        {
            /// <summary>
            /// Example: an OrgId read as "42" from GetOrganizationResult must be parsed to 42
            /// before it can be stored here.
            /// </summary>
            public int OrgId { get; set; }
            public string OrgName { get; set; }
            public string OrgRef { get; set; }
            public string OrgType { get; set; }
            public string DefaultDepartmentName { get; set; }
            public string DefaultMachineGroupName { get; set; }
            public int ParentOrgId { get; set; }
            public string Website { get; set; }
            public int NoOfEmployees { get; set; }
            /// <summary>
            /// As an int this caps at 2,147,483,647; parsing a larger fetched string with int.Parse
            /// throws OverflowException.
            /// </summary>
            public int AnnualRevenue { get; set; }
            public UpdateOrganizationContactInfo ContactInfo { get; set; }
            /// <summary>
            /// This resolves to the outer APIMapping.UpdateOrganizationCustomField, not to the
            /// nested class of the same name inside OrgCustomFieldContent.
            /// </summary>
            public List<UpdateOrganizationCustomField> CustomFields { get; set; }
            public UpdateOrganizationAttributes Attributes { get; set; }
        }
        public class UpdateOrganizationContactInfo
        {
            public string PreferredContactMethod { get; set; }
            public string PrimaryPhone { get; set; }
            public string PrimaryFax { get; set; }
            public string PrimaryEmail { get; set; }
            public string Country { get; set; }
            public string Street { get; set; }
            public string City { get; set; }
            public string State { get; set; }
            public string ZipCode { get; set; }
            public string PrimaryTextMessagePhone { get; set; }
        }
        public class UpdateOrganizationCustomField
        {
            public string FieldName { get; set; }
            public string FieldValue { get; set; }
        }
        public class UpdateOrganizationAttributes
        {
        }

        /// <summary>
        /// Body that pairs an organization id with custom field name/value pairs. The JsonProperty
        /// names equal the property names, so the emitted keys are exactly OrgId, CustomFields,
        /// FieldName and FieldValue.
        /// </summary>
        public class OrgCustomFieldContent
        {
            /// <summary>
            /// OrgId is a string here, unlike the int in UpdateOrganizationRoot, so it serializes
            /// as a quoted JSON string.
            /// </summary>
            [JsonProperty("OrgId")]
            public string OrgId { get; set; }
            /// <summary>
            /// Inside this class the name resolves to the nested UpdateOrganizationCustomField
            /// below, which shadows the outer type. The two are not interchangeable, so a list of
            /// the outer type cannot be assigned here.
            /// </summary>
            public List<UpdateOrganizationCustomField> CustomFields { get; set; }
            public class UpdateOrganizationCustomField
            {
                [JsonProperty("FieldName")]
                public string FieldName { get; set; }
                [JsonProperty("FieldValue")]
                public string FieldValue { get; set; }
            }

        }
        
        /// <summary>
        /// Envelope for a single machine-group lookup.
        /// </summary>
        public class GetMachineGroupRootObject
        {
            public GetMachineGroupResult Result { get; set; }
            public string ResponseCode { get; set; }
            public string Status { get; set; }
            public string Error { get; set; }
        }
        public class GetMachineGroupResult
        {
            public string MachineGroupId { get; set; }
            public string MachineGroupName { get; set; }
            public string ParentMachineGroupId { get; set; }
            public string OrgId { get; set; }
            /// <summary>
            /// Attributes is a plain string here, unlike the object-typed Attributes of the other
            /// records.
            /// </summary>
            public string Attributes { get; set; }
        }

        /// <summary>
        /// Envelope for an add-machine-group call; Result is text.
        /// </summary>
        public class AddMachineGroupRootObject
        {
            public string Result { get; set; }
            public string ResponseCode { get; set; }
            public string Status { get; set; }
            public string Error { get; set; }
        }

        /// <summary>
        /// Envelope for a paged list of per-agent audit summaries.
        /// </summary>
        public class GetAuditSummariesRootObject
        {
            public string TotalRecords { get; set; }
            public List<GetAuditSummariesResult> Result { get; set; }
            public string ResponseCode { get; set; }
            public string Status { get; set; }
            public string Error { get; set; }
        }
        /// <summary>
        /// Flat, all-string audit record that repeats in one level what GetAuditSummaryResult
        /// spreads over nested objects, such as Manufacturer here versus SystemInfo.Manufacturer
        /// there.
        /// </summary>
        public class GetAuditSummariesResult
        {
            /// <summary>
            /// Kept as text; MachFieldProcessor puts agent GUID strings straight into asset URLs.
            /// </summary>
            public string AgentGuid { get; set; }
            public string DisplayName { get; set; }
            public string TimezoneOffset { get; set; }
            public string CurrentLogin { get; set; }
            public string AgentType { get; set; }
            public string RebootTime { get; set; }
            public string LastCheckinTime { get; set; }
            public string GroupName { get; set; }
            public string FirstCheckinTime { get; set; }
            public string TimeZone { get; set; }
            public string WorkgroupDomainType { get; set; }
            public string WorkgroupDomainName { get; set; }
            public string ComputerName { get; set; }
            public string DnsComputerName { get; set; }
            public string OsType { get; set; }
            public string OsInfo { get; set; }
            public string IpAddress { get; set; }
            public string Ipv6Address { get; set; }
            public string SubnetMask { get; set; }
            public string DefaultGateway { get; set; }
            public string ConnectionGatewayIp { get; set; }
            public string GatewayCountry { get; set; }
            public string MacAddress { get; set; }
            public string DnsServer1 { get; set; }
            public string DnsServer2 { get; set; }
            /// <summary>
            /// DhcpEnabled and WinsEnabled are strings here but int in GetAuditSummaryNetworkInfo.
            /// </summary>
            public string DhcpEnabled { get; set; }
            public string DhcpServer { get; set; }
            public string WinsEnabled { get; set; }
            public string PrimaryWinsServer { get; set; }
            public string SecondaryWinsServer { get; set; }
            public string CpuType { get; set; }
            public string CpuSpeed { get; set; }
            public string CpuCount { get; set; }
            public string RamMBytes { get; set; }
            public string AgentVersion { get; set; }
            public string LastLoginName { get; set; }
            public string LoginName { get; set; }
            public string PrimaryKServer { get; set; }
            public string SecondaryKServer { get; set; }
            public string QuickCheckinPeriod { get; set; }
            public string ContactName { get; set; }
            public string ContactEmail { get; set; }
            public string ContactPhone { get; set; }
            public string ContactNotes { get; set; }
            public string Manufacturer { get; set; }
            public string ProductName { get; set; }
            public string SystemVersion { get; set; }
            public string SystemSerialNumber { get; set; }
            public string ChassisSerialNumber { get; set; }
            public string ChassisAssetTag { get; set; }
            public string ExternalBusSpeed { get; set; }
            public string MaxMemorySize { get; set; }
            public string MemorySlots { get; set; }
            public string ChassisManufacturer { get; set; }
            public string ChassisType { get; set; }
            public string ChassisVersion { get; set; }
            public string MotherboardManufacturer { get; set; }
            public string MotherboardProduct { get; set; }
            public string MotherboardVersion { get; set; }
            public string MotherboardSerialNumber { get; set; }
            public string ProcessorFamily { get; set; }
            public string ProcessorManufacturer { get; set; }
            public string ProcessorVersion { get; set; }
            public string ProcessorMaxSpeed { get; set; }
            public string ProcessorCurrentSpeed { get; set; }
            public string FreeSpace { get; set; }
            public string UsedSpace { get; set; }
            public string TotalSize { get; set; }
            public string NumberOfDrives { get; set; }
        }

        /// <summary>
        /// Envelope for one agent's detailed audit; Result is a single nested object.
        /// </summary>
        public class GetAuditSummaryRootObject
        {
            public GetAuditSummaryResult Result { get; set; }
            public string ResponseCode { get; set; }
            public string Status { get; set; }
            public string Error { get; set; }
        }
        /// <summary>
        /// Splits the audit into sections. Each list member is null when absent, and the
        /// CustomFields and Attributes sections keep nothing.
        /// </summary>
        public class GetAuditSummaryResult
        {
            public string LastAudit { get; set; }
            public string NextAudit { get; set; }
            public GetAuditSummarySystemInfo SystemInfo { get; set; }
            public GetAuditSummaryNetworkInfo NetworkInfo { get; set; }
            public GetAuditSummaryTimeInfo TimeInfo { get; set; }
            public GetAuditSummaryChassis Chassis { get; set; }
            public GetAuditSummaryMotherboard Motherboard { get; set; }
            public GetAuditSummaryBIOS BIOS { get; set; }
            public GetAuditSummaryCPURAM CPURAM { get; set; }
            public List<GetAuditSummaryOnBoardDevices> OnBoardDevices { get; set; }
            public List<GetAuditSummaryPortConnectors> PortConnectors { get; set; }
            public List<GetAuditSummaryMemoryDevices> MemoryDevices { get; set; }
            public List<GetAuditSummarySystemSlots> SystemSlots { get; set; }
            public GetAuditSummaryCustomFields CustomFields { get; set; }
            public GetAuditSummaryAttributes Attributes { get; set; }
        }
        public class GetAuditSummarySystemInfo
        {
            public string Manufacturer { get; set; }
            public string ProductName { get; set; }
            public string Version { get; set; }
            public string SysSerialNumber { get; set; }
        }
        public class GetAuditSummaryNetworkInfo
        {
            public string IpAddress { get; set; }
            public string Ipv6Address { get; set; }
            public string SubnetMask { get; set; }
            public string DefaultGateway { get; set; }
            public string ConnectionGatewayIp { get; set; }
            public string Country { get; set; }
            public string MacAddr { get; set; }
            /// <summary>
            /// Both 1 and "1" read into these int flags, but a null or non-numeric value makes the
            /// whole deserialization throw.
            /// </summary>
            public int DhcpEnabled { get; set; }
            public string DhcpServer { get; set; }
            /// <summary>
            /// A single DnsServer string, where the flat records carry DnsServer1 and DnsServer2.
            /// </summary>
            public string DnsServer { get; set; }
            public int WINsEnabled { get; set; }
            public string PrimaryWINS { get; set; }
            public string SecondaryWINS { get; set; }
        }
        /// <summary>
        /// Every member except AgentTimeZone is a non-nullable DateTime, so a JSON null in any of
        /// them makes DeserializeObject throw rather than leaving a default.
        /// </summary>
        public class GetAuditSummaryTimeInfo
        {
            public DateTime KServerTime { get; set; }
            public DateTime AgentTime { get; set; }
            public DateTime LastCheckin { get; set; }
            public DateTime LastReboot { get; set; }
            public DateTime FirstCheckin { get; set; }
            public string AgentTimeZone { get; set; }
        }
        public class GetAuditSummaryChassis
        {
            public string ChassisManufacturer { get; set; }
            public string ChassisType { get; set; }
            public string ChassisVersion { get; set; }
            public string ChassisSerialNumber { get; set; }
            public string ChassisAssetTag { get; set; }
        }
        public class GetAuditSummaryMotherboard
        {
            public string MotherboardManufacturer { get; set; }
            public string MotherboardProduct { get; set; }
            public string MotherboardVersion { get; set; }
            public string MotherboardSerialNumber { get; set; }
            public string ExternalBusSpeed { get; set; }
        }
        public class GetAuditSummaryBIOS
        {
            public string BiosVendor { get; set; }
            public string BiosVersion { get; set; }
            /// <summary>
            /// Same DateTime rule: a missing member leaves DateTime.MinValue, but an explicit null
            /// throws.
            /// </summary>
            public DateTime BiosReleaseDate { get; set; }
        }
        public class GetAuditSummaryCPURAM
        {
            public string ProcessorManufacturer { get; set; }
            public string ProcessorFamily { get; set; }
            public string ProcessorVersion { get; set; }
            public string ProcessorMaxSpeed { get; set; }
            public string ProcessorCurrentSpeed { get; set; }
            public string CpuDescription { get; set; }
            /// <summary>
            /// Counts and sizes are int here but strings in the flat records; CpuSpeedMHz carries
            /// its unit in its name.
            /// </summary>
            public int CpuCount { get; set; }
            public int CpuSpeedMHz { get; set; }
            public int RamMBytes { get; set; }
            public string MaxMemorySize { get; set; }
            public string MemorySlots { get; set; }
        }
        public class GetAuditSummaryOnBoardDevices
        {
            public string Type { get; set; }
            public string Description { get; set; }
        }
        public class GetAuditSummaryPortConnectors
        {
            public string InternalRef { get; set; }
            public string ExternalRef { get; set; }
            public string ConnectionType { get; set; }
            public string PortType { get; set; }
        }
        public class GetAuditSummaryMemoryDevices
        {
            public string Size { get; set; }
            public string Form { get; set; }
            public string DeviceLocation { get; set; }
            public string BankLocation { get; set; }
            public string Type { get; set; }
            public string Detail { get; set; }
            public string Speed { get; set; }
        }
        /// <summary>
        /// ID is int while the other slot members are strings.
        /// </summary>
        public class GetAuditSummarySystemSlots
        {
            public string Designator { get; set; }
            public string Type { get; set; }
            public string Usage { get; set; }
            public int ID { get; set; }
        }
        /// <summary>
        /// Empty, so custom fields in the audit response are dropped; GetCustomFieldRootObject is
        /// the type that reads an asset's custom fields.
        /// </summary>
        public class GetAuditSummaryCustomFields
        {
        }
        public class GetAuditSummaryAttributes
        {
        }

        /// <summary>
        /// One key/value pair used as an element of a PUT body, with the lowercase JsonProperty
        /// names fixing the output keys. UpdateCustomFieldValue sends a one-element list of these,
        /// e.g. [{"key": "FieldValue", "value": "Excluded"}].
        /// </summary>
        public class CustomFieldContent
        {
            [JsonProperty("key")]
            public string key { get; set; }
            [JsonProperty("value")]
            public string value { get; set; }
        }

        /// <summary>
        /// Envelope read by GetCustomFieldValue. ResponseCode is int here, unlike the string in the
        /// other envelopes, so a null or non-numeric code makes deserialization throw.
        /// </summary>
        public class GetCustomFieldRootObject
        {
            public List<GetCustomFieldResult> Result { get; set; }
            public int ResponseCode { get; set; }
            public string Status { get; set; }
            public string Error { get; set; }
        }
        /// <summary>
        /// One custom field of an asset; FieldValue may be null, and GetCustomFieldValue turns null
        /// into an empty string.
        /// </summary>
        public class GetCustomFieldResult
        {
            public string FieldName { get; set; }
            public string FieldValue { get; set; }
            public string FieldType { get; set; }
        }

    }

}
