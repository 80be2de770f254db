/*
 * Converts between the XML forms of common policy values and their object models: item identities,
 * label values and choice values. Reading works on an XPathNavigator. The code steps onto an
 * attribute and back to the element each time. For label values it branches on the parsed
 * ValueContents and ValueType to fill a plain list, a dictionary, one of two role lists or a
 * single IPSec object. Writing splits on the same pair of enums. It uses the element names the
 * reader matches and lowercases the enum values that the reader parses without regard to case.
 * ParseChoiceValues merges the policy manager's choice strings into one document, parses every
 * Choice into a lookup, and then groups the choices by each Choices set's references.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System.Xml.XPath;
using EapXmlRepository;
using log4net;
using PolicyManager;

namespace Common
{
    /// <summary>
    /// The class has no fields, only constants. Each method works only on the navigator, document,
    /// label or out parameters passed to it, plus the static PolicyMgr and LocksmithXml members it
    /// reads.
    /// </summary>
    public static class CommonObjectParser
    {

        #region Const

        //LabelValue
        public const String LabelValueElement = "LabelValue";
        public const String ValueListElement = "ValueList";
        /// <summary>
        /// These are local names. The code pairs each one with LocksmithXml.CommonUri, or with a
        /// prefix through XPathBuilder and a namespace manager, whenever it reads or writes.
        /// </summary>
        public const String KeyValuePairElement = "KeyValuePair";
        public const String KeyElement = "Key";
        public const String ValueElement = "Value";
        /// <summary>
        /// ValueType and ValueContents are read in the common namespace and parsed without regard
        /// to case into ValueTypeType and ValueContentsType. WriteLabelValueToDoc emits them
        /// lowercased.
        /// </summary>
        public const String ValueTypeAttribute = "ValueType";
        public const String ValueContentsAttribute = "ValueContents";
        public const String MultipleValueContentsAttribute = "MultipleValueContents";

        //ItemId
        private const String ResourceTypeAttribute = "ResourceType";
        /// <summary>
        /// ParseContainedItemId looks for this child under a container element. Its Name and
        /// ResourceType attributes and an optional Usage child make up one ItemId.
        /// </summary>
        public const String ItemIdentityElement = "ItemIdentity";
        /// <summary>
        /// Usage is compared against LocalName, so its prefix does not matter. The IPSec and role
        /// children further down are matched on their prefixed Name instead.
        /// </summary>
        internal const String UsageElement = "Usage";
        
        //ChoiceValue
        const String IdChoiceAttribute = "IdChoice";
        public const String EnabledChoiceAttribute = "EnabledChoice";
        public const String ChoiceValuesDefinitionElement = "ChoiceValuesDefinitionElement";
        public const String ChoicesElement = "Choices";
        public const String ChoiceElement = "Choice";
        /// <summary>
        /// A Choices element names its set through IdChoices and lists its members as ChoiceRef
        /// children. The text of each ChoiceRef is a Choice id, which ParseChoiceValues resolves
        /// against the parsed choices.
        /// </summary>
        public const String ChoicesRefElement = "ChoicesRef";
        public const String ChoiceRefElement = "ChoiceRef";
        public const String IdChoicesAttribute = "IdChoices";

        //Error Handling
        private const String InvalidIdentityXml = "Identity XML is invalid - file may be corrupt";

        #endregion


        #region ItemId

        /// <summary>
        /// Returns null when the container has no ItemIdentity child. On a match the navigator
        /// moves down for parsing and then back up, so the caller's navigator ends on the container
        /// in both cases.
        /// </summary>
        public static ItemId ParseContainedItemId(XPathNavigator containerNav)
        {
            ItemId itemId = null;

            // Only a child in the common namespace counts. An ItemIdentity element in any other
            // namespace gives null, just like no child at all.
            if (containerNav.MoveToChild(ItemIdentityElement, LocksmithXml.CommonUri))
            {
                // ParseItemId leaves the navigator on the ItemIdentity element, and the
                // MoveToParent below depends on that to return to the container.
                itemId = ParseItemId(containerNav);
                containerNav.MoveToParent();
            }

            return itemId;
        }

        /// <summary>
        /// itemNav is expected to be on the identity element. Each attribute visit ends with
        /// MoveToParent, so the next lookup starts from the element again. ResourceType is read
        /// only when Name was found: find stays false after a missing Name, the &amp;&amp;
        /// short-circuits, and the error path runs instead.
        /// </summary>
        public static ItemId ParseItemId(XPathNavigator itemNav)
        {
            ItemId itemId = new ItemId();
            Boolean find;

            // Name is looked up in the common namespace. A Name attribute with no namespace is not
            // found and takes the same path as a missing one.
            find = itemNav.MoveToAttribute("Name", LocksmithXml.CommonUri);
            if (find)
            {
                itemId.Name = itemNav.Value;
                itemNav.MoveToParent();
            }
            else
            {
                find = false;
            }

            find = find && itemNav.MoveToAttribute(ResourceTypeAttribute, LocksmithXml.CommonUri);
            if (find)
            {
                // Case is ignored. Text that names no ResourceType member makes Enum.Parse throw
                // ArgumentException; that case does not reach the error call below.
                itemId.Resource = (ResourceType)Enum.Parse(typeof(ResourceType), itemNav.Value, true);
                itemNav.MoveToParent();
            }
            else
            {
                // Reached when Name or ResourceType is missing. If the helper returns, the method
                // carries on with Resource left unset and still reads Usage.
                LocksmithValueException.CreateAndProcessValueException(InvalidIdentityXml);
            }

            // Only the first child element is examined.
            find = itemNav.MoveToChild(XPathNodeType.Element);
            if (find)
            {
                // A first child with any other local name leaves Usage unset, even when a Usage
                // element comes later among the siblings.
                if (itemNav.LocalName.Equals(UsageElement))
                {
                    // Value is the concatenated text of the element and all its descendants.
                    itemId.Usage = itemNav.Value;
                }
                // Returns to the identity element, so the caller's MoveToParent in
                // ParseContainedItemId reaches the container.
                itemNav.MoveToParent();
            }


            return itemId;
        }

        #endregion

        #region LabelValue

        /// <summary>
        /// Reads only the first node of the string into a detached XmlNode and parses it through
        /// the navigator overload. DTD processing is prohibited, so input carrying a DOCTYPE raises
        /// XmlException rather than being processed.
        /// </summary>
        public static LabelValue ParseLabelValue(String xmlString)
        {
            XmlNode labelXml;
            StringReader strRead = new StringReader(xmlString);
            using (XmlTextReader reader = new XmlTextReader(strRead))
            {
                reader.DtdProcessing = DtdProcessing.Prohibit;
                XmlDocument doc = new XmlDocument();
                // ReadNode consumes one node together with its subtree. Anything after the first
                // element in the string is not read.
                labelXml = doc.ReadNode(reader);
            }

            return ParseLabelValue(labelXml.CreateNavigator());
        }

        /// <summary>
        /// labNav is expected on the LabelValue element. Both attributes are optional, and a
        /// missing one leaves that property as the new LabelValue holds it. Each attribute read
        /// ends with MoveToParent, so the child selections in InitValue and InitKeyValuePairs run
        /// relative to the element itself.
        /// </summary>
        public static LabelValue ParseLabelValue(XPathNavigator labNav)
        {  
            Boolean find;
            LabelValue lab = new LabelValue();

            find = labNav.MoveToAttribute(ValueTypeAttribute, LocksmithXml.CommonUri);
            if (find)
            {
                // Text naming no ValueTypeType member makes Enum.Parse throw ArgumentException.
                // There is no fallback type.
                lab.ValueType = (ValueTypeType)Enum.Parse(typeof(ValueTypeType), labNav.Value, true);
                labNav.MoveToParent();
            }

            find = labNav.MoveToAttribute(ValueContentsAttribute, LocksmithXml.CommonUri);
            if (find)
            {
                // Parsed without regard to case. For example, the "dictionary" written by
                // WriteLabelValueToDoc comes back as ValueContentsType.Dictionary and sends the
                // label to InitKeyValuePairs below.
                lab.ValueContents = (ValueContentsType)Enum.Parse(typeof(ValueContentsType), labNav.Value, true);
                labNav.MoveToParent();
            }

            // Value and List share one reader because both hold their data as child elements read
            // by InitValue. Dictionary and OrderedList both use KeyValuePair children. Any other
            // ValueContents reads no children at all.
            if (lab.ValueContents == ValueContentsType.Value || lab.ValueContents == ValueContentsType.List)
            {
                InitValue(labNav, lab);
            }
            else if (lab.ValueContents == ValueContentsType.Dictionary || lab.ValueContents == ValueContentsType.OrderedList)
            {
                InitKeyValuePairs(labNav, lab);
            }

            return lab;
        }

        /// <summary>
        /// Chooses a reader by ValueType. IPSec builds one nested IPSec object, and Role and
        /// AssignRoles build typed lists. Every other type collects the text of each Value child.
        /// The child selections use the navigator's current element as context and
        /// LocksmithXml.CommonNsMgr to resolve the prefix.
        /// </summary>
        private static void InitValue(XPathNavigator labNav, LabelValue lab)
        {
            XPathBuilder pathBuilder = new XPathBuilder(LocksmithXml.CommonPrefix);
            // Every label gets an empty ValueList, as LabelValue(ValueContentsType, ValueTypeType)
            // gives it; the fallback below replaces it with the values read.
            lab.ValueList = new List<String>();

            // Children are matched by their prefixed Name, for example "lscommon:Retries", so the
            // source must use the lscommon prefix. The same element bound under another prefix
            // falls through every case and is ignored.
            if (lab.ValueType == ValueTypeType.IPSec)
            {
               
                // Created once, outside the loop. When several IPSec elements are present, each
                // later one overwrites whichever sections it contains on this same object.
                IPSec ip = new IPSec();
                XPathNodeIterator ipsecNodes = labNav.Select(pathBuilder.QualifiedXPath(new String[] { ValueTypeType.IPSec.ToString() }), LocksmithXml.CommonNsMgr);
                foreach (XPathNavigator ipsecNode in ipsecNodes)
                {
                    // Unrecognised children fall through the switch with no effect. Sections may
                    // come in any order, and a missing one leaves its property at the IPSec
                    // default.
                    XPathNodeIterator ipsecVals = ipsecNode.SelectChildren(XPathNodeType.Element);
                    foreach (XPathNavigator ipsecVal in ipsecVals)
                    {
                        
                        String elName = ipsecVal.Name;
                        switch (elName)
                        {
                            case "lscommon:IPSecSpecificSettings":
                                XPathNodeIterator timeVals = ipsecVal.SelectChildren(XPathNodeType.Element);
                                // A new settings object is made for each IPSecSpecificSettings
                                // element. Retries, RetransmitInterval and DPDTimeInterval are
                                // kept as raw text, not parsed into numbers.
                                IPSecSpecificSettings timeIPSec = new IPSecSpecificSettings();
                                foreach (XPathNavigator timeVal in timeVals)
                                {
                                    String time = timeVal.Name;
                                    switch (time)
                                    {
                                        case "lscommon:Retries":
                                            timeIPSec.Retries = timeVal.Value;
                                            break;
                                        case "lscommon:RetransmitInterval":
                                            timeIPSec.RetransmitInterval = timeVal.Value;
                                            break;
                                        case "lscommon:DPDTimeInterval":
                                            timeIPSec.DPDTimeInterval = timeVal.Value;
                                            break;
                                    }
                                }
                                ip.IPSecSpecificSettings = timeIPSec;
                                break;
                            case "lscommon:PolicyStatus":
                                ip.PolicyStatus = ipsecVal.Value;
                                break;
                            case "lscommon:AdvancedPolicyOptions":
                                XPathNodeIterator fallIterator = ipsecVal.SelectChildren(XPathNodeType.Element);
                                IPSecFirewallAdvancedPolicyOptions fallPolicy = new IPSecFirewallAdvancedPolicyOptions();
                                // The bypass list is created before the loop, so every
                                // BroadcastMulticastBypassService child is kept in document order.
                                // FailsafeOption keeps only its last occurrence.
                                fallPolicy.BroadcastMulticastBypassService = new List<String>();
                                foreach (XPathNavigator fallSetting in fallIterator)
                                {
                                    String fall = fallSetting.Name;
                                    switch (fall)
                                    {
                                        case "lscommon:FailsafeOption":
                                            fallPolicy.FailsafeOption = fallSetting.Value;
                                            break;
                                        case "lscommon:BroadcastMulticastBypassService":
                                            fallPolicy.BroadcastMulticastBypassService.Add(fallSetting.Value);
                                            break;


                                    }
                                }
                                ip.AdvancedPolicyOptions = fallPolicy;
                                break;
                            case "lscommon:AddressTemplates":
                                XPathNodeIterator addressTempsIter = ipsecVal.SelectChildren(XPathNodeType.Element);
                                List<IPSecFirewallAddressTemplate> addressTempsList = new List<IPSecFirewallAddressTemplate>();
                                // Each child of AddressTemplates becomes one template, whatever
                                // its element name. Only its recognised children fill fields.
                                foreach (XPathNavigator addressTemp in addressTempsIter)
                                {
                                    IPSecFirewallAddressTemplate singleAddressTemp = new IPSecFirewallAddressTemplate();
                                    XPathNodeIterator addressTempIter = addressTemp.SelectChildren(XPathNodeType.Element);
                                    foreach (XPathNavigator addressSetting in addressTempIter)
                                    {
                                        String addressTempset = addressSetting.Name;
                                        switch (addressTempset)
                                        {
                                            case "lscommon:AddressTemplateName":
                                                singleAddressTemp.AddressTemplateName = addressSetting.Value;
                                                break;
                                            case "lscommon:AddressTemplateType":
                                                singleAddressTemp.AddressTemplateType = addressSetting.Value;
                                                break;
                                            case "lscommon:LocalAddressRange":
                                                // The range object is created only when the element
                                                // appears, so a template without LocalAddressRange
                                                // keeps it null. WriteIPsec reads RangeType from
                                                // both ranges without a null check.
                                                singleAddressTemp.LocalAddressRange = new IPSecFirewallAddressTemplateAddressRange();
                                                XPathNodeIterator localRangeIterator = addressSetting.SelectChildren(XPathNodeType.Element);
                                                foreach (XPathNavigator localRangeSetting in localRangeIterator)
                                                {
                                                    String localRange = localRangeSetting.Name;
                                                    switch (localRange)
                                                    {
                                                        case "lscommon:RangeType":
                                                            singleAddressTemp.LocalAddressRange.RangeType = localRangeSetting.Value;
                                                            break;
                                                        case "lscommon:IPAddress":
                                                            singleAddressTemp.LocalAddressRange.IPAddress = localRangeSetting.Value;
                                                            break;
                                                        case "lscommon:IPAddressRange":
                                                            // IPAddressRange is allocated only when present.
                                                            // WriteIPsec checks it, and IPAddress, for null and
                                                            // skips the element when it is absent.
                                                            singleAddressTemp.LocalAddressRange.IPAddressRange = new IPAddressRangeAddressTemplate();
                                                            XPathNodeIterator localIPIterator = localRangeSetting.SelectChildren(XPathNodeType.Element);
                                                            foreach (XPathNavigator localIPSetting in localIPIterator)
                                                            {
                                                                String localIP = localIPSetting.Name;
                                                                switch (localIP)
                                                                {
                                                                    case "lscommon:IPAddressStart":
                                                                        singleAddressTemp.LocalAddressRange.IPAddressRange.IPAddressStart = localIPSetting.Value;
                                                                        break;
                                                                    case "lscommon:IPAddressEnd":
                                                                        singleAddressTemp.LocalAddressRange.IPAddressRange.IPAddressEnd = localIPSetting.Value;
                                                                        break;

                                                                }
                                                            }
                                                            break;

                                                    }
                                                }
                                                break;
                                            case "lscommon:RemoteAddressRange":
                                                // Same handling as LocalAddressRange above, filling
                                                // the separate RemoteAddressRange object.
                                                singleAddressTemp.RemoteAddressRange = new IPSecFirewallAddressTemplateAddressRange();
                                                XPathNodeIterator remoteRangeIterator = addressSetting.SelectChildren(XPathNodeType.Element);
                                                foreach (XPathNavigator remoteRangeSetting in remoteRangeIterator)
                                                {
                                                    String remoteRange = remoteRangeSetting.Name;
                                                    switch (remoteRange)
                                                    {
                                                        case "lscommon:RangeType":
                                                            singleAddressTemp.RemoteAddressRange.RangeType = remoteRangeSetting.Value;
                                                            break;
                                                        case "lscommon:IPAddress":
                                                            singleAddressTemp.RemoteAddressRange.IPAddress = remoteRangeSetting.Value;
                                                            break;
                                                        case "lscommon:IPAddressRange":
                                                            singleAddressTemp.RemoteAddressRange.IPAddressRange = new IPAddressRangeAddressTemplate();
                                                            XPathNodeIterator remoteIPIterator = remoteRangeSetting.SelectChildren(XPathNodeType.Element);
                                                            foreach (XPathNavigator remoteIPSetting in remoteIPIterator)
                                                            {
                                                                String remoteIP = remoteIPSetting.Name;
                                                                switch (remoteIP)
                                                                {
                                                                    case "lscommon:IPAddressStart":
                                                                        singleAddressTemp.RemoteAddressRange.IPAddressRange.IPAddressStart = remoteIPSetting.Value;
                                                                        break;
                                                                    case "lscommon:IPAddressEnd":
                                                                        singleAddressTemp.RemoteAddressRange.IPAddressRange.IPAddressEnd = remoteIPSetting.Value;
                                                                        break;

                                                                }
                                                            }
                                                            break;

                                                    }

                                                }
                                                break;
                                        }

                                    }
                                    addressTempsList.Add(singleAddressTemp);
                                }
                                ip.AddressTemplates = addressTempsList;
                                break;
                            case "lscommon:PolicyRules":
                                XPathNodeIterator ruleIterator = ipsecVal.SelectChildren(XPathNodeType.Element);
                                List<IPSecFirewallPolicyRule> ruleList = new List<IPSecFirewallPolicyRule>();
                                // Each PolicyRules child becomes one rule. RuleAction is created
                                // only when a RuleAction element appears, but WriteIPsec reads its
                                // ActionType without checking for null.
                                foreach (XPathNavigator rule in ruleIterator)
                                {
                                    IPSecFirewallPolicyRule singleRule = new IPSecFirewallPolicyRule();
                                    XPathNodeIterator ruleIter = rule.SelectChildren(XPathNodeType.Element);
                                    foreach (XPathNavigator ruleSetting in ruleIter)
                                    {
                                        String oneRule = ruleSetting.Name;
                                        switch (oneRule)
                                        {
                                            case "lscommon:RulePrecedence":
                                                singleRule.RulePrecedence = ruleSetting.Value;
                                                break;
                                            case "lscommon:RuleStatus":
                                                singleRule.RuleStatus = ruleSetting.Value;
                                                break;
                                            case "lscommon:RuleType":
                                                singleRule.RuleType = ruleSetting.Value;
                                                break;
                                            case "lscommon:AddressTemplateName":
                                                singleRule.AddressTemplateName = ruleSetting.Value;
                                                break;
                                            case "lscommon:ServiceTemplateName":
                                                singleRule.ServiceTemplateName = ruleSetting.Value;
                                                break;
                                            case "lscommon:RuleAction":
                                                XPathNodeIterator actionIterator = ruleSetting.SelectChildren(XPathNodeType.Element);
                                                singleRule.RuleAction = new IPSecFirewallPolicyRulesPolicyRuleRuleAction();
                                                foreach (XPathNavigator actionSetting in actionIterator)
                                                {
                                                    String action = actionSetting.Name;
                                                    switch (action)
                                                    {
                                                        case "lscommon:ActionType":
                                                            singleRule.RuleAction.ActionType = actionSetting.Value;
                                                            break;
                                                        // The element spelling "IPsecTemplateName" maps to
                                                        // the IPSecTemplateName property, and the writer
                                                        // emits the same element spelling.
                                                        case "lscommon:IPsecTemplateName":
                                                            singleRule.RuleAction.IPSecTemplateName = actionSetting.Value;   
                                                            break;
                                                    }

                                                }
                                                break;

                                        }
                                    }
                                    ruleList.Add(singleRule);
                                }
                                ip.PolicyRules = ruleList;
                                break;
                            case "lscommon:IPsecTemplates":
                                XPathNodeIterator templateIterator = ipsecVal.SelectChildren(XPathNodeType.Element);
                                List<IPSecFirewallIPsecTemplate> templateList = new List<IPSecFirewallIPsecTemplate>();
                                // Each IPsecTemplates child becomes one template. Its ProtocolInfo
                                // and IKEv1Config objects are created fresh each time their
                                // element appears.
                                foreach (XPathNavigator IPsecTemp in templateIterator)
                                {
                                    IPSecFirewallIPsecTemplate singleTemplate = new IPSecFirewallIPsecTemplate();
                                    XPathNodeIterator templateIter = IPsecTemp.SelectChildren(XPathNodeType.Element);
                                    foreach (XPathNavigator templateSetting in templateIter)
                                    {
                                        String template = templateSetting.Name;
                                        switch (template)
                                        {
                                            case "lscommon:IPsecTemplateName":
                                                singleTemplate.IPsecTemplateName = templateSetting.Value;
                                                break;
                                            case "lscommon:IPsecTemplateType":
                                                singleTemplate.IPsecTemplateType = templateSetting.Value;
                                                break;
                                            case "lscommon:ProtocolInfo":
                                                XPathNodeIterator protocolIter = templateSetting.SelectChildren(XPathNodeType.Element);
                                                singleTemplate.ProtocolInfo = new IPSecFirewallIPsecTemplatesIPsecTemplateProtocolInfo();
                                                // Both method lists start empty, so repeated
                                                // EncryptionMethod and AuthenticationMethod children
                                                // accumulate in document order. A template with no
                                                // ProtocolInfo element keeps ProtocolInfo itself
                                                // null.
                                                singleTemplate.ProtocolInfo.EncryptionMethod = new List<string>();
                                                singleTemplate.ProtocolInfo.AuthenticationMethod = new List<string>();
                                                foreach (XPathNavigator protocolSetting in protocolIter)
                                                {
                                                    String protocol = protocolSetting.Name;
                                                    switch (protocol)
                                                    {
                                                        case "lscommon:EncapsulationType":
                                                            singleTemplate.ProtocolInfo.EncapsulationType = protocolSetting.Value;
                                                            break;
                                                        case "lscommon:CompressionMethod":
                                                            singleTemplate.ProtocolInfo.CompressionMethod = protocolSetting.Value;
                                                            break;
                                                        case "lscommon:ProtocolType":
                                                            singleTemplate.ProtocolInfo.ProtocolType = protocolSetting.Value;    
                                                            break;
                                                        case "lscommon:EncryptionMethod":
                                                            // An empty EncryptionMethod element adds nothing. An
                                                            // empty AuthenticationMethod element below is still
                                                            // added, as an empty string.
                                                            if (protocolSetting.Value != "")
                                                            {
                                                                singleTemplate.ProtocolInfo.EncryptionMethod.Add(protocolSetting.Value);
                                                            }
                                                            break;
                                                        case "lscommon:AuthenticationMethod":
                                                            singleTemplate.ProtocolInfo.AuthenticationMethod.Add(protocolSetting.Value);
                                                            break;
                                                        case "lscommon:TunnelPeerAddresses":
                                                            XPathNodeIterator tunnelIter = protocolSetting.SelectChildren(XPathNodeType.Element);
                                                            // TunnelPeerAddresses stays null unless the element
                                                            // is present. WriteIPsec emits it only when it is
                                                            // non-null.
                                                            singleTemplate.ProtocolInfo.TunnelPeerAddresses = new TunnelPeerAddresses();
                                                            foreach (XPathNavigator tunnelSetting in tunnelIter)
                                                            {
                                                                String tunnel = tunnelSetting.Name;
                                                                switch (tunnel)
                                                                {
                                                                    case "lscommon:LocalAddress":
                                                                        singleTemplate.ProtocolInfo.TunnelPeerAddresses.LocalAddress = tunnelSetting.Value;
                                                                        break;
                                                                    case "lscommon:RemoteAddress":
                                                                        singleTemplate.ProtocolInfo.TunnelPeerAddresses.RemoteAddress = tunnelSetting.Value;
                                                                        break;
                                                                }
                                                            }
                                                            break;
                                                        case "lscommon:ExtendedSequenceNumberSize":
                                                            singleTemplate.ProtocolInfo.ExtendedSequenceNumberSize = protocolSetting.Value;
                                                            break;
                                                    }


                                                }
                                                break;
                                            case "lscommon:NegotiationMethod":
                                                // Stored in NegotiationMethodField as raw text, like
                                                // the other scalar settings.
                                                singleTemplate.NegotiationMethodField = templateSetting.Value;
                                                break;
                                            case "lscommon:IKEv1Config":
                                                XPathNodeIterator configIter = templateSetting.SelectChildren(XPathNodeType.Element);
                                                singleTemplate.IKEv1Config = new IPSecFirewallIPsecTemplatesIPsecTemplateIKEv1Config();
                                                // All three IKEv1 lists start empty, so repeated
                                                // DHGroup, EncryptionMethod and AuthenticationMethod
                                                // children accumulate in document order.
                                                singleTemplate.IKEv1Config.DHGroup = new List<string>();
                                                singleTemplate.IKEv1Config.EncryptionMethod = new List<string>();
                                                singleTemplate.IKEv1Config.AuthenticationMethod = new List<string>();
                                                foreach (XPathNavigator configSetting in configIter)
                                                {
                                                    String config = configSetting.Name;
                                                   switch (config)
                                                   {
                                                       case "lscommon:PFS":
                                                           // PFS has its own DHGroup list. A DHGroup inside PFS
                                                           // goes only to DHGroupField, apart from the
                                                           // IKEv1Config-level DHGroup handled below.
                                                           singleTemplate.IKEv1Config.Pfs = new IPSecFirewallIPsecTemplatesIPsecTemplateIKEv1ConfigPFS();
                                                           singleTemplate.IKEv1Config.Pfs.DHGroupField = new List<string>();
                                                           XPathNodeIterator pfsIter = configSetting.SelectChildren(XPathNodeType.Element);
                                                           foreach (XPathNavigator pfsSetting in pfsIter)
                                                           {
                                                               String pfs = pfsSetting.Name;
                                                               switch (pfs)
                                                               {
                                                                   case "lscommon:PFSFlags":
                                                                       singleTemplate.IKEv1Config.Pfs.PfsFlagsField = pfsSetting.Value;
                                                                       break;
                                                                   case "lscommon:DHGroup":
                                                                       singleTemplate.IKEv1Config.Pfs.DHGroupField.Add(pfsSetting.Value);
                                                                       break;
                                                               }
                                                           }
                                                           break;
                                                       case "lscommon:ReplayDetection":
                                                           singleTemplate.IKEv1Config.ReplayDetection = configSetting.Value;
                                                           break;
                                                       case "lscommon:DHGroup":
                                                           singleTemplate.IKEv1Config.DHGroup.Add(configSetting.Value);
                                                           break;
                                                       case "lscommon:Phase1Authentication":
                                                           // Phase1Authentication is built only when present.
                                                           // WriteIPsec reads its AuthenticationType without
                                                           // checking it for null.
                                                           singleTemplate.IKEv1Config.Phase1Authentication = new IPSecFirewallIPsecTemplatesIPsecTemplateIKEv1ConfigPhase1Authentication();
                                                           XPathNodeIterator authIter = configSetting.SelectChildren(XPathNodeType.Element);
                                                           foreach (XPathNavigator authSetting in authIter)
                                                           {
                                                               String auth = authSetting.Name;
                                                               switch (auth)
                                                               {
                                                                   case "lscommon:AuthenticationType":
                                                                       singleTemplate.IKEv1Config.Phase1Authentication.AuthenticationType = authSetting.Value;
                                                                       break;

                                                                   case "lscommon:PreSharedKey":
                                                                       singleTemplate.IKEv1Config.Phase1Authentication.PreSharedKey = authSetting.Value;
                                                                       break;
                                                                   case "lscommon:PreSharedKeyType":
                                                                       // Holds two text fields read from its children.
                                                                       // WriteIPsec writes it only when AuthenticationType
                                                                       // is not "certificates".
                                                                       singleTemplate.IKEv1Config.Phase1Authentication.PreSharedKeyType = new PreSharedKeyType();
                                                                       XPathNodeIterator keyIter = authSetting.SelectChildren(XPathNodeType.Element);
                                                                       foreach (XPathNavigator keySetting in keyIter)
                                                                       {
                                                                           String key = keySetting.Name;
                                                                           switch (key)
                                                                           {
                                                                               case "lscommon:KeyEncodingType":
                                                                                   singleTemplate.IKEv1Config.Phase1Authentication.PreSharedKeyType.KeyEncodingType = keySetting.Value;
                                                                                   break;
                                                                               case "lscommon:AuthenticationMethod":
                                                                                   singleTemplate.IKEv1Config.Phase1Authentication.PreSharedKeyType.AuthenticationMethod = keySetting.Value;
                                                                                   break;
                                                                           }
                                                                       }
                                                                       break;
                                                               }
                                                           }
                                                           break;
                                                       case "lscommon:Phase1NegotiationMode":
                                                           singleTemplate.IKEv1Config.Phase1NegotiationMode = configSetting.Value;
                                                           break;
                                                       case "lscommon:EncryptionMethod":
                                                           singleTemplate.IKEv1Config.EncryptionMethod.Add(configSetting.Value);
                                                           break;
                                                       case "lscommon:AuthenticationMethod":
                                                           singleTemplate.IKEv1Config.AuthenticationMethod.Add(configSetting.Value);
                                                           break;
                                                       case "lscommon:Phase1SALifetime":
                                                           singleTemplate.IKEv1Config.Phase1SALifetime = new SALifetime();
                                                           XPathNodeIterator phase1Iter = configSetting.SelectChildren(XPathNodeType.Element);
                                                           foreach (XPathNavigator phase1Setting in phase1Iter)
                                                           {
                                                               // NumberSeconds and NumberKilobytes stay as text. An
                                                               // absent NumberKilobytes remains null, which the
                                                               // writer checks before emitting it.
                                                               if (phase1Setting.Name == "lscommon:NumberSeconds")
                                                               {
                                                                   singleTemplate.IKEv1Config.Phase1SALifetime.NumberSeconds = phase1Setting.Value;
                                                               }
                                                               else if (phase1Setting.Name == "lscommon:NumberKilobytes")
                                                               {
                                                                   singleTemplate.IKEv1Config.Phase1SALifetime.NumberKilobytes = phase1Setting.Value;
                                                               }
                                                           }
                                                           break;
                                                       case "lscommon:Phase2SALifetime":
                                                           // Same handling as Phase1SALifetime, into a separate
                                                           // SALifetime object.
                                                           singleTemplate.IKEv1Config.Phase2SALifetime = new SALifetime();
                                                           XPathNodeIterator phase2Iter = configSetting.SelectChildren(XPathNodeType.Element);
                                                           foreach (XPathNavigator phase2Setting in phase2Iter)
                                                           {
                                                               if (phase2Setting.Name == "lscommon:NumberSeconds")
                                                               {
                                                                   singleTemplate.IKEv1Config.Phase2SALifetime.NumberSeconds = phase2Setting.Value;
                                                               }
                                                               else if (phase2Setting.Name == "lscommon:NumberKilobytes")
                                                               {
                                                                   singleTemplate.IKEv1Config.Phase2SALifetime.NumberKilobytes = phase2Setting.Value;
                                                               }
                                                           }
                                                           break;
                                                   }
                                                }
                                                break;
                                        }
                                    }
                                    templateList.Add(singleTemplate);
                                }
                                ip.IPsecTemplates = templateList;
                                break;
                            case "lscommon:Services":
                                XPathNodeIterator serviceIter = ipsecVal.SelectChildren(XPathNodeType.Element);
                                List<IPSecFirewallService> serviceList = new List<IPSecFirewallService>();
                                // Each Services child becomes one service. Both port ranges are
                                // filled the same way, and Port and PortRange are left null when
                                // absent.
                                foreach (XPathNavigator serviceValues in serviceIter)
                                {
                                    IPSecFirewallService singleService = new IPSecFirewallService();
                                    XPathNodeIterator serviceListIter = serviceValues.SelectChildren(XPathNodeType.Element);
                                    foreach (XPathNavigator service in serviceListIter)
                                    {
                                        String serviceName = service.Name;
                                        switch (serviceName)
                                        {
                                            case "lscommon:ServiceName":
                                                singleService.ServiceName = service.Value;
                                                break;
                                            case "lscommon:ServiceType":
                                                singleService.ServiceType = service.Value;
                                                break;
                                            case "lscommon:ServiceId":
                                                singleService.ServiceId = service.Value;
                                                break;
                                            case "lscommon:ConfiguredBy":
                                                singleService.ConfiguredBy = service.Value;
                                                break;
                                            case "lscommon:ServiceTransportType":
                                                singleService.ServiceTransportType = service.Value;
                                                break;
                                            case "lscommon:ServiceSendPortRange":
                                                XPathNodeIterator serviceSendIter = service.SelectChildren(XPathNodeType.Element);
                                                singleService.ServiceSendPortRange = new IPSecFirewallServicesServicePortRange();
                                                foreach (XPathNavigator sendSetting in serviceSendIter)
                                                {
                                                    String send = sendSetting.Name;
                                                    switch (send)
                                                    {
                                                        case "lscommon:RangeType":
                                                            singleService.ServiceSendPortRange.RangeType = sendSetting.Value;
                                                            break;
                                                        case "lscommon:Port":
                                                            singleService.ServiceSendPortRange.Port = sendSetting.Value;
                                                            break;
                                                        case "lscommon:PortRange":
                                                            // PortStart and PortEnd are stored in RangeStart and
                                                            // RangeEnd. Element and property names differ here,
                                                            // and the writer maps them back.
                                                            singleService.ServiceSendPortRange.Range = new PortRange();
                                                            XPathNodeIterator sendIter = sendSetting.SelectChildren(XPathNodeType.Element);
                                                            foreach (XPathNavigator rangeSetting in sendIter)
                                                            {
                                                                String range = rangeSetting.Name;
                                                                switch (range)
                                                                {
                                                                    case "lscommon:PortStart":
                                                                        singleService.ServiceSendPortRange.Range.RangeStart = rangeSetting.Value;
                                                                        break;
                                                                    case "lscommon:PortEnd":
                                                                        singleService.ServiceSendPortRange.Range.RangeEnd = rangeSetting.Value;
                                                                        break;
                                                                }
                                                            }
                                                            break;

                                                    }
                                                }
                                                break;
                                            case "lscommon:ServiceRecvPortRange":
                                                XPathNodeIterator serviceRecvIter = service.SelectChildren(XPathNodeType.Element);
                                                singleService.ServiceRecvPortRange = new IPSecFirewallServicesServicePortRange();
                                                foreach (XPathNavigator recvSetting in serviceRecvIter)
                                                {
                                                    String recv = recvSetting.Name;
                                                    switch (recv)
                                                    {
                                                        case "lscommon:RangeType":
                                                            singleService.ServiceRecvPortRange.RangeType = recvSetting.Value;
                                                            break;
                                                        case "lscommon:Port":
                                                            singleService.ServiceRecvPortRange.Port = recvSetting.Value;
                                                            break;
                                                        case "lscommon:PortRange":
                                                            singleService.ServiceRecvPortRange.Range = new PortRange();
                                                            XPathNodeIterator recvIter = recvSetting.SelectChildren(XPathNodeType.Element);
                                                            foreach (XPathNavigator rangeSetting in recvIter)
                                                            {
                                                                String range = rangeSetting.Name;
                                                                switch (range)
                                                                {
                                                                    case "lscommon:PortStart":
                                                                        singleService.ServiceRecvPortRange.Range.RangeStart = rangeSetting.Value;
                                                                        break;
                                                                    case "lscommon:PortEnd":
                                                                        singleService.ServiceRecvPortRange.Range.RangeEnd = rangeSetting.Value;
                                                                        break;
                                                                }
                                                            }
                                                            break;

                                                    }
                                                }
                                                break;
                                        }
                                    }
                                    serviceList.Add(singleService);
                                }
                                ip.Services = serviceList;
                                break;

                            case "lscommon:ServiceTemplates":
                                XPathNodeIterator tempIterator = ipsecVal.SelectChildren(XPathNodeType.Element);
                                List<IPSecFirewallServiceTemplate> tempList = new List<IPSecFirewallServiceTemplate>();
                                // Each ServiceTemplates child becomes one template. Its Services
                                // list is created only when a Services child appears and otherwise
                                // stays null; the writer checks for that.
                                foreach (XPathNavigator serviceTemp in tempIterator)
                                {
                                    IPSecFirewallServiceTemplate singleServiceTemp = new IPSecFirewallServiceTemplate();
                                    XPathNodeIterator tempIter = serviceTemp.SelectChildren(XPathNodeType.Element);
                                    foreach (XPathNavigator tempSetting in tempIter)
                                    {
                                        String servicetemp = tempSetting.Name;
                                        switch (servicetemp)
                                        {
                                            case "lscommon:ServiceTemplateName":
                                                singleServiceTemp.ServiceTemplateName = tempSetting.Value;
                                                break;
                                            case "lscommon:ServiceTemplateType":
                                                singleServiceTemp.ServiceTemplateType = tempSetting.Value;
                                                break;
                                            case "lscommon:Services":
                                                singleServiceTemp.Services = new List<String>();
                                                XPathNodeIterator servicesIter = tempSetting.SelectChildren(XPathNodeType.Element);
                                                foreach (XPathNavigator serviceSetting in servicesIter)
                                                {
                                                   // Only ServiceId children are collected as plain id
                                                   // strings. Other children of Services are ignored.
                                                   if (serviceSetting.Name == "lscommon:ServiceId")
                                                    {
                                                        singleServiceTemp.Services.Add(serviceSetting.Value);
                                                    }
                                                }
                                                break;
                                        }
                                    }
                                    tempList.Add(singleServiceTemp);
                                }
                                ip.ServiceTemplates = tempList;
                                break;
                        }
                    }
                }
                // Assigned after all IPSec elements have been read. With no IPSec element, the
                // freshly constructed IPSec object is still stored, with nothing filled in.
                lab.ValueIPSecItem = ip;
            }

            else if (lab.ValueType == ValueTypeType.Role)
            {
                List<RbacRole> valueRole = new List<RbacRole>();
                // Each RbacRole child is read into a new RbacRole. As in the IPSec branch, its
                // children are matched on their lscommon-prefixed Name.
                XPathNodeIterator roles = labNav.Select(pathBuilder.QualifiedXPath(new String[] { "RbacRole" }), LocksmithXml.CommonNsMgr);
                foreach (XPathNavigator role in roles)
                {
                    XPathNodeIterator roleChildren = role.SelectChildren(XPathNodeType.Element);
                    RbacRole roleItem = new RbacRole();
                    foreach (XPathNavigator roleChild in roleChildren)
                    {
                        String roleChildName = roleChild.Name;
                        switch (roleChildName)
                        {
                            case "lscommon:RoleType":
                                roleItem.RoleType = roleChild.Value;
                                break;
                            case "lscommon:DeviceRole":
                                roleItem.DeviceRole = roleChild.Value;
                                break;
                            case "lscommon:DeviceRoleName":
                                roleItem.DeviceRoleName = roleChild.Value;
                                break;
                            case "lscommon:Permissions":
                                XPathNodeIterator perIter = roleChild.SelectChildren(XPathNodeType.Element);
                                roleItem.Permissions = new List<RolePermission>();
                                // Each Permissions child becomes one RolePermission, regardless of
                                // its element name. A role without a Permissions element leaves
                                // the property as constructed, and the writer treats a null list
                                // as empty.
                                foreach (XPathNavigator perChild in perIter)
                                {
                                    XPathNodeIterator perElements = perChild.SelectChildren(XPathNodeType.Element);
                                    RolePermission roleP = new RolePermission();
                                    foreach (XPathNavigator element in perElements)
                                    {
                                        String elementName = element.Name;
                                        switch (elementName)
                                        {
                                            case "lscommon:PermissionValue":
                                                roleP.PermissionValue = element.Value;
                                                break;
                                            case "lscommon:Selected":
                                                // Only the exact text "true" gives true. "True", "1"
                                                // or an empty element all give false. The writer's
                                                // lowercased Boolean text, "true" or "false",
                                                // matches this test.
                                                roleP.Selected = element.Value == "true" ? true : false;
                                                break;
                                        }
                                    }
                                    roleItem.Permissions.Add(roleP);
                                }
                                break;

                            case "lscommon:DefaultAccessGranted":
                                // Same exact-match rule as Selected: "true" maps to true and any
                                // other text maps to false.
                                roleItem.DefaultAccessGranted = roleChild.Value == "true" ? true : false;
                                break;
                        }
                    }

                    valueRole.Add(roleItem);
                }
                lab.ValueListRbac = valueRole;
            }

            else if (lab.ValueType == ValueTypeType.AssignRoles)
            {
                List<AssignRole> valueAssignRoles = new List<AssignRole>();
                // AssignRole children carry four text fields. Unknown children are skipped, and
                // missing ones leave their field unset.
                XPathNodeIterator roles = labNav.Select(pathBuilder.QualifiedXPath(new String[] { "AssignRole" }), LocksmithXml.CommonNsMgr);
                foreach (XPathNavigator role in roles)
                {
                    XPathNodeIterator roleChildren = role.SelectChildren(XPathNodeType.Element);
                    AssignRole assignRole = new AssignRole();
                    foreach (XPathNavigator roleChild in roleChildren)
                    {
                       
                        String roleChildName = roleChild.Name;
                        switch (roleChildName)
                        {
                            case "lscommon:Name":
                                assignRole.Name = roleChild.Value;
                                break;
                            case "lscommon:Type":
                                assignRole.Type = roleChild.Value;
                                break;
                            case "lscommon:RoleName":
                                assignRole.RoleName = roleChild.Value;
                                break;
                            case "lscommon:SignInMethod":
                                assignRole.SignInMethod = roleChild.Value;
                                break;
                        }
                    }

                    valueAssignRoles.Add(assignRole);
                }
                lab.ValueListAssignRole = valueAssignRoles;
            }

            else
            {
                List<String> valueList = new List<String>();
                // Collects the text of each Value child in document order. With no Value children,
                // ValueList ends up as an empty list rather than null.
                XPathNodeIterator vals = labNav.Select(pathBuilder.QualifiedXPath(new String[] { ValueElement }), LocksmithXml.CommonNsMgr);
                foreach (XPathNavigator val in vals)
                {
                    valueList.Add(val.Value);
                }

                lab.ValueList = valueList;
            }
        }

        /// <summary>
        /// Each KeyValuePair must contain both a Key and a Value child. SelectSingleNode returns
        /// null for a missing one, and reading .Value on it throws NullReferenceException.
        /// Duplicate keys make Dictionary.Add throw ArgumentException, so two pairs with Key "a"
        /// stop the parse. Dictionary and OrderedList are both stored in the same ValueDictionary.
        /// </summary>
        private static void InitKeyValuePairs(XPathNavigator labNav, LabelValue lab)
        {

            XPathBuilder pathBuilder = new XPathBuilder(LocksmithXml.CommonPrefix);
            Dictionary<String, String> valueDict = new Dictionary<String, String>();

            // Selects the KeyValuePair children of the label element. Each one yields exactly one
            // dictionary entry.
            XPathNodeIterator vals = labNav.Select(pathBuilder.QualifiedXPath(new String[] { KeyValuePairElement }), LocksmithXml.CommonNsMgr);
            foreach (XPathNavigator val in vals)
            {
                String key = val.SelectSingleNode(pathBuilder.QualifiedXPath(new String[] { KeyElement }), LocksmithXml.CommonNsMgr).Value;
                String value = val.SelectSingleNode(pathBuilder.QualifiedXPath(new String[] { ValueElement }), LocksmithXml.CommonNsMgr).Value;
                valueDict.Add(key, value);
            }

            lab.ValueDictionary = valueDict;
        }

        #endregion
    
        #region Write LabelValue

        /// <summary>
        /// Builds a fresh document through CreateLabelValueNavigator and returns the LabelValue
        /// element, including its own markup, as a string.
        /// </summary>
        public static String CreateLabelValueXmlString(LabelValue label)
        {
            return CreateLabelValueNavigator(label).OuterXml;
        }

        /// <summary>
        /// Creates an empty document whose root is LabelValue, set up with PolicyMgr's common
        /// schema. It writes the label into the root context and returns a navigator on that root's
        /// document node.
        /// </summary>
        public static XPathNavigator CreateLabelValueNavigator(LabelValue label)
        {
            EapXmlDocument labelDoc = new EapXmlDocument();
            labelDoc.LoadEmptyDocument(LabelValueElement, new String[] { PolicyMgr.GetCommonSchema() });
            WriteLabelValueToDoc(label, labelDoc, labelDoc.RootContext);

            return labelDoc.RootContext.DocumentNode.CreateNavigator();
        }

        /// <summary>
        /// Writes ValueContents and ValueType first, then the children chosen by the same pair of
        /// enums the reader switches on. A ValueContents other than the four handled here writes
        /// only those two values.
        /// </summary>
        public static void WriteLabelValueToDoc(LabelValue label, EapXmlDocument doc, ParticleTreeNode context)
        {
         
            XmlQualifiedName el = new XmlQualifiedName(ValueContentsAttribute, LocksmithXml.CommonUri);
            // Both enum names are lowercased, for example OrderedList becomes "orderedlist". The
            // reader's case-insensitive Enum.Parse maps the text back to the member.
            doc.InsertNodeValue(el, context, label.ValueContents.ToString().ToLower());
            el = new XmlQualifiedName(ValueTypeAttribute, LocksmithXml.CommonUri);
            doc.InsertNodeValue(el, context, label.ValueType.ToString().ToLowerInvariant());
            

            switch (label.ValueContents)
            {
                case ValueContentsType.Value:
                case ValueContentsType.List:
                    // Within Value or List, the ValueType picks the writer, matching InitValue's
                    // branches. Role, AssignRoles and IPSec have structured writers, and every
                    // other type writes plain Value elements.
                    if (label.ValueType == ValueTypeType.Role)
                    {
                        WriteRbacRoleList(label, doc, context);
                    } 
                    else if (label.ValueType == ValueTypeType.AssignRoles)
                    {
                        WriteAssignRoleList(label, doc, context);
                    }
                    else if (label.ValueType == ValueTypeType.IPSec)
                    {
                        WriteIPsec(label, doc, context);
                    }
                    else
                    {
                        WriteValue(label, doc, context);
                    }
                    break;
                case ValueContentsType.OrderedList:
                case ValueContentsType.Dictionary:
                    WriteKeyValuePairs(label, doc, context);
                    break;
            }
        }
        #region Write Data Sets

        /// <summary>
        /// Writes one Value element per string in ValueList. The first is inserted under context,
        /// and each later one is added by repeating the previous node. For example, a list of three
        /// strings inserts item 0 and then repeats twice for items 1 and 2. An empty list writes
        /// nothing, and ValueList must not be null.
        /// </summary>
        private static void WriteValue (LabelValue label, EapXmlDocument labelDoc, ParticleTreeNode context)
        {
            XmlQualifiedName el = new XmlQualifiedName(CommonObjectParser.ValueElement, LocksmithXml.CommonUri);
            if (label.ValueList.Count > 0)
            {
                ParticleTreeNode valNode;
                labelDoc.InsertNode(el, context, out valNode);
                valNode.DocumentNode.InnerText = label.ValueList[0];
                for (int i = 1; i < label.ValueList.Count; i++)
                {
                    // AddRepeatedElement takes the last Value node and hands back the new one
                    // through ref. valNode therefore tracks the most recent element, and each
                    // string's text lands on its own node.
                    labelDoc.AddRepeatedElement(valNode, ref valNode);
                    valNode.DocumentNode.InnerText = label.ValueList[i];
                }
            }
        }

       

        /// <summary>
        /// Writes one KeyValuePair per dictionary entry, in the dictionary's enumeration order. The
        /// first pair is inserted under context, and later ones repeat the previous pair node. An
        /// empty dictionary writes nothing.
        /// </summary>
        private static void WriteKeyValuePairs(LabelValue label, EapXmlDocument labelDoc, ParticleTreeNode context)
        {
            XmlQualifiedName el;
            ParticleTreeNode kvpNode = null;
            foreach (KeyValuePair<String, String> kvp in label.ValueDictionary)
            {
                el = new XmlQualifiedName(CommonObjectParser.KeyValuePairElement, LocksmithXml.CommonUri);
                if (kvpNode == null)
                {
                    labelDoc.InsertNode(el, context, out kvpNode);
                }
                else
                {
                    labelDoc.AddRepeatedElement(kvpNode, ref kvpNode);
                }
                el = new XmlQualifiedName(CommonObjectParser.KeyElement, LocksmithXml.CommonUri);
                // Key and Value are inserted with their text under the current pair node. This is
                // the layout InitKeyValuePairs reads back.
                labelDoc.InsertNodeValue(el, kvpNode, kvp.Key);
                el = new XmlQualifiedName(CommonObjectParser.ValueElement, LocksmithXml.CommonUri);
                labelDoc.InsertNodeValue(el, kvpNode, kvp.Value);
            }
        }

       
        /// <summary>
        /// Writes one RbacRole per entry, with its four scalar children and a Permissions element
        /// holding one RolePermission per permission. roleNode is reused for the nested Permissions
        /// and RolePermission nodes, so parentRoleNode keeps the first RbacRole as the node to
        /// repeat. ValueListRbac must not be null.
        /// </summary>
        private static void WriteRbacRoleList(LabelValue label, EapXmlDocument labelDoc, ParticleTreeNode context)
        {
            XmlQualifiedName el;
            ParticleTreeNode roleNode = null;
            ParticleTreeNode parentRoleNode = null;
            foreach (RbacRole rolelist in label.ValueListRbac)
            {
                el = new XmlQualifiedName("RbacRole", LocksmithXml.CommonUri);
                if (parentRoleNode == null)
                {
                    labelDoc.InsertNode(el, context, out roleNode);
                    parentRoleNode = roleNode;
                }
                else
                {
                    // After the previous role, roleNode points into that role's permissions. It is
                    // reset to the first RbacRole node, which is the node passed for repeating.
                    roleNode = parentRoleNode;
                    labelDoc.AddRepeatedElement(roleNode, ref roleNode);
                }
                el = new XmlQualifiedName("RoleType", LocksmithXml.CommonUri);
                labelDoc.InsertNodeValue(el, roleNode, rolelist.RoleType);
                el = new XmlQualifiedName("DeviceRole", LocksmithXml.CommonUri);
                labelDoc.InsertNodeValue(el, roleNode, rolelist.DeviceRole);
                el = new XmlQualifiedName("DeviceRoleName", LocksmithXml.CommonUri);
                labelDoc.InsertNodeValue(el, roleNode, rolelist.DeviceRoleName);
                el = new XmlQualifiedName("DefaultAccessGranted", LocksmithXml.CommonUri);
                // Boolean.ToString gives "True" or "False", and lowercasing yields "true" or
                // "false". "true" is exactly the text InitValue tests for.
                labelDoc.InsertNodeValue(el, roleNode, rolelist.DefaultAccessGranted.ToString().ToLower());
               
                el = new XmlQualifiedName("Permissions", LocksmithXml.CommonUri);
                // roleNode now points at the new Permissions element, which becomes the context
                // for the nested loop.
                labelDoc.InsertNode(el, roleNode, out roleNode);

                //create nested permission list
                context = roleNode;
                // Later roles never insert under context again, because after the first role they
                // are added by repeating parentRoleNode. The reassignment above only steers this
                // role's permissions. Clearing roleNode makes the first permission an insert
                // rather than a repeat.
                roleNode = null;

                // A null Permissions list is treated as empty, so the role still gets an empty
                // Permissions element.
                foreach (RolePermission rolePer in rolelist.Permissions ?? new List<RolePermission>())
                {
                    el = new XmlQualifiedName("RolePermission", LocksmithXml.CommonUri);
                    if (roleNode == null)
                    {
                        labelDoc.InsertNode(el, context, out roleNode);
                    }
                    else
                    {
                        labelDoc.AddRepeatedElement(roleNode, ref roleNode);
                    }
                    el = new XmlQualifiedName("PermissionValue", LocksmithXml.CommonUri);
                    labelDoc.InsertNodeValue(el, roleNode, rolePer.PermissionValue);
                    el = new XmlQualifiedName("Selected", LocksmithXml.CommonUri);
                    labelDoc.InsertNodeValue(el, roleNode, rolePer.Selected.ToString().ToLower());
                }

            }
        }

       

        /// <summary>
        /// Writes one AssignRole element per entry, with Name, Type, RoleName and SignInMethod text
        /// children. The first is inserted under context, and each later one repeats the first
        /// AssignRole node kept in parentRoleNode. roleNode is never cleared here, so testing it
        /// for null identifies the first iteration.
        /// </summary>
        private static void WriteAssignRoleList(LabelValue label, EapXmlDocument labelDoc, ParticleTreeNode context)
        {
            XmlQualifiedName el;
            ParticleTreeNode roleNode = null;
            ParticleTreeNode parentRoleNode = null;

            foreach (AssignRole assignRole in label.ValueListAssignRole)
            {
                el = new XmlQualifiedName("AssignRole", LocksmithXml.CommonUri);
                if (roleNode == null)
                {
                    labelDoc.InsertNode(el, context, out roleNode);
                    parentRoleNode = roleNode;
                }
                else
                {
                    // Resets to the first AssignRole node before repeating it, the same anchoring
                    // used by WriteRbacRoleList.
                    roleNode = parentRoleNode;
                    labelDoc.AddRepeatedElement(roleNode, ref roleNode);
                }
                el = new XmlQualifiedName("Name", LocksmithXml.CommonUri);
                labelDoc.InsertNodeValue(el, roleNode, assignRole.Name);
                el = new XmlQualifiedName("Type", LocksmithXml.CommonUri);
                labelDoc.InsertNodeValue(el, roleNode, assignRole.Type);
                el = new XmlQualifiedName("RoleName", LocksmithXml.CommonUri);
                labelDoc.InsertNodeValue(el, roleNode, assignRole.RoleName);
                el = new XmlQualifiedName("SignInMethod", LocksmithXml.CommonUri);
                labelDoc.InsertNodeValue(el, roleNode, assignRole.SignInMethod);
            }
        }

        /// <summary>
        /// Builds plain XmlNodes with CreateNode and AppendChild rather than InsertNode, and hangs
        /// an lscommon:IPSec element on a node located from the document's structure. Sections are
        /// written in a fixed order: settings and status, advanced options, policy rules, address
        /// templates, service templates, services, then IPsec templates. InitValue matches by name,
        /// so that order does not affect reading here. Most nested objects are dereferenced without
        /// null checks, so ValueIPSecItem and its sections must be populated.
        /// </summary>
        private static void WriteIPsec(LabelValue label, EapXmlDocument labelDoc, ParticleTreeNode context)
        {
            IPSec ipsec = label.ValueIPSecItem;
            XmlNode ipsecNode = labelDoc.CreateNode(XmlNodeType.Element, "lscommon", "IPSec", LocksmithXml.CommonUri);

            XmlNode parentNode;
            // When the document's last child has no children, the IPSec element goes directly
            // under it. Otherwise it goes under the last child of the PolicyLabel whose Name is
            // 'PLIPSec', found through the document's namespace manager. If no such label exists,
            // SelectSingleNode returns null and reading LastChild throws NullReferenceException.
            if (labelDoc.LastChild.LastChild == null)
            {
                parentNode = labelDoc.LastChild;
            }
            else
            {
                parentNode = labelDoc.SelectSingleNode("//policy:PolicyLabel[policy:Name='PLIPSec']", labelDoc.NsMgr).LastChild;
            }
            parentNode.AppendChild(ipsecNode);
            // ipsecRoot is parentNode's first child, which is the IPSec element just appended when
            // parentNode had no earlier children. Every section below is appended under ipsecRoot.
            XmlNode ipsecRoot = parentNode.FirstChild;

            //specific settings and status
            XmlNode settingsNode = AppendIPsecElement(labelDoc, ipsecRoot, "IPSecSpecificSettings");
            // IPSecSpecificSettings and AdvancedPolicyOptions must be non-null here, since their
            // fields are read without checks.
            AppendIPsecValue(labelDoc, settingsNode, "Retries", ipsec.IPSecSpecificSettings.Retries);
            AppendIPsecValue(labelDoc, settingsNode, "RetransmitInterval", ipsec.IPSecSpecificSettings.RetransmitInterval);
            AppendIPsecValue(labelDoc, settingsNode, "DPDTimeInterval", ipsec.IPSecSpecificSettings.DPDTimeInterval);
            AppendIPsecValue(labelDoc, ipsecRoot, "PolicyStatus", ipsec.PolicyStatus);

            XmlNode optionsNode = AppendIPsecElement(labelDoc, ipsecRoot, "AdvancedPolicyOptions");
            AppendIPsecValue(labelDoc, optionsNode, "FailsafeOption", ipsec.AdvancedPolicyOptions.FailsafeOption);
            // Each bypass service becomes its own element, recreating the repeated elements the
            // reader collected into the list.
            foreach (String bypassService in ipsec.AdvancedPolicyOptions.BroadcastMulticastBypassService)
            {
                AppendIPsecValue(labelDoc, optionsNode, "BroadcastMulticastBypassService", bypassService);
            }

            //policy rules
            XmlNode rulesNode = AppendIPsecElement(labelDoc, ipsecRoot, "PolicyRules");
            // Each rule gets a PolicyRule element. RulePrecedence, RuleType and RuleAction's
            // ActionType are always written. RuleStatus, the two template names and
            // IPsecTemplateName are written only when non-null.
            foreach (IPSecFirewallPolicyRule rule in ipsec.PolicyRules)
            {
                XmlNode ruleNode = AppendIPsecElement(labelDoc, rulesNode, "PolicyRule");
                AppendIPsecValue(labelDoc, ruleNode, "RulePrecedence", rule.RulePrecedence);
                if (rule.RuleStatus != null)
                {
                    AppendIPsecValue(labelDoc, ruleNode, "RuleStatus", rule.RuleStatus);
                }
                AppendIPsecValue(labelDoc, ruleNode, "RuleType", rule.RuleType);
                if (rule.AddressTemplateName != null)
                {
                    AppendIPsecValue(labelDoc, ruleNode, "AddressTemplateName", rule.AddressTemplateName);
                }
                if (rule.ServiceTemplateName != null)
                {
                    AppendIPsecValue(labelDoc, ruleNode, "ServiceTemplateName", rule.ServiceTemplateName);
                }

                XmlNode actionNode = AppendIPsecElement(labelDoc, ruleNode, "RuleAction");
                AppendIPsecValue(labelDoc, actionNode, "ActionType", rule.RuleAction.ActionType);
                if (rule.RuleAction.IPSecTemplateName != null)
                {
                    AppendIPsecValue(labelDoc, actionNode, "IPsecTemplateName", rule.RuleAction.IPSecTemplateName);
                }
            }

            //address templates
            XmlNode addressTemplatesNode = AppendIPsecElement(labelDoc, ipsecRoot, "AddressTemplates");
            // Both address ranges must exist on every template. Within each range, RangeType is
            // always written, while IPAddress and IPAddressRange are written only when set,
            // matching what the reader leaves null.
            foreach (IPSecFirewallAddressTemplate addressTemplate in ipsec.AddressTemplates)
            {
                XmlNode addressTemplateNode = AppendIPsecElement(labelDoc, addressTemplatesNode, "AddressTemplate");
                AppendIPsecValue(labelDoc, addressTemplateNode, "AddressTemplateName", addressTemplate.AddressTemplateName);
                AppendIPsecValue(labelDoc, addressTemplateNode, "AddressTemplateType", addressTemplate.AddressTemplateType);

                XmlNode localRangeNode = AppendIPsecElement(labelDoc, addressTemplateNode, "LocalAddressRange");
                AppendIPsecValue(labelDoc, localRangeNode, "RangeType", addressTemplate.LocalAddressRange.RangeType);
                if (addressTemplate.LocalAddressRange.IPAddress != null)
                {
                    AppendIPsecValue(labelDoc, localRangeNode, "IPAddress", addressTemplate.LocalAddressRange.IPAddress);
                }
                if (addressTemplate.LocalAddressRange.IPAddressRange != null)
                {
                    XmlNode localIPRangeNode = AppendIPsecElement(labelDoc, localRangeNode, "IPAddressRange");
                    AppendIPsecValue(labelDoc, localIPRangeNode, "IPAddressStart", addressTemplate.LocalAddressRange.IPAddressRange.IPAddressStart);
                    AppendIPsecValue(labelDoc, localIPRangeNode, "IPAddressEnd", addressTemplate.LocalAddressRange.IPAddressRange.IPAddressEnd);
                }

                XmlNode remoteRangeNode = AppendIPsecElement(labelDoc, addressTemplateNode, "RemoteAddressRange");
                AppendIPsecValue(labelDoc, remoteRangeNode, "RangeType", addressTemplate.RemoteAddressRange.RangeType);
                if (addressTemplate.RemoteAddressRange.IPAddress != null)
                {
                    AppendIPsecValue(labelDoc, remoteRangeNode, "IPAddress", addressTemplate.RemoteAddressRange.IPAddress);
                }
                if (addressTemplate.RemoteAddressRange.IPAddressRange != null)
                {
                    XmlNode remoteIPRangeNode = AppendIPsecElement(labelDoc, remoteRangeNode, "IPAddressRange");
                    AppendIPsecValue(labelDoc, remoteIPRangeNode, "IPAddressStart", addressTemplate.RemoteAddressRange.IPAddressRange.IPAddressStart);
                    AppendIPsecValue(labelDoc, remoteIPRangeNode, "IPAddressEnd", addressTemplate.RemoteAddressRange.IPAddressRange.IPAddressEnd);
                }
            }

            //service templates
            XmlNode serviceTemplatesNode = AppendIPsecElement(labelDoc, ipsecRoot, "ServiceTemplates");
            // A template's Services element, with its ServiceId children, appears only when
            // Services is non-null. An empty list still writes an empty Services element.
            foreach (IPSecFirewallServiceTemplate serviceTemplate in ipsec.ServiceTemplates)
            {
                XmlNode serviceTemplateNode = AppendIPsecElement(labelDoc, serviceTemplatesNode, "ServiceTemplate");
                AppendIPsecValue(labelDoc, serviceTemplateNode, "ServiceTemplateName", serviceTemplate.ServiceTemplateName);
                AppendIPsecValue(labelDoc, serviceTemplateNode, "ServiceTemplateType", serviceTemplate.ServiceTemplateType);
                if (serviceTemplate.Services != null)
                {
                    XmlNode templateServicesNode = AppendIPsecElement(labelDoc, serviceTemplateNode, "Services");
                    foreach (String serviceId in serviceTemplate.Services)
                    {
                        AppendIPsecValue(labelDoc, templateServicesNode, "ServiceId", serviceId);
                    }
                }
            }

            //services
            XmlNode servicesNode = AppendIPsecElement(labelDoc, ipsecRoot, "Services");
            // Both port ranges must be non-null for every service. Inside each range, Port and
            // PortRange are optional and checked before writing.
            foreach (IPSecFirewallService service in ipsec.Services)
            {
                XmlNode serviceNode = AppendIPsecElement(labelDoc, servicesNode, "Service");
                AppendIPsecValue(labelDoc, serviceNode, "ServiceId", service.ServiceId);
                AppendIPsecValue(labelDoc, serviceNode, "ServiceName", service.ServiceName);
                AppendIPsecValue(labelDoc, serviceNode, "ServiceType", service.ServiceType);
                AppendIPsecValue(labelDoc, serviceNode, "ConfiguredBy", service.ConfiguredBy);
                AppendIPsecValue(labelDoc, serviceNode, "ServiceTransportType", service.ServiceTransportType);

                XmlNode sendNode = AppendIPsecElement(labelDoc, serviceNode, "ServiceSendPortRange");
                AppendIPsecValue(labelDoc, sendNode, "RangeType", service.ServiceSendPortRange.RangeType);
                if (service.ServiceSendPortRange.Port != null)
                {
                    AppendIPsecValue(labelDoc, sendNode, "Port", service.ServiceSendPortRange.Port);
                }
                if (service.ServiceSendPortRange.Range != null)
                {
                    XmlNode sendRangeNode = AppendIPsecElement(labelDoc, sendNode, "PortRange");
                    AppendIPsecValue(labelDoc, sendRangeNode, "PortStart", service.ServiceSendPortRange.Range.RangeStart);
                    AppendIPsecValue(labelDoc, sendRangeNode, "PortEnd", service.ServiceSendPortRange.Range.RangeEnd);
                }

                XmlNode recvNode = AppendIPsecElement(labelDoc, serviceNode, "ServiceRecvPortRange");
                AppendIPsecValue(labelDoc, recvNode, "RangeType", service.ServiceRecvPortRange.RangeType);
                if (service.ServiceRecvPortRange.Port != null)
                {
                    AppendIPsecValue(labelDoc, recvNode, "Port", service.ServiceRecvPortRange.Port);
                }
                if (service.ServiceRecvPortRange.Range != null)
                {
                    XmlNode recvRangeNode = AppendIPsecElement(labelDoc, recvNode, "PortRange");
                    AppendIPsecValue(labelDoc, recvRangeNode, "PortStart", service.ServiceRecvPortRange.Range.RangeStart);
                    AppendIPsecValue(labelDoc, recvRangeNode, "PortEnd", service.ServiceRecvPortRange.Range.RangeEnd);
                }
            }

            //IPsec templates
            XmlNode ipsecTemplatesNode = AppendIPsecElement(labelDoc, ipsecRoot, "IPsecTemplates");
            // For each template, ProtocolInfo, IKEv1Config, its Pfs, Phase1Authentication and both
            // SA lifetimes are required. TunnelPeerAddresses, the ProtocolInfo encryption list and
            // NumberKilobytes are optional, and PreSharedKeyType is needed only when the
            // authentication type is not "certificates".
            foreach (IPSecFirewallIPsecTemplate ipsecTemplate in ipsec.IPsecTemplates)
            {
                XmlNode templateNode = AppendIPsecElement(labelDoc, ipsecTemplatesNode, "IPsecTemplate");
                AppendIPsecValue(labelDoc, templateNode, "IPsecTemplateName", ipsecTemplate.IPsecTemplateName);
                AppendIPsecValue(labelDoc, templateNode, "IPsecTemplateType", ipsecTemplate.IPsecTemplateType);

                XmlNode protocolNode = AppendIPsecElement(labelDoc, templateNode, "ProtocolInfo");
                AppendIPsecValue(labelDoc, protocolNode, "EncapsulationType", ipsecTemplate.ProtocolInfo.EncapsulationType);
                AppendIPsecValue(labelDoc, protocolNode, "CompressionMethod", ipsecTemplate.ProtocolInfo.CompressionMethod);
                AppendIPsecValue(labelDoc, protocolNode, "ProtocolType", ipsecTemplate.ProtocolInfo.ProtocolType);
                // A null or empty encryption list writes no EncryptionMethod element. The reader
                // in turn drops EncryptionMethod elements whose text is empty.
                if (ipsecTemplate.ProtocolInfo.EncryptionMethod != null && ipsecTemplate.ProtocolInfo.EncryptionMethod.Count != 0)
                {
                    foreach (String encryption in ipsecTemplate.ProtocolInfo.EncryptionMethod)
                    {
                        AppendIPsecValue(labelDoc, protocolNode, "EncryptionMethod", encryption);
                    }
                }
                foreach (String authentication in ipsecTemplate.ProtocolInfo.AuthenticationMethod)
                {
                    AppendIPsecValue(labelDoc, protocolNode, "AuthenticationMethod", authentication);
                }
                if (ipsecTemplate.ProtocolInfo.TunnelPeerAddresses != null)
                {
                    XmlNode tunnelNode = AppendIPsecElement(labelDoc, protocolNode, "TunnelPeerAddresses");
                    AppendIPsecValue(labelDoc, tunnelNode, "LocalAddress", ipsecTemplate.ProtocolInfo.TunnelPeerAddresses.LocalAddress);
                    AppendIPsecValue(labelDoc, tunnelNode, "RemoteAddress", ipsecTemplate.ProtocolInfo.TunnelPeerAddresses.RemoteAddress);
                }

                AppendIPsecValue(labelDoc, templateNode, "NegotiationMethod", ipsecTemplate.NegotiationMethodField);

                XmlNode configNode = AppendIPsecElement(labelDoc, templateNode, "IKEv1Config");
                XmlNode pfsNode = AppendIPsecElement(labelDoc, configNode, "PFS");
                AppendIPsecValue(labelDoc, pfsNode, "PFSFlags", ipsecTemplate.IKEv1Config.Pfs.PfsFlagsField);
                // PFS DHGroup values go inside the PFS element. The IKEv1Config DHGroup list below
                // is written directly under IKEv1Config, and the reader keeps the two apart the
                // same way.
                foreach (String pfsGroup in ipsecTemplate.IKEv1Config.Pfs.DHGroupField)
                {
                    AppendIPsecValue(labelDoc, pfsNode, "DHGroup", pfsGroup);
                }
                AppendIPsecValue(labelDoc, configNode, "ReplayDetection", ipsecTemplate.IKEv1Config.ReplayDetection);
                foreach (String group in ipsecTemplate.IKEv1Config.DHGroup)
                {
                    AppendIPsecValue(labelDoc, configNode, "DHGroup", group);
                }

                XmlNode phase1AuthNode = AppendIPsecElement(labelDoc, configNode, "Phase1Authentication");
                AppendIPsecValue(labelDoc, phase1AuthNode, "AuthenticationType", ipsecTemplate.IKEv1Config.Phase1Authentication.AuthenticationType);
                // Compared exactly with "certificates". For any other text, including other
                // casing, the pre-shared key and its PreSharedKeyType are written, so
                // PreSharedKeyType must be non-null in that case.
                if (ipsecTemplate.IKEv1Config.Phase1Authentication.AuthenticationType != "certificates")
                {
                    AppendIPsecValue(labelDoc, phase1AuthNode, "PreSharedKey", ipsecTemplate.IKEv1Config.Phase1Authentication.PreSharedKey);
                    XmlNode keyTypeNode = AppendIPsecElement(labelDoc, phase1AuthNode, "PreSharedKeyType");
                    AppendIPsecValue(labelDoc, keyTypeNode, "KeyEncodingType", ipsecTemplate.IKEv1Config.Phase1Authentication.PreSharedKeyType.KeyEncodingType);
                    AppendIPsecValue(labelDoc, keyTypeNode, "AuthenticationMethod", ipsecTemplate.IKEv1Config.Phase1Authentication.PreSharedKeyType.AuthenticationMethod);
                }

                AppendIPsecValue(labelDoc, configNode, "Phase1NegotiationMode", ipsecTemplate.IKEv1Config.Phase1NegotiationMode);
                foreach (String encryption in ipsecTemplate.IKEv1Config.EncryptionMethod)
                {
                    AppendIPsecValue(labelDoc, configNode, "EncryptionMethod", encryption);
                }
                foreach (String authentication in ipsecTemplate.IKEv1Config.AuthenticationMethod)
                {
                    AppendIPsecValue(labelDoc, configNode, "AuthenticationMethod", authentication);
                }

                XmlNode phase1LifetimeNode = AppendIPsecElement(labelDoc, configNode, "Phase1SALifetime");
                // NumberSeconds is required, because ToString on a null string throws
                // NullReferenceException. NumberKilobytes is checked for null first.
                AppendIPsecValue(labelDoc, phase1LifetimeNode, "NumberSeconds", ipsecTemplate.IKEv1Config.Phase1SALifetime.NumberSeconds.ToString());
                if (ipsecTemplate.IKEv1Config.Phase1SALifetime.NumberKilobytes != null)
                {
                    AppendIPsecValue(labelDoc, phase1LifetimeNode, "NumberKilobytes", ipsecTemplate.IKEv1Config.Phase1SALifetime.NumberKilobytes.ToString());
                }

                XmlNode phase2LifetimeNode = AppendIPsecElement(labelDoc, configNode, "Phase2SALifetime");
                AppendIPsecValue(labelDoc, phase2LifetimeNode, "NumberSeconds", ipsecTemplate.IKEv1Config.Phase2SALifetime.NumberSeconds.ToString());
                if (ipsecTemplate.IKEv1Config.Phase2SALifetime.NumberKilobytes != null)
                {
                    AppendIPsecValue(labelDoc, phase2LifetimeNode, "NumberKilobytes", ipsecTemplate.IKEv1Config.Phase2SALifetime.NumberKilobytes.ToString());
                }
            }
        }

        /// <summary>
        /// Creates an empty element with the lscommon prefix in the common namespace and appends it
        /// as parent's last child. It returns the element so callers can nest further elements
        /// under it.
        /// </summary>
        private static XmlNode AppendIPsecElement(EapXmlDocument labelDoc, XmlNode parent, String name)
        {
            XmlNode node = labelDoc.CreateNode(XmlNodeType.Element, "lscommon", name, LocksmithXml.CommonUri);
            parent.AppendChild(node);
            return node;
        }

        /// <summary>
        /// Like AppendIPsecElement, but sets the element's text and returns nothing. Each call adds
        /// one more sibling, which is how repeated values such as DHGroup are written.
        /// </summary>
        private static void AppendIPsecValue(EapXmlDocument labelDoc, XmlNode parent, String name, String value)
        {
            XmlNode node = labelDoc.CreateNode(XmlNodeType.Element, "lscommon", name, LocksmithXml.CommonUri);
            node.InnerText = value;
            parent.AppendChild(node);
        }
        #endregion 



        #endregion

        #region ChoiceValue

        /// <summary>
        /// Reads IdChoice and EnabledChoice from the Choice element, then parses its LabelValue
        /// child. Both attributes are optional. Each attribute read ends with MoveToParent so the
        /// LabelValue selection runs from the Choice element. A Choice without a LabelValue child
        /// passes null on, which fails inside ParseLabelValue.
        /// </summary>
        public static ChoiceValue ParseChoiceValue(EapXmlDocument doc, XPathNavigator choiceNav, XPathBuilder pathBuild)
        {
            //Wrote this to read the dictionary into an object to better standardize the grabbing of values. 
            ChoiceValue choiceValue = new ChoiceValue();

            //Pull out the id. 
            Boolean find = choiceNav.MoveToAttribute(IdChoiceAttribute, LocksmithXml.CommonUri);
            if (find)
            {
                choiceValue.Id = choiceNav.Value;
                choiceNav.MoveToParent();
            }

            //Pull out whether or not the choice is enabled
            find = choiceNav.MoveToAttribute(EnabledChoiceAttribute, LocksmithXml.CommonUri);
            if (find)
            {
                // ValueAsBoolean follows xs:boolean, so "true", "false", "1" and "0" are accepted
                // and any other text throws FormatException.
                choiceValue.EnabledChoice = choiceNav.ValueAsBoolean;
                choiceNav.MoveToParent();
            }
            //Pull out the LabelValue that represents the value of the choice
            choiceValue.Value = ParseLabelValue(choiceNav.SelectSingleNode(pathBuild.QualifiedXPath(new String[] { LabelValueElement }), doc.NsMgr));

            return choiceValue;
        }

        /*
         * Parameters:
         *  The values of these parameters are created by parsing the variable PolicyMgr.ChoiceValuesSet, 
         *  which results in the following 2 dictionaries:
         * 
         * out choiceItemById is a dictionary of <ID of choice, ChoiceValue object) . The ChoiceValue object is pulled directly from the values defined in PolicyMgr. 
         * out choicesValues is a dictionary of <ID of the Enumeration Name for the choice collection, list of ChoiceValues defined in that collection)
         */
        public static void ParseChoiceValues(out Dictionary<String, ChoiceValue> choiceItemById, out Dictionary<String, List<ChoiceValue>> choicesValues)
        {
            Boolean find;
            // Marks the first string. That string is loaded with LoadAndValidateStrings into the
            // new document, and each later string is merged into the accumulated document, so
            // every choice definition ends up in one place.
            Boolean initializing = true;
            choiceItemById = new Dictionary<string, ChoiceValue>();
            choicesValues = new Dictionary<string, List<ChoiceValue>>();
            ChoiceValue curChoice;

            EapXmlDocument document = new EapXmlDocument();
            foreach (String choiceVal in PolicyMgr.ChoiceValuesSet)
            {
                if (initializing)
                {
                    document.LoadAndValidateStrings(choiceVal, new[] { PolicyMgr.GetCommonSchema() });
                    initializing = false;
                }
                else
                {
                    // MergeEapXmlDocument returns the document used from then on, so the result is
                    // reassigned and the next merge builds on it.
                    document = EapXml.MergeEapXmlDocument(document, choiceVal, new[] { PolicyMgr.GetCommonSchema() });
                }

            }

            // Paths use the merged document's default prefix rather than
            // LocksmithXml.CommonPrefix, and they resolve through document.NsMgr.
            XPathBuilder pathBuild = new XPathBuilder(document.DefaultPrefix);

            // Every Choice element anywhere in the merged document is parsed first. The ChoiceRef
            // lookup below can then see choices from all strings, whichever string defined the
            // set.
            XmlNodeList choiceNodesList = document.SelectNodes(pathBuild.QualifiedXPathRecursiveDescendant(true, new String[] { CommonObjectParser.ChoiceElement }), document.NsMgr);

            XPathNavigator rootNav;

            foreach (XmlNode choiceNode in choiceNodesList)
            {
                XPathNavigator choiceNav = choiceNode.CreateNavigator();
                curChoice = CommonObjectParser.ParseChoiceValue(document, choiceNav, pathBuild);
                // Keyed by ChoiceId. Two Choice elements giving the same id make Dictionary.Add
                // throw ArgumentException.
                choiceItemById.Add(curChoice.ChoiceId, curChoice);
            }

            // Second pass: each Choices set becomes a list of the ChoiceValues that its ChoiceRef
            // children name.
            XmlNodeList setNodesList = document.SelectNodes(pathBuild.QualifiedXPathRecursiveDescendant(true, new String[] { CommonObjectParser.ChoicesElement }), document.NsMgr);
            String idChoices = null;
            foreach (XmlNode setNode in setNodesList)
            {
                rootNav = setNode.CreateNavigator();

                // IdChoices is looked up in the namespace bound to the default prefix, whereas
                // ParseChoiceValue uses LocksmithXml.CommonUri.
                find = rootNav.MoveToAttribute(CommonObjectParser.IdChoicesAttribute, document.NsMgr.LookupNamespace(document.DefaultPrefix));
                if (find)
                {
                    idChoices = rootNav.Value;
                    rootNav.MoveToParent();
                }

                // ChoiceRef elements are selected relative to the Choices element, which rootNav
                // was moved back to after the attribute read.
                XPathNodeIterator itemNavs = rootNav.Select(pathBuild.QualifiedXPath(false, new String[] { CommonObjectParser.ChoiceRefElement }), document.NsMgr);


                List<ChoiceValue> choiceSet = new List<ChoiceValue>();
                foreach (XPathNavigator choiceNav in itemNavs)
                {
                    // A ChoiceRef whose text names no parsed Choice is skipped, so each set holds
                    // only resolved choices, in the order of their references.
                    find = choiceItemById.TryGetValue(choiceNav.Value, out curChoice);
                    if (find)
                    {
                        choiceSet.Add(curChoice);
                    }
                }
                // Each Choices element needs its own IdChoices value, since every set is added
                // under that key. A repeated key makes Add throw ArgumentException, and a null one
                // throws ArgumentNullException.
                choicesValues.Add(idChoices, choiceSet);

            }

        }


        
        #endregion
    }

}
