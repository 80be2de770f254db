/*
 * Plain data classes describe an IPsec and firewall policy as an object graph with no behaviour of
 * their own. The root IPSec holds lists of address templates, service templates, services and
 * IPsec templates. Its policy rules point at those templates by name strings, not by object
 * references. Every leaf value, including ports, addresses, precedence and retry counts, is a
 * string, and nothing here parses or checks it. The parameterless constructors fill nothing, so
 * every list and nested object starts null until it is assigned.
 */
namespace Common
{
    using System;
    using System.Collections.Generic;
    public class IPSec
    {
        public List<IPSecFirewallAddressTemplate> AddressTemplates { get; set; }
        public IPSecFirewallAdvancedPolicyOptions AdvancedPolicyOptions { get; set; }
        public List<IPSecFirewallPolicyRule> PolicyRules { get; set; }
        public string PolicyStatus { get; set; }
        public List<IPSecFirewallService> Services { get; set; }
        public List<IPSecFirewallServiceTemplate> ServiceTemplates { get; set; }
        public List<IPSecFirewallIPsecTemplate> IPsecTemplates { get; set; }

        public IPSecSpecificSettings IPSecSpecificSettings { get; set; }

        /// <summary>
        /// Copies references only, so the new object shares every list and nested settings object
        /// with ipsec; adding a rule through either one shows up in both. Passing null throws
        /// NullReferenceException on the first read.
        /// </summary>
        public IPSec(IPSec ipsec)
        {
            this.PolicyStatus = ipsec.PolicyStatus;
            this.IPSecSpecificSettings = ipsec.IPSecSpecificSettings;
            this.AdvancedPolicyOptions = ipsec.AdvancedPolicyOptions;
            this.PolicyRules = ipsec.PolicyRules;
            this.AddressTemplates = ipsec.AddressTemplates;
            this.ServiceTemplates = ipsec.ServiceTemplates;
            this.Services = ipsec.Services;
            this.IPsecTemplates = ipsec.IPsecTemplates;
        }

        public IPSec()
        {
        }
    }

    public class IPSecSpecificSettings
    {
        /// <summary>
        /// These values are kept as strings, so a value such as "3" must be parsed by whoever uses
        /// it, and no range is enforced here.
        /// </summary>
        public string Retries { get; set; }
        public string RetransmitInterval { get; set; }
        public string DPDTimeInterval { get; set; }
        public IPSecSpecificSettings()
        {
        }
    }   

    public class IPSecFirewallAdvancedPolicyOptions
    {
        public List<string> BroadcastMulticastBypassService { get; set; }
        public string FailsafeOption { get; set; }

        public IPSecFirewallAdvancedPolicyOptions()
        {
        }
    }

    public class IPSecFirewallPolicyRule
    {
        /// <summary>
        /// This name resolves only if it equals the AddressTemplateName of an entry in
        /// IPSec.AddressTemplates; nothing here checks that such an entry exists.
        /// </summary>
        public string AddressTemplateName { get; set; }
        /// <summary>
        /// Precedence is a string, so if rules are ever ordered by this field as text, "10" sorts
        /// before "9".
        /// </summary>
        public string RulePrecedence { get; set; }
        public string RuleStatus { get; set; }
        public string RuleType { get; set; }
        /// <summary>
        /// This name is matched the same way, against ServiceTemplateName in
        /// IPSec.ServiceTemplates.
        /// </summary>
        public string ServiceTemplateName { get; set; }
        public IPSecFirewallPolicyRulesPolicyRuleRuleAction RuleAction { get; set; }

        public IPSecFirewallPolicyRule()
        {
        }
    }

    public class IPSecFirewallPolicyRulesPolicyRuleRuleAction
    {
        public string ActionType { get; set; }
        /// <summary>
        /// This refers by name to an IPsec template, whose own property is spelled
        /// IPsecTemplateName with a lower-case s, so code that matches members by name must allow
        /// for the different casing.
        /// </summary>
        public string IPSecTemplateName { get; set; }

        public IPSecFirewallPolicyRulesPolicyRuleRuleAction()
        {
        }
    }

