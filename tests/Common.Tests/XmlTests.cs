/*
 * Checks that label values survive being written to XML and parsed back. The values covered are
 * single values, lists, dictionaries, roles, role assignments and a full IPSec tree. Most tests go
 * through RoundTrip, which writes a value to a string and parses that string. Other tests load the
 * common schema into an EapXmlDocument to show that it rejects elements it does not declare. The
 * last region parses item identities from XML and checks which of their keys count when two
 * identities are compared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using EapXmlRepository;
using PolicyManager;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// Label values written as XML and read back, and item identities.
    /// </summary>
    public class XmlTests
    {
        /// <summary>
        /// Namespace declaration spliced into hand-written XML so that the lscommon prefix resolves
        /// to the common namespace.
        /// </summary>
        private const String Ns = "xmlns:lscommon=\"urn:policy:common\"";

        private static LabelValue RoundTrip(LabelValue label)
        {
            // Tests both the writer and the parser at once: if either one drops a field, the
            // comparison after the round trip fails.
            return CommonObjectParser.ParseLabelValue(CommonObjectParser.CreateLabelValueXmlString(label));
        }

        private static RbacRole Role(String type, params String[] permissions)
        {
            // Builds a role whose other fields are derived from the type. For example,
            // Role("guest", "p3") gives DeviceRole "guestRole", DeviceRoleName "guest name" and a
            // single selected permission p3. DefaultAccessGranted is true only for "admin", and
            // only the first permission is Selected.
            return new RbacRole
            {
                RoleType = type,
                DeviceRole = type + "Role",
                DeviceRoleName = type + " name",
                DefaultAccessGranted = type == "admin",
                Permissions = permissions.Select((p, i) => new RolePermission { PermissionValue = p, Selected = i == 0 }).ToList()
            };
        }

        #region Write and read label values

        [Fact]
        public void ValuesListsAndDictionariesComeBackEqual()
        {
            // The constructor takes the value, its contents kind and its value type; the kind and
            // type decide how the writer lays out the XML.
            LabelValue single = new LabelValue(8080, ValueContentsType.Value, ValueTypeType.Port);
            LabelValue list = new LabelValue(new List<String> { "c", "a", "b" }, ValueContentsType.List, ValueTypeType.String);
            // The dictionary is stored with the OrderedList contents kind, so it goes through a
            // different path from the plain list above.
            LabelValue dict = new LabelValue(new Dictionary<String, String> { { "k1", "v1" }, { "k2", "v2" } }, ValueContentsType.OrderedList, ValueTypeType.String);

            Assert.True(single.LabelsMatch(RoundTrip(single)));
            // The list starts unsorted ("c", "a", "b") and is compared as a sequence, so the
            // parser must keep the written order, not just the members.
            Assert.Equal(list.ValueList, RoundTrip(list).ValueList);
            Assert.True(dict.LabelsMatch(RoundTrip(dict)));
            // Same check through the navigator form of the writer instead of the string form.
            Assert.True(list.LabelsMatch(CommonObjectParser.ParseLabelValue(CommonObjectParser.CreateLabelValueNavigator(list))));
        }

        [Fact]
        public void RolesComeBackInOrder()
        {
            RbacRole none = Role("none");
            // A role with null permissions tests how missing children are written and read.
            none.Permissions = null;
            // Four roles in a set order, used to show that list order and per-role fields survive
            // the round trip.
            LabelValue roles = new LabelValue(new List<RbacRole> { Role("admin", "p1", "p2"), Role("user"), Role("guest", "p3"), none }, ValueContentsType.List, ValueTypeType.Role);

            List<RbacRole> read = RoundTrip(roles).ValueListRbac;

            Assert.Equal(new[] { "admin", "user", "guest", "none" }, read.Select(r => r.RoleType));
            Assert.Equal("guestRole", read[2].DeviceRole);
            Assert.Equal("admin name", read[0].DeviceRoleName);
            // Only the admin role was built with default access, so only the first entry may come
            // back true.
            Assert.Equal(new[] { true, false, false, false }, read.Select(r => r.DefaultAccessGranted));
            // Only the first three roles are compared this way, because the fourth was written
            // with null permissions.
            Assert.Equal(roles.ValueListRbac.Take(3).Select(r => r.Permissions), read.Take(3).Select(r => r.Permissions));
            // Null permissions come back as an empty list, not null, so code that reads them need
            // not check for null.
            Assert.Empty(read[3].Permissions);
        }

        [Fact]
        public void AssignmentsComeBack()
        {
            List<AssignRole> assignments = new List<AssignRole>
            {
                new AssignRole { Name = "alice", Type = "user", RoleName = "admin", SignInMethod = "windows" },
                new AssignRole { Name = "ops", Type = "group", RoleName = "guest", SignInMethod = "ldap" }
            };

            List<AssignRole> read = RoundTrip(new LabelValue(assignments, ValueContentsType.List, ValueTypeType.AssignRoles)).ValueListAssignRole;

            // Joining the four fields into one string per entry compares every field of every
            // assignment in order, with one assertion.
            Assert.Equal(assignments.Select(a => a.Name + a.Type + a.RoleName + a.SignInMethod), read.Select(a => a.Name + a.Type + a.RoleName + a.SignInMethod));
        }

        [Fact]
        public void IPSecComesBack()
        {
            // The sample is parsed, then written and parsed again, so each value below must
            // survive both the parser and the writer.
            IPSec ipsec = RoundTrip(CommonObjectParser.ParseLabelValue(IPSecSample)).ValueIPSecItem;

            Assert.Equal("3", ipsec.IPSecSpecificSettings.Retries);
            Assert.Equal("enabled", ipsec.PolicyStatus);
            // A repeated element becomes an array with one entry per element, in document order.
            Assert.Equal(new[] { "dhcp", "mdns" }, ipsec.AdvancedPolicyOptions.BroadcastMulticastBypassService);
            Assert.Equal("Tunnel", ipsec.PolicyRules.Single().RuleAction.IPSecTemplateName);
            Assert.Equal("Web", ipsec.PolicyRules[0].ServiceTemplateName);
            // The local range is of type "all" and has no address range child, so the nested
            // object stays null rather than empty.
            Assert.Null(ipsec.AddressTemplates.Single().LocalAddressRange.IPAddressRange);
            Assert.Equal("192.0.2.9", ipsec.AddressTemplates[0].RemoteAddressRange.IPAddressRange.IPAddressEnd);
            Assert.Equal(new[] { "https" }, ipsec.ServiceTemplates.Single().Services);
            Assert.Equal("443", ipsec.Services.Single().ServiceSendPortRange.Port);
            // The receive side uses a port range instead of a single port, so its end value sits
            // one level deeper than the send port.
            Assert.Equal("65534", ipsec.Services[0].ServiceRecvPortRange.Range.RangeEnd);
            IPSecFirewallIPsecTemplate template = ipsec.IPsecTemplates.Single();
            Assert.Equal("192.0.2.2", template.ProtocolInfo.TunnelPeerAddresses.RemoteAddress);
            // The DHGroup element inside PFS maps to the DHGroupField array, separate from the
            // DHGroup that sits directly under the IKEv1 config.
            Assert.Equal(new[] { "14" }, template.IKEv1Config.Pfs.DHGroupField);
            Assert.Equal("ascii", template.IKEv1Config.Phase1Authentication.PreSharedKeyType.KeyEncodingType);
            Assert.Equal("100000", template.IKEv1Config.Phase2SALifetime.NumberKilobytes);
        }

        [Fact]
        public void ParsedRolesAndIPSecCopyAndCompare()
        {
            // An empty role list has no child elements at all, which is the edge case for copying.
            LabelValue roles = CommonObjectParser.ParseLabelValue("<lscommon:LabelValue " + Ns + " lscommon:ValueContents=\"list\" lscommon:ValueType=\"role\" />");
            LabelValue ipsec = CommonObjectParser.ParseLabelValue(IPSecSample);

            // The copy constructor must give a value that still matches the original even when the
            // role list is empty.
            Assert.True(roles.LabelsMatch(new LabelValue(roles)));
            // The copy must carry the whole nested IPSec object, not just the label fields.
            Assert.Equal("enabled", new LabelValue(ipsec).ValueIPSecItem.PolicyStatus);
        }

        [Fact]
        public void AnUnknownValueTypeIsRefused()
        {
            // A value type the parser does not know throws ArgumentException, rather than
            // producing a label with a default type.
            Assert.Throws<ArgumentException>(() => CommonObjectParser.ParseLabelValue("<lscommon:LabelValue " + Ns + " lscommon:ValueType=\"colour\" />"));
        }

        [Fact]
        public void TheSchemaDecidesWhatTheWriterMayAdd()
        {
            EapXmlDocument doc = new EapXmlDocument();
            // Starts an empty document rooted at the label value element, checked against the
            // common schema.
            doc.LoadEmptyDocument(CommonObjectParser.LabelValueElement, new[] { PolicyMgr.GetCommonSchema() });

            ParticleTreeNode node;
            // The schema does not allow a Key element at the root, so the insert throws. The out
            // node is never read.
            Assert.Throws<XmlSchemaException>(() => doc.InsertNode(new XmlQualifiedName("Key", LocksmithXml.CommonUri), doc.RootContext, out node));
        }

        [Fact]
        public void DocumentsThatBreakTheSchemaAreRefused()
        {
            String schema = PolicyMgr.GetCommonSchema();

            // An undeclared child element is refused. ThrowsAny also accepts subtypes such as the
            // validation exception.
            Assert.ThrowsAny<XmlSchemaException>(() => new EapXmlDocument().LoadAndValidateStrings("<lscommon:ChoiceValuesDefinitionElement " + Ns + "><lscommon:Colour /></lscommon:ChoiceValuesDefinitionElement>", new[] { schema }));
            // Without the namespace, the root element is not declared in the schema, so loading
            // fails.
            Assert.ThrowsAny<XmlSchemaException>(() => new EapXmlDocument().LoadAndValidateStrings("<ChoiceValuesDefinitionElement />", new[] { schema }));
        }

        #endregion

        #region Item identities

        [Fact]
        public void ItemIdentityIsRead()
        {
            // The navigator starts at the document root, above the Item element.
            XPathNavigator container = new XPathDocument(new System.IO.StringReader(
                "<lscommon:Item " + Ns + "><lscommon:ItemIdentity lscommon:Name=\"Label1\" lscommon:ResourceType=\"policy\"><lscommon:Usage>Signing</lscommon:Usage></lscommon:ItemIdentity></lscommon:Item>"))
                .CreateNavigator();
            // Moves onto the Item element, which is the container that the parser expects to be
            // given.
            container.MoveToFirstChild();

            ItemId id = CommonObjectParser.ParseContainedItemId(container);

            Assert.Equal("Label1", id.Name);
            // The lower-case attribute text "policy" maps to the enum member Policy.
            Assert.Equal(ResourceType.Policy, id.Resource);
            Assert.Equal("Signing", id.Usage);
            // After parsing, the navigator is still on the container, so callers can keep reading
            // from where they were.
            Assert.Equal("Item", container.LocalName);
        }

        [Fact]
        public void IdentitiesMatchOnTheKeysTheyHold()
        {
            Guid guid = Guid.NewGuid();

            // Name and usage both match. The copy also carries a Device resource, and the match
            // still holds, so the resource is not one of the compared keys.
            Assert.True(new ItemId("a", "u").IdentityMatches(new ItemId(new ItemId("a", "u", ResourceType.Device))));
            // One identity has a usage and the other does not, so they do not match.
            Assert.False(new ItemId("a", "u").IdentityMatches(new ItemId("a")));
            Assert.False(new ItemId("a").IdentityMatches(new ItemId("b")));
            // Two freshly generated GUIDs differ, so identities keyed only by GUID do not match.
            Assert.False(new ItemId(guid).IdentityMatches(new ItemId(Guid.NewGuid())));
            // The copy constructor keeps the unique id.
            Assert.Equal(guid, new ItemId(new ItemId(guid)).UniqueId);
            // The mask holds a flag for each key that was set. Index 0 still counts as set, so the
            // mask here is Name | Index.
            Assert.Equal(ItemIdType.Name | ItemIdType.Index, new ItemId("a") { Index = 0 }.ItemContentMask);
        }

        #endregion

        /// <summary>
        /// A complete IPSec label value. Its fields are checked after the round trip, and it is
        /// also used on its own to test copying.
        /// </summary>
        private const String IPSecSample = @"<lscommon:LabelValue xmlns:lscommon=""urn:policy:common"" lscommon:ValueContents=""value"" lscommon:ValueType=""ipsec"">
  <lscommon:IPSec>
    <lscommon:IPSecSpecificSettings><lscommon:Retries>3</lscommon:Retries><lscommon:RetransmitInterval>10</lscommon:RetransmitInterval><lscommon:DPDTimeInterval>30</lscommon:DPDTimeInterval></lscommon:IPSecSpecificSettings>
    <lscommon:PolicyStatus>enabled</lscommon:PolicyStatus>
    <lscommon:AdvancedPolicyOptions><lscommon:FailsafeOption>allowWeb</lscommon:FailsafeOption><lscommon:BroadcastMulticastBypassService>dhcp</lscommon:BroadcastMulticastBypassService><lscommon:BroadcastMulticastBypassService>mdns</lscommon:BroadcastMulticastBypassService></lscommon:AdvancedPolicyOptions>
    <lscommon:PolicyRules>
      <lscommon:PolicyRule>
        <lscommon:RulePrecedence>1</lscommon:RulePrecedence><lscommon:RuleStatus>enabled</lscommon:RuleStatus><lscommon:RuleType>ipsec</lscommon:RuleType>
        <lscommon:AddressTemplateName>Peers</lscommon:AddressTemplateName><lscommon:ServiceTemplateName>Web</lscommon:ServiceTemplateName>
        <lscommon:RuleAction><lscommon:ActionType>ipsec</lscommon:ActionType><lscommon:IPsecTemplateName>Tunnel</lscommon:IPsecTemplateName></lscommon:RuleAction>
      </lscommon:PolicyRule>
    </lscommon:PolicyRules>
    <lscommon:AddressTemplates>
      <lscommon:AddressTemplate>
        <lscommon:AddressTemplateName>Peers</lscommon:AddressTemplateName><lscommon:AddressTemplateType>custom</lscommon:AddressTemplateType>
        <lscommon:LocalAddressRange><lscommon:RangeType>all</lscommon:RangeType></lscommon:LocalAddressRange>
        <lscommon:RemoteAddressRange><lscommon:RangeType>range</lscommon:RangeType><lscommon:IPAddressRange><lscommon:IPAddressStart>192.0.2.1</lscommon:IPAddressStart><lscommon:IPAddressEnd>192.0.2.9</lscommon:IPAddressEnd></lscommon:IPAddressRange></lscommon:RemoteAddressRange>
      </lscommon:AddressTemplate>
    </lscommon:AddressTemplates>
    <lscommon:ServiceTemplates>
      <lscommon:ServiceTemplate><lscommon:ServiceTemplateName>Web</lscommon:ServiceTemplateName><lscommon:ServiceTemplateType>custom</lscommon:ServiceTemplateType><lscommon:Services><lscommon:ServiceId>https</lscommon:ServiceId></lscommon:Services></lscommon:ServiceTemplate>
    </lscommon:ServiceTemplates>
    <lscommon:Services>
      <lscommon:Service>
        <lscommon:ServiceId>https</lscommon:ServiceId><lscommon:ServiceName>HTTPS</lscommon:ServiceName><lscommon:ServiceType>custom</lscommon:ServiceType><lscommon:ConfiguredBy>user</lscommon:ConfiguredBy><lscommon:ServiceTransportType>tcp</lscommon:ServiceTransportType>
        <lscommon:ServiceSendPortRange><lscommon:RangeType>port</lscommon:RangeType><lscommon:Port>443</lscommon:Port></lscommon:ServiceSendPortRange>
        <lscommon:ServiceRecvPortRange><lscommon:RangeType>range</lscommon:RangeType><lscommon:PortRange><lscommon:PortStart>1024</lscommon:PortStart><lscommon:PortEnd>65534</lscommon:PortEnd></lscommon:PortRange></lscommon:ServiceRecvPortRange>
      </lscommon:Service>
    </lscommon:Services>
    <lscommon:IPsecTemplates>
      <lscommon:IPsecTemplate>
        <lscommon:IPsecTemplateName>Tunnel</lscommon:IPsecTemplateName><lscommon:IPsecTemplateType>custom</lscommon:IPsecTemplateType>
        <lscommon:ProtocolInfo>
          <lscommon:EncapsulationType>tunnel</lscommon:EncapsulationType><lscommon:CompressionMethod>none</lscommon:CompressionMethod><lscommon:ProtocolType>esp</lscommon:ProtocolType>
          <lscommon:EncryptionMethod>aes256</lscommon:EncryptionMethod><lscommon:AuthenticationMethod>sha256</lscommon:AuthenticationMethod>
          <lscommon:TunnelPeerAddresses><lscommon:LocalAddress>192.0.2.1</lscommon:LocalAddress><lscommon:RemoteAddress>192.0.2.2</lscommon:RemoteAddress></lscommon:TunnelPeerAddresses>
        </lscommon:ProtocolInfo>
        <lscommon:NegotiationMethod>ikev1</lscommon:NegotiationMethod>
        <lscommon:IKEv1Config>
          <lscommon:PFS><lscommon:PFSFlags>enabled</lscommon:PFSFlags><lscommon:DHGroup>14</lscommon:DHGroup></lscommon:PFS>
          <lscommon:ReplayDetection>true</lscommon:ReplayDetection><lscommon:DHGroup>14</lscommon:DHGroup>
          <lscommon:Phase1Authentication><lscommon:AuthenticationType>preSharedKey</lscommon:AuthenticationType><lscommon:PreSharedKey>secret</lscommon:PreSharedKey><lscommon:PreSharedKeyType><lscommon:KeyEncodingType>ascii</lscommon:KeyEncodingType><lscommon:AuthenticationMethod>psk</lscommon:AuthenticationMethod></lscommon:PreSharedKeyType></lscommon:Phase1Authentication>
          <lscommon:Phase1NegotiationMode>main</lscommon:Phase1NegotiationMode><lscommon:EncryptionMethod>aes256</lscommon:EncryptionMethod><lscommon:AuthenticationMethod>sha256</lscommon:AuthenticationMethod>
          <lscommon:Phase1SALifetime><lscommon:NumberSeconds>28800</lscommon:NumberSeconds></lscommon:Phase1SALifetime>
          <lscommon:Phase2SALifetime><lscommon:NumberSeconds>3600</lscommon:NumberSeconds><lscommon:NumberKilobytes>100000</lscommon:NumberKilobytes></lscommon:Phase2SALifetime>
        </lscommon:IKEv1Config>
      </lscommon:IPsecTemplate>
    </lscommon:IPsecTemplates>
  </lscommon:IPSec>
</lscommon:LabelValue>";
    }
}
