/*
 * Plain data classes describe an IKEv1 setup for an IPsec template: perfect forward secrecy,
 * Diffie-Hellman groups, phase 1 pre-shared-key authentication, negotiation mode, encryption and
 * authentication choices, and the lifetimes of the phase 1 and phase 2 security associations. They
 * hold no logic, and each class nests inside the main config class.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Common
{
    public class IPSecFirewallIPsecTemplatesIPsecTemplateIKEv1Config
    {
        public IPSecFirewallIPsecTemplatesIPsecTemplateIKEv1ConfigPFS Pfs { get; set; }
        public string ReplayDetection { get; set; }
        /// <summary>
        /// The list properties have no initializer, so they stay null until assigned.
        /// </summary>
        public List<string> DHGroup { get; set; }
        public IPSecFirewallIPsecTemplatesIPsecTemplateIKEv1ConfigPhase1Authentication Phase1Authentication { get; set; }
        public string Phase1NegotiationMode { get; set; }
        public List<string> EncryptionMethod { get; set; }
        public List<string> AuthenticationMethod { get; set; }
        /// <summary>
        /// Both lifetimes are stored as strings, so nothing here checks that they are numeric.
        /// </summary>
        public SALifetime Phase1SALifetime { get; set; }
        public SALifetime Phase2SALifetime { get; set; }
    }
    public class IPSecFirewallIPsecTemplatesIPsecTemplateIKEv1ConfigPFS
    {
        public string PfsFlagsField { get; set; }
        public List<string> DHGroupField { get; set; }
    }
    public class IPSecFirewallIPsecTemplatesIPsecTemplateIKEv1ConfigPhase1Authentication
    {
        public string AuthenticationType { get; set; }
        public string PreSharedKey { get; set; }
        public PreSharedKeyType PreSharedKeyType { get; set; }
    }
    public class PreSharedKeyType
    {
        public string KeyEncodingType { get; set; }
        public string AuthenticationMethod { get; set; }
    }
    public class SALifetime
    {
        public string NumberSeconds { get; set; }
        public string NumberKilobytes { get; set; }
    }
}