    public class IPSecFirewallAddressTemplate
    {
        public string AddressTemplateName { get; set; }
        public string AddressTemplateType { get; set; }
        public IPSecFirewallAddressTemplateAddressRange LocalAddressRange { get; set; }
        public IPSecFirewallAddressTemplateAddressRange RemoteAddressRange { get; set; }

        public IPSecFirewallAddressTemplate()
        {
        }
    }

    /// <summary>
    /// Holds both a range and a single IPAddress, and nothing here ties RangeType to which one is
    /// filled, so readers must check RangeType and handle either member being null.
    /// </summary>
    public class IPSecFirewallAddressTemplateAddressRange
    {
        public IPAddressRangeAddressTemplate IPAddressRange { get; set; }
        public string RangeType { get; set; }
        public string IPAddress { get; set; }

        public IPSecFirewallAddressTemplateAddressRange()
        {
        }
    }

    public class IPAddressRangeAddressTemplate
    {
        public string IPAddressStart { get; set; }
        public string IPAddressEnd { get; set; }

        public IPAddressRangeAddressTemplate()
        {
        }
    }

    public class IPSecFirewallServiceTemplate
    {
        public string ServiceTemplateName { get; set; }
        public string ServiceTemplateType { get; set; }
        public List<string> Services { get; set; }

        public IPSecFirewallServiceTemplate()
        {
        }
    }

    public class IPSecFirewallService
    {
        public string ServiceId { get; set; }
        public string ServiceName { get; set; }
        public string ServiceType { get; set; }
        public string ConfiguredBy { get; set; }
        public string ServiceTransportType { get; set; }
        /// <summary>
        /// Send and receive ports are described separately, each by its own port range object.
        /// </summary>
        public IPSecFirewallServicesServicePortRange ServiceSendPortRange { get; set; }
        public IPSecFirewallServicesServicePortRange ServiceRecvPortRange { get; set; }

        public IPSecFirewallService()
        {
        }
    }

    /// <summary>
    /// Has the same shape as the address range: either a single Port or a Range, chosen by a
    /// RangeType string that is not checked here.
    /// </summary>
    public class IPSecFirewallServicesServicePortRange
    {
        public string RangeType { get; set; }
        public string Port { get; set; }
        public PortRange Range { get; set; }

        public IPSecFirewallServicesServicePortRange()
        {
        }
    }

    /// <summary>
    /// RangeStart and RangeEnd are strings, so nothing ensures that both are numbers or that the
    /// start is not above the end.
    /// </summary>
    public class PortRange
    {
        public string RangeStart { get; set; }
        public string RangeEnd { get; set; }

        public PortRange()
        {
        }
    }

    public class IPSecFirewallIPsecTemplate
    {
        public string IPsecTemplateName { get; set; }
        public string IPsecTemplateType { get; set; }
        public IPSecFirewallIPsecTemplatesIPsecTemplateProtocolInfo ProtocolInfo { get; set; }
        public string NegotiationMethodField { get; set; }
        public IPSecFirewallIPsecTemplatesIPsecTemplateIKEv1Config IKEv1Config { get; set; }

        public IPSecFirewallIPsecTemplate()
        {
        }
    }

    public class IPSecFirewallIPsecTemplatesIPsecTemplateProtocolInfo
    {
        public string EncapsulationType { get; set; }
        public string CompressionMethod { get; set; }
        public string ProtocolType { get; set; }
        /// <summary>
        /// These lists allow several methods per template; they keep the order in which entries
        /// were added, and their contents are not validated.
        /// </summary>
        public List<string> EncryptionMethod { get; set; }
        public List<string> AuthenticationMethod { get; set; }
        public TunnelPeerAddresses TunnelPeerAddresses { get; set; }
        public string ExtendedSequenceNumberSize { get; set; }

        public IPSecFirewallIPsecTemplatesIPsecTemplateProtocolInfo()
        {
        }
    }

    public class TunnelPeerAddresses
    {
        public string LocalAddress { get; set; }
        public string RemoteAddress { get; set; }
        public TunnelPeerAddresses()
        {
        }
    }
}
