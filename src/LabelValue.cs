using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;

namespace Common
{
    /// <summary>
    /// Used to store typed data based on the types defined in XML Schema Specifications.
    /// </summary>
    [DataContract]
    public class LabelValue
    {
        /// <summary>
        /// Type of value stored in this LabelValue class
        /// </summary>
        [DataMember]
        public ValueTypeType ValueType { get; set; }

        /// <summary>
        /// contents of the value - single value, list or dictionary
        /// </summary>
        [DataMember]
        public ValueContentsType ValueContents { get; set; }

        /// <summary>
        /// List that holds the string versions of the typed values.  This list will hold multiple values for values with contents of type list.
        /// Can also be used if the contents is not a list and not a dictionary by storing the value in the first element of the list.  This is a ValueList.
        /// </summary>
        [DataMember]
        public List<string> ValueList { get; set; }

        /// <summary>
        /// Dictionary that holds key value pairs of strings.  The value element holds the string version of the value.
        /// </summary>
        [DataMember]
        public Dictionary<string, string> ValueDictionary { get; set; }

        /// <summary>
        /// List of Rbacs
        /// </summary>
        [DataMember]
        public List<RbacRole> ValueListRbac { get; set; }

        /// <summary>
        /// List of AssignRole
        /// </summary>
        [DataMember]
        public List<AssignRole> ValueListAssignRole { get; set; }

        /// <summary>
        /// IPSec object
        /// </summary>
        [DataMember]
        public IPSec ValueIPSecItem { get; set; }

        /// <summary>
        /// Contains the element tag needed when seriliazing the the value using the LabelValue XMLSerializer
        /// </summary>
        public const string LabelValueElement = "LabelValue";

        /// <summary>
        /// Attribute needed when seriliazing the the value using the LabelValue XMLSerializer
        /// </summary>
        public const string ValueTypeAttribute = "ValueType";

        /// <summary>
        /// Attribute needed when seriliazing the the value using the LabelValue XMLSerializer
        /// </summary>
        public const string ValueContentsAttribute = "ValueContents";

        /// <summary>
        /// Minimum port value
        /// </summary>
        const int MinPort = 1;

        /// <summary>
        /// Maximum port value
        /// </summary>
        const int MaxPort = 65534;  // Max Ushort for LSAPI minus 1 for Terminator

        /// <summary>
        /// default constructor -- does nothing.
        /// </summary>
        public LabelValue()
        {

        }

        /// <summary>
        /// This constructor can be used to create a LabelValue of type bool.
        /// </summary>
        /// <param name="val">bool value for the label</param>
        public LabelValue(bool val)
        {
            ValueType = ValueTypeType.Bool;
            ValueContents = ValueContentsType.Value;
            ValueList = new List<string>();
            SetBoolValue(val);
        }

        /// <summary>
        /// This constructor can be used to create a LabelValue of type guid.
        /// </summary>
        /// <param name="val">guid value for the label</param>
        public LabelValue(Guid val)
        {
            ValueType = ValueTypeType.Guid;
            ValueContents = ValueContentsType.Value;
            ValueList = new List<string>();
            SetGuidValue(val);
        }

        /// <summary>
        /// This constructor can be used to create a LabelValue from a value with known value type and contents type
        /// </summary>
        /// <param name="newValue">value for the label</param>
        /// <param name="vc">contents type of the label</param>
        /// <param name="vt">value type of the label</param>
        public LabelValue(object newValue, ValueContentsType vc, ValueTypeType vt)
        {
            ValueContents = vc;
            ValueType = vt;
            SetValue(newValue);
        }

        /// <summary>
        /// This constructor can be used to create a LabelValue with known value type and contents type
        /// </summary>
        /// <param name="vc">contents type of the label</param>
        /// <param name="vt">value type of the label</param>
        public LabelValue(ValueContentsType vc, ValueTypeType vt)
        {
            ValueContents = vc;
            ValueType = vt;

            switch (ValueContents)
            {
                case ValueContentsType.Value:
                case ValueContentsType.List:
                    // Role and AssignRoles get their own typed lists. The IPSec branch below runs
                    // independently, so every non-IPSec type also gets a fresh ValueList,
                    // including Role and AssignRoles.
                    if (ValueType == ValueTypeType.Role)
                    {
                        ValueListRbac = new List<RbacRole>();
                    }
                    else if (ValueType == ValueTypeType.AssignRoles)
                    {
                        ValueListAssignRole = new List<AssignRole>();
                    }
                    else
                    {
                        ValueList = new List<string>();
                    }

                    // IPSec is tested separately from the Role and AssignRoles chain, so an IPSec
                    // label gets both an empty ValueList from the else-branch above and an empty
                    // IPSec item.
                    if (ValueType == ValueTypeType.IPSec)
                    {
                        ValueIPSecItem = new IPSec();
                    }
                    else
                    {
                        ValueList = new List<string>();
                    }
                    break;

                case ValueContentsType.OrderedList:
                case ValueContentsType.Dictionary:
                    // OrderedList shares dictionary storage with Dictionary, so the order of an
                    // ordered list is not kept by this field.
                    ValueDictionary = new Dictionary<string, string>();
                    break;

                // Other contents values leave every storage field null, so a later SetValue or
                // IsEmpty call on such an instance can throw NullReferenceException.
                default:
                    break;
            }
        }

        /// <summary>
        /// This constructor can be used to create a LabelValue the same type and value as newValue
        /// </summary>
        /// <param name="newValue">LablValue to copy</param>
        public LabelValue(LabelValue newValue)
        {
            ValueContents = newValue.ValueContents;
            ValueType = newValue.ValueType;
            CopyValueContents(newValue);
        }

        /// <summary>
        /// This functions allows setting of the value for a label of any type or value contents.  The value being set must have a contents type that 
        /// matches label type.
        /// </summary>
        /// <param name="newVal">A contsins object containing the type of object required for the label value and containing that type</param>
        public void SetValue(LabelValue newVal)
        {
            /// Contents Type must match 
            if (LabelContentsMatch(newVal))
            {
                CopyValueContents(newVal);
            }
            else
            {
                string errorMsg = "Value requested can not be created from value contents Contents of label value does not match";

                throw LocksmithValueException.CreateAndProcessValueException(errorMsg);
            }
        }

        /// <summary>
        /// This function provides the main set functionality for all types that can be set directly.
        /// </summary>
        /// <param name="newVal">New value to be set</param>
        public void SetValue(Object newVal)
        {
            switch (ValueContents)
            {
                case ValueContentsType.OrderedList:
                case ValueContentsType.Dictionary:
                    SetDictionaryOrOrderedListValue(newVal);
                    break;
                case ValueContentsType.Value:
                case ValueContentsType.List:
                    if (!SetListValue(newVal))
                    {
                        string errorMsg = "Value requested can not be created from value contents value rejected for type " + ValueType;

                        throw LocksmithValueException.CreateAndProcessValueException(errorMsg);
                    }
                    break;
            }
        }

        /// <summary>
        /// This function provides handling of the dictionary and ordered list value types
        /// </summary>
        /// <param name="newVal">value to be set</param>
        /// <returns>was value set</returns>
        private bool SetDictionaryOrOrderedListValue(object newVal)
        {
            bool retVal = false;

            // ToString on a null newVal throws NullReferenceException before any type test. Any
            // object whose text is empty, such as an empty string, is stored as the single entry
            // "0" mapped to an empty string.
            if (newVal.ToString().Length == 0)
            {
                /// Need to handle empty string to make comparisons possible
                ValueDictionary = new Dictionary<string, string>();
                // The placeholder key "0" gives empty dictionaries a single comparable entry, so
                // DictionaryContentsMatch can compare two empty values by count and key.
                ValueDictionary.Add("0", newVal.ToString());
                retVal = true;
            }
            else if (newVal is Dictionary<string, string>)
            {
                // This copies the caller's dictionary, so later changes to the caller's instance
                // do not alter this label.
                ValueDictionary = new Dictionary<string, string>(newVal as Dictionary<string, string>);
                retVal = true;
            }
            else if (newVal is Dictionary<string, object>)
            {
                Dictionary<string, object> values = new Dictionary<string, object>(newVal as Dictionary<string, object>);
                ValueDictionary = new Dictionary<string, string>();
                // An empty object dictionary follows the same "0" placeholder rule as an empty
                // string. For example, {} becomes { "0": "" }.
                if (values.Count == 0)
                {
                    ValueDictionary.Add("0", string.Empty);
                }
                else
                {
                    foreach (KeyValuePair<string, object> value in values)
                    {
                        // Each value is stored through ToString. A null value throws
                        // NullReferenceException, and a duplicate key cannot occur because the
                        // source is itself a dictionary.
                        ValueDictionary.Add(value.Key, value.Value.ToString());
                    }
                }
                retVal = true;
            }
            else
            {
                // This branch always throws, so retVal can only be true when the method returns.
                string errorMsg = "Value requested can not be created from value contents SetDictionaryOrOrderedList() " +
                    "called for unknown type";

                throw LocksmithValueException.CreateAndProcessValueException(errorMsg);
            }

            return retVal;
        }

        /// <summary>
        /// This function sets single or list values
        /// </summary>
        /// <param name="newVal">value to set</param>
        /// <returns>true or false on success</returns>
        private bool SetListValue(object newVal)
        {
            bool retVal = false;

            try
            {
                // Certificates are appended to a fresh ValueList.
                if (newVal is List<X509Certificate2>) /// List Of X509Certificate2 --- We can handle this by ourselves better 
                {
                    ValueList = new List<string>();
                    foreach (X509Certificate2 cert in newVal as List<X509Certificate2>)
                    {
                        if (cert != null)
                        {
                            SetCertValue(cert);
                        }
                        else
                        {
                            // A null certificate keeps its place as a null entry, so list
                            // positions still line up with the input. ValueAsCert turns such an
                            // entry back into a null certificate.
                            ValueList.Add(null);
                        }
                    }
                    retVal = true;
                }
                else if (newVal is List<object>) /// Be sure to pick off List<object> first - this way List<T> will not automatically become List<object>
                {
                    // Cast<string> is lazy, and ToList forces it here, so a non-string element
                    // throws InvalidCastException inside the try. The method then returns false
                    // and leaves ValueList unchanged, and SetValue throws.
                    List<object> objList = (List<object>)newVal;
                    ValueList = new List<string>(objList.Cast<string>().ToList());
                    retVal = true;
                }
                else if (newVal is List<string>) /// Be sure to pick off List<string> - this way List<T> will not automatically become List<string>
                {
                    ValueList = new List<string>(newVal as List<string>);
                    retVal = true;
                }
                else if (newVal is List<RbacRole>) 
                {
                    // These lists are copied shallowly: a new list object, but the same RbacRole
                    // and AssignRole instances.
                    ValueListRbac = new List<RbacRole>(newVal as List<RbacRole>);
                    retVal = true;
                }
                else if (newVal is List<AssignRole>)
                {
                    ValueListAssignRole = new List<AssignRole>(newVal as List<AssignRole>);
                    retVal = true;
                }
                else if (newVal is IPSec)
                {
                    ValueIPSecItem = new IPSec(newVal as IPSec);
                    retVal = true;
                }
                else
                {
                    // SetSingleValue replaces ValueList with a new empty list before adding, so a
                    // single value never accumulates with earlier contents.
                    retVal = SetSingleValue(newVal);
                }
            }
            catch (InvalidCastException ex)
            {
                LocksmithLog.ServiceLogger.Error($"LabelValue.SetListValue - Error: {ex.Message}");
                return false;
            }
            catch (System.Security.Cryptography.CryptographicException ex)
            {
                LocksmithLog.ServiceLogger.Error($"LabelValue.SetListValue - Error: {ex.Message}");
                return false;
            }

            return retVal;
        }

        /// <summary>
        /// Copys the value contents from one label to another based on the contents type of the
        /// value.
        /// </summary>
        /// <param name="val">LabelValue to copy data from</param>
        private void CopyValueContents(LabelValue val)
        {
            switch (ValueContents)
            {
                case ValueContentsType.Value:
                case ValueContentsType.List:
                    if (ValueType == ValueTypeType.Role)                        
                    {
                        ValueListRbac = (val.ValueListRbac == null) ? new List<RbacRole>() : new List<RbacRole>(val.ValueListRbac);
                    }
                    else if (ValueType == ValueTypeType.AssignRoles)
                    {
                        ValueListAssignRole = (val.ValueListAssignRole == null) ? new List<AssignRole>() : new List<AssignRole>(val.ValueListAssignRole);
                    }
                    else
                    {
                        // This runs for Role and AssignRoles too, because the IPSec check below is
                        // separate. When the source ValueList is null, "as" yields null and the
                        // List constructor throws ArgumentNullException.
                        ValueList = new List<string>(val.Value as List<string>);
                    }

                    if (ValueType == ValueTypeType.IPSec)
                    {
                        ValueIPSecItem = new IPSec(val.ValueIPSecItem);
                    }
                    else
                    {
                        ValueList = new List<string>(val.Value as List<string>);
                    }
                    break;

                case ValueContentsType.OrderedList:
                case ValueContentsType.Dictionary:
                    // The copy is shallow at the dictionary level. Keys and string values are
                    // shared, but later adds or removes do not affect the source. A null source
                    // dictionary throws ArgumentNullException.
                    ValueDictionary = new Dictionary<string, string>(val.Value as Dictionary<string, string>);
                    break;
            }
        }

        /// <summary>
        /// This function handles the majority of value set functions.  The value type must 
        /// be a base type.  Bool Date Int String X509Certificate.
        /// </summary>
        /// <param name="newVal">value being set</param>
        /// <returns>value set success</returns>
        private bool SetSingleValue(Object newVal)
        {
            bool retVal = false;

            // A new list is made before every single-value set. If the type-specific setter
            // rejects the value, the label is left empty rather than keeping its old value.
            ValueList = new List<string>();

            switch (ValueType)
            {
                case ValueTypeType.Bool:
                    retVal = SetBoolValue(newVal);
                    break;
                case ValueTypeType.Date:
                    retVal = SetDateValue(newVal);
                    break;
                case ValueTypeType.Enumeration:
                    retVal = SetEnumValue(newVal);
                    break;
                case ValueTypeType.String:
                // Hex, Hexstring, Server, Password and EmailAddress accept only string input here.
                // Their format is checked later by CreateValueFromType, not at set time.
                case ValueTypeType.Hex:
                case ValueTypeType.Hexstring:
                case ValueTypeType.Server:
                case ValueTypeType.Password:
                case ValueTypeType.EmailAddress:
                    retVal = SetStringValue(newVal);
                    break;
                case ValueTypeType.IPAddress:
                    retVal = SetIpAddressValue(newVal);
                    break;
                case ValueTypeType.Guid:
                    retVal = SetGuidValue(newVal);
                    break;
                case ValueTypeType.Int:
                case ValueTypeType.Port:
                case ValueTypeType.Pin:
                    retVal = SetIntValue(newVal);
                    break;
                case ValueTypeType.Uri:
                    retVal = SetUriValue(newVal);
                    break;
                case ValueTypeType.X509Certificate:
                    retVal = SetCertValue(newVal);
                    break;
                case ValueTypeType.Decimal:
                    retVal = SetDecimalValue(newVal);
                    break;
                // IPSec, Role, AssignRoles and None land here when the input is not the matching
                // object type, so such labels cannot be set from a plain string.
                default:
                    string errorMsg = "Value requested can not be created from value contents value set attempted for type " + ValueType;

                    throw LocksmithValueException.CreateAndProcessValueException(errorMsg);
            }

            return retVal;
        }

        /// <summary>
        /// This function sets the string of the decimal value
        /// </summary>
        /// <param name="newVal">value to set</param>
        /// <returns>was value set</returns>
        private bool SetDecimalValue(object newVal)
        {
            bool retVal = false;

            // Integer input is not accepted, so SetValue(5) on a Decimal label leaves the list
            // empty and throws.
            if (newVal is float || newVal is double || newVal is decimal)
            {
                // Convert.ToString uses the current culture. For example, 1.5 may be stored as
                // "1,5" under some cultures, and ValueAsDouble then parses it with the current
                // culture as well.
                string tempStr = Convert.ToString(newVal);
                ValueList.Add(tempStr);
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// This function sets the cert value, storing the cert as a base 64 encoded string
        /// </summary>
        /// <param name="newVal">value to set</param>
        /// <returns>value set</returns>
        private bool SetCertValue(object newVal)
        {
            bool retVal = false;

            if (newVal is X509Certificate2)
            {
                // Only the DER-encoded certificate is stored, in Base64. X509ContentType.Cert
                // export omits any private key.
                ValueList.Add(Convert.ToBase64String((newVal as X509Certificate2).Export(X509ContentType.Cert)));
                retVal = true;
            }
            else if (newVal is string)
            {
                // An empty string is neither stored nor rejected and returns false. A non-empty
                // string that is not a valid certificate throws instead of returning false.
                if ((newVal as string).Length > 0)
                {
                    try
                    {
                        // The string is decoded only to validate it, and is stored as given.
                        X509Certificate2 extractor = new X509Certificate2(Convert.FromBase64String(newVal as string));
                        ValueList.Add(newVal as string);
                        retVal = true;
                    }
                    catch (Exception)
                    {
                        string errorMsg = string.Format("Invalid certificate format");

                        throw LocksmithValueException.CreateAndProcessValueException(errorMsg);
                    }
                }
            }
            else
            {
                string errorMsg = string.Format("Invalid certificate format");

                throw LocksmithValueException.CreateAndProcessValueException(errorMsg);
            }

            return retVal;
        }

        /// <summary>
        /// This function provides the behavior for setting the LabelValue's value to bool
        /// </summary>
        /// <param name="newVal">value to set</param>
        /// <returns>true if the value is set</returns>
        private bool SetBoolValue(Object newVal)
        {
            bool retVal = false;

            if (newVal is Boolean)
            {
                ValueList.Add(newVal.ToString());
                retVal = true;
            }
            else
            {
                // Non-bool input falls back to the string setter, so text such as "yes" is stored
                // as given. It fails only later, in ValueAsBool or validation.
                retVal = SetStringValue(newVal);
            }

            return retVal;
        }

        /// <summary>
        /// This function provides the behavior for setting the LabelValue's value to an enumeration value.  Other values 
        /// are set as strings
        /// </summary>
        /// <param name="newVal">value to set</param>
        /// <returns>true if the value is set</returns>
        private bool SetEnumValue(Object newVal)
        {
            bool retVal = false;

            if (newVal is Enum)
            {
                ValueList.Add(newVal.ToString());
                retVal = true;
            }
            else
            {
                retVal = SetStringValue(newVal);
            }

            return retVal;
        }
        
        /// <summary>
        /// This function provides the behavior for setting the LabelValue's value to DateTime
        /// </summary>
        /// <param name="newVal">value to set</param>
        /// <returns>true if the value is set</returns>
        private bool SetDateValue(Object newVal)
        {
            bool retVal = false;

            if (newVal is DateTime)
            {
                // DateTime.ToString uses the current culture's format. The DateTime.TryParse in
                // CreateValueFromType and ValueAsDate relies on reading it back under that same
                // culture.
                ValueList.Add(newVal.ToString());
                retVal = true;
            }
            else
            {
                retVal = SetStringValue(newVal);
            }

            return retVal;
        }

        /// <summary>
        /// This function provides the behavior for setting the LabelValue's value to a sring.  Only string values 
        /// are set
        /// </summary>
        /// <param name="newVal">value to set</param>
        /// <returns>true if the value is set</returns>
        private bool SetStringValue(Object newVal)
        {
            bool retVal = false;

            // Only real strings are stored. Any other type, including null, returns false without
            // throwing.
            string stringValue = newVal as string;
            if (stringValue != null)
            {
                ValueList.Add(stringValue);
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// This function provides the behavior for setting the LabelValue's value to an ip address.  Other values 
        /// are set as strings
        /// </summary>
        /// <param name="newVal">value to set</param>
        /// <returns>true if the value is set</returns>
        private bool SetIpAddressValue(Object newVal)
        {
            // if we are being passed a null value, assume we are trying to clear.
            if (newVal == null)
            {
                // A null address becomes an empty string through the string setter, which is how
                // an IP label is cleared. CreateValueFromType treats an empty IP string as valid.
                newVal = string.Empty;
            }

            bool retVal = false;
            if (newVal is IPAddress)
            {
                ValueList.Add(newVal.ToString());
                retVal = true;
            }
            else
            {
                retVal = SetStringValue(newVal);
            }

            return retVal;
        }

        /// <summary>
        /// This function provides the behavior for setting the LabelValue's value to a guid.  Other values 
        /// are set as strings
        /// </summary>
        /// <param name="newVal">value to set</param>
        /// <returns>true if the value is set</returns>
        private bool SetGuidValue(Object newVal)
        {
            bool retVal = false;
            if (newVal is Guid)
            {
                ValueList.Add(newVal.ToString());
                retVal = true;
            }
            else
            {
                retVal = SetStringValue(newVal);
            }

            return retVal;
        }

        /// <summary>
        /// This function provides the behavior for setting the LabelValue's value to a uri.  Other values 
        /// are set as strings
        /// </summary>
        /// <param name="newVal">value to set</param>
        /// <returns>true if the value is set</returns>
        private bool SetUriValue(Object newVal)
        {
            bool retVal = false;
            if (newVal is Uri)
            {
                ValueList.Add(newVal.ToString());
                retVal = true;
            }
            else
            {
                retVal = SetStringValue(newVal);
            }

            return retVal;
        }

        /// <summary>
        /// This function provides the behavior for setting the LabelValue's value to an Int.  Other values 
        /// are set as strings
        /// </summary>
        /// <param name="newVal">value to set</param>
        /// <returns>true if the value is set</returns>
        private bool SetIntValue(Object newVal)
        {
            bool retVal = false;

            // Byte and other numeric types go to the string setter and return false.
            if (newVal is Int32 || newVal is Int16 || newVal is Int64)
            {
                ValueList.Add(newVal.ToString());
                retVal = true;
            }
            else
            {
                retVal = SetStringValue(newVal);
            }

            return retVal;
        }

        /// <summary>
        /// This function valides the contents of a LabelValue by verifying that the contents
        /// of a filled in LabelValue can be created from its type
        /// </summary>
        /// <returns>ie able to be created from its type definition</returns>
        public bool ValidateContentsAndType()
        {
            bool retVal = false;

            switch (ValueContents)
            {
                case ValueContentsType.Value:
                    // IPSec values are always reported valid, because their data lives outside
                    // ValueList.
                    if (ValueType == ValueTypeType.IPSec)
                    {
                        retVal = true;
                    }
                    else
                    {
                        // Role and AssignRoles with Value contents reach the string check below,
                        // which looks only at ValueList.
                        retVal = ValidateContentsAndTypeValue();
                    }
                    break;
                case ValueContentsType.List:
                    if (ValueType == ValueTypeType.Role)
                    {
                        retVal = true;
                    }
                    else if (ValueType == ValueTypeType.AssignRoles)
                    {
                        retVal = true;
                    }
                    else
                    {
                        retVal = ValidateContentsAndTypeList();
                    }
                    break;
                case ValueContentsType.OrderedList:
                case ValueContentsType.Dictionary:
                    retVal = ValidateContentsAndTypeDict();
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// This function handles verification of dictionary values
        /// </summary>
        /// <returns>all items match type</returns>
        private bool ValidateContentsAndTypeDict()
        {
            bool retVal = true;
            object ret;

            foreach (KeyValuePair<string, string> item in ValueDictionary)
            {
                // Empty values are skipped, so the "0" to "" placeholder from an empty set
                // validates for every type.
                if (item.Value.Length > 0)
                {
                    retVal = CreateValueFromType(item.Value, out ret);
                    if (!retVal)
                    {
                        break;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// This function validdates that each value in the value list can decodes into the correct type
        /// </summary>
        /// <returns>list match type</returns>
        private bool ValidateContentsAndTypeList()
        {
            bool retVal = true;
            object ret;

            foreach (string val in ValueList)
            {
                // Empty entries are not skipped, unlike the dictionary case. An empty string fails
                // Bool, Date, Int, Guid, Uri and Port, but passes IPAddress, Pin, Certificate,
                // Email and the plain string types.
                retVal = CreateValueFromType(val, out ret);
                if (!retVal)
                {
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// This function validates that the type of the value matches the value
        /// </summary>
        /// <returns>was an instance of the type created</returns>
        private bool ValidateContentsAndTypeValue()
        {
            bool retVal = true;

            // Certificate values are not decoded here, and an empty list counts as valid. A Value
            // label holding more than one entry is invalid.
            if (ValueType == ValueTypeType.X509Certificate || ValueList.Count == 0)
            {
                retVal = true;
            }
            else if (ValueList.Count > 1)
            {
                retVal = false;
            }
            else
            {
                object item;
                retVal = CreateValueFromType(ValueList[0], out item);
            }
            return retVal;
        }

        /// <summary>
        /// This function returns an object of the correct type for the stored label
        /// </summary>
        /// <returns>object of correct type</returns>
        /// 
        public object GetTypedValue()
        {
            string errorMsg;
            object retVal;

            // Dictionary entries come back as a Dictionary<string, object> keyed like
            // ValueDictionary. The first entry that fails conversion throws, and no partial result
            // is returned.
            if (ValueContents == ValueContentsType.Dictionary || ValueContents == ValueContentsType.OrderedList)
            {
                Dictionary<string, object> tempDict = new Dictionary<string, object>();

                object convertedValue;

                foreach (KeyValuePair<string, string> item in ValueDictionary)
                {
                    if (CreateValueFromType(item.Value, out convertedValue))
                    {
                        tempDict.Add(item.Key, convertedValue);
                    }
                    else
                    {
                        errorMsg = string.Format("{0} for {1}", "Value type can not be converted to type requested", item.Value);

                        throw LocksmithValueException.CreateAndProcessValueException(errorMsg);
                    }
                }

                retVal = tempDict;
            }
            else if (ValueContents == ValueContentsType.List)
            {
                List<object> tempList = new List<object>();

                object convertedValue;

                foreach (string item in ValueList)
                {
                    if (CreateValueFromType(item, out convertedValue))
                    {
                        tempList.Add(convertedValue);
                    }
                    else
                    {
                        errorMsg = string.Format("{0} for {1}", "Value type can not be converted to type requested", item);

                        throw LocksmithValueException.CreateAndProcessValueException(errorMsg);
                    }
                }

                retVal = tempList;
            }
            else
            {
                // A Value label with an empty ValueList throws ArgumentOutOfRangeException here
                // rather than a value exception.
                if (!CreateValueFromType(ValueList[0], out retVal))
                {
                    errorMsg = string.Format("{0} for {1}", "Value type can not be converted to type requested", ValueList[0]);

                    throw LocksmithValueException.CreateAndProcessValueException(errorMsg);
                }
            }

            return retVal;
        }

        /// <summary>
        /// This function creates a specific type object from a string based on the type in the LabelValue class
        /// </summary>
        /// <param name="newVal">String value to convert</param>
        /// <param name="typedValue">Output typed object</param>
        /// <returns>New typed object was created</returns>
        private bool CreateValueFromType(string newVal, out object typedValue)
        {
            bool retVal = false;
            typedValue = null;

            switch (ValueType)
            {
                case ValueTypeType.Bool:
                    bool boolVal;
                    retVal = Boolean.TryParse(newVal, out boolVal);
                    // On failed parses the out variable holds its default value, such as false or
                    // DateTime.MinValue, but retVal is false, so callers must not use typedValue.
                    typedValue = boolVal;
                    break;
                case ValueTypeType.Date:
                    DateTime dateVal;
                    retVal = DateTime.TryParse(newVal, out dateVal);
                    typedValue = dateVal;
                    break;
                case ValueTypeType.Pin:
                    retVal = VerifyPin(newVal, out typedValue);
                    break;
                case ValueTypeType.Int:
                    int intVal;
                    retVal = Int32.TryParse(newVal, out intVal);
                    typedValue = intVal;
                    break;
                case ValueTypeType.Decimal:
                    double doubleVal;
                    retVal = Double.TryParse(newVal, out doubleVal);
                    typedValue = doubleVal;
                    break;
                case ValueTypeType.Hex:
                case ValueTypeType.Hexstring:
                    // Hex text may be empty, has no 0x prefix, and has no length limit. For
                    // example, "" and "aF09" both pass, while "0x1F" fails.
                    Match m = Regex.Match(newVal, @"^[A-Fa-f0-9]*$");
                    retVal = m.Success;
                    typedValue = newVal;
                    break;
                case ValueTypeType.Guid:
                    try
                    {
                        Guid guidVal = new Guid(newVal);
                        typedValue = guidVal;
                    }
                    catch (Exception)
                    {
                        // Guid parse failures of any kind are reported as false, leaving
                        // typedValue null.
                        break;
                    }
                    retVal = true;
                    break;
                case ValueTypeType.String:
                case ValueTypeType.Enumeration:
                case ValueTypeType.Server:
                case ValueTypeType.Password:
                    typedValue = newVal;
                    retVal = true;
                    break;
                case ValueTypeType.X509Certificate:
                    X509Certificate2 cert;
                    retVal = VerifyCert(newVal, out cert);
                    typedValue = cert;
                    break;
                case ValueTypeType.IPAddress:
                    IPAddress parsedAddress;
                    if (newVal.Length > 0)
                    {
                        retVal = VerifyIpAddress(newVal, out parsedAddress);
                        typedValue = parsedAddress;
                    }
                    else
                    {
                        // An empty IP string is valid, and its typed value is an empty string
                        // rather than an IPAddress.
                        retVal = true;
                        typedValue = string.Empty;
                    }
                    break;
                case ValueTypeType.Port:
                    // Empty text leaves retVal false, so an empty Port value is invalid. Accepted
                    // range is MinPort..MaxPort inclusive: "1" and "65534" pass, while "0" and
                    // "65535" fail.
                    if (newVal.Length > 0)
                    {
                        int port = 0;
                        retVal = int.TryParse(newVal, out port);
                        if (retVal)
                        {
                            if (port < MinPort || port > MaxPort)
                            {
                                retVal = false;
                            }
                            else 
                            {
                                typedValue = port;
                            }
                        }
                    }
                    break;
                case ValueTypeType.Uri:
                    // The format check comes first because the Uri constructor throws on text that
                    // IsWellFormedUriString rejects.
                    retVal = Uri.IsWellFormedUriString(newVal, UriKind.RelativeOrAbsolute);
                    if (retVal)
                    {
                        Uri newUri = new Uri(newVal, UriKind.RelativeOrAbsolute);
                        typedValue = newUri;
                    }
                    break;
                case ValueTypeType.EmailAddress:
                    MailAddress address;
                    // An empty email string passes with a null typed value, because
                    // VerifyEmailAddress only parses non-empty text.
                    retVal = VerifyEmailAddress(newVal, out address);
                    if (retVal)
                    {
                        typedValue = address;
                    }
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// This function verifies that the input pin is either a vaild number or one of the known pin states.
        /// </summary>
        /// <param name="pinString">Value to verify</param>
        /// <param name="pinObj">Value that is created if the value has been verified</param>
        /// <returns>was the new value verified as a pin</returns>
        private bool VerifyPin(string pinString, out object pinObj)
        {
            bool verified = true;
            pinObj = null;

            if (!string.IsNullOrEmpty(pinString))
            {
                int tmpPin;
                if (!int.TryParse(pinString, out tmpPin))
                {
                    // Besides integers, only these four exact, case-sensitive state names are
                    // accepted. For example, "not_set" fails.
                    if (!pinString.Equals("SET_UnknownMatch") && !pinString.Equals("NOT_SET") && !pinString.Equals("SET_Match") && !pinString.Equals("SET_NoMatch"))
                    {
                        verified = false;
                    }
                    else
                    {
                        pinObj = pinString;
                    }
                }
                else  // it's an integer
                {
                    pinObj = tmpPin;
                }
            }

            // Empty or null input is a valid pin whose typed value is an empty string.
            if (pinObj == null)
            {
                pinObj = String.Empty;
            }

            return verified;
        }

        /// <summary>
        /// This function verifies that the input cert is a valid arguemnt and creates a cert
        /// </summary>
        /// <param name="certString">Cert String to verify</param>
        /// <param name="cert">Cert object that was created</param>
        /// <returns>was the value verified</returns>
        private bool VerifyCert(string certString, out X509Certificate2 cert)
        {
            bool verified = true;

            cert = null;
            // Empty or null text is valid with a null certificate. Any decode or certificate parse
            // failure gives false.
            if (!string.IsNullOrEmpty(certString))
            {
                try
                {
                    cert = new X509Certificate2(Convert.FromBase64String(certString));
                }
                catch (Exception)
                {
                    verified = false;
                }
            }

            return verified;
        }

        /// <summary>
        /// This function verifies that the input mail address is a valid argument and creates an email address
        /// </summary>
        /// <param name="addstring">Address string to verify</param>
        /// <param name="address">Address object that was created</param>
        /// <returns>was the value verified</returns>
        private bool VerifyEmailAddress(string addstring, out MailAddress address)
        {
            bool verified = true;

            try
            {
                if (!string.IsNullOrEmpty(addstring))
                {
                    address = new MailAddress(addstring);
                }
                else
                {
                    address = null;
                }
            }
            catch (Exception)
            {
                verified = false;
                address = null;
            }

            return verified;
        }

        /// <summary>
        /// This function carries out the verification of an ip address to be added to
        /// the list of ip addresses
        /// </summary>
        /// <param name="ipString">value of ip address</param>
        /// <param name="parsedAddress">newly parsed ip address</param>
        /// <returns>was value in correct format</returns>
        private bool VerifyIpAddress(string ipString, out IPAddress parsedAddress)
        {
            parsedAddress = null;
            bool retVal;

            try
            {
                if (!string.IsNullOrEmpty(ipString))
                {
                    IPAddress tempAddr;
                    if (IPAddress.TryParse(ipString, out tempAddr))
                    {
                        parsedAddress = tempAddr;
                        retVal = true;
                    }
                    else
                    {
                        retVal = false;
                    }
                }
                else if (ipString == null)
                {
                    retVal = false;
                }
                else
                {
                    retVal = true;
                    parsedAddress = null;
                }
            }
            catch (System.ArgumentException)
            {
                retVal = false;
            }
            catch (System.FormatException)
            {
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// This function checks to see if the Type and ValueContents matches between two labels
        /// and contents match also
        /// </summary>
        /// <param name="val">Compared value</param>
        /// <returns>labels match</returns>
        public bool LabelsMatch(LabelValue val)
        {
            bool retVal = true;

            // The type test allows a Bool label to match an Enumeration value, but not the
            // reverse, so LabelsMatch is not symmetric.
            if (val.ValueContents != ValueContents || !LabelTypeMatch(val))
            {
                retVal = false;
            }
            else
            {
                retVal = ValuesMatch(val);
            }

            return retVal;
        }

        /// <summary>
        /// This method checks if the type of the values match
        /// </summary>
        /// <param name="val">value to compare with</param>
        /// <returns>labels types match</returns>
        private bool LabelTypeMatch(LabelValue val)
        {
            bool retVal = false;

            if (val.ValueType == ValueType)
            {
                return true;
            }
            else if (ValueType == ValueTypeType.Bool && val.ValueType == ValueTypeType.Enumeration)
            /// This is a special case, Policy enumeration can be configured as a machine value.  
            /// Have to treat it as a bool since the service has to treat it as a bool.
            {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Checks if the value contents of values match
        /// </summary>
        /// <param name="val">value being compared with</param>
        /// <returns>label contents match</returns>
        private bool LabelContentsMatch(LabelValue val)
        {
            if (val.ValueContents != ValueContents)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// This function is used to determine if a policy value is a subset of this policy label.
        /// </summary>
        /// <param name="val">Label being compared to this one.</param>
        /// <returns>True if the input label matches or is a subset of this label.</returns>
        /// 
        public bool ValuesContain(LabelValue val)
        {
            bool finalMatch = true;

            switch (ValueContents)
            {
                case ValueContentsType.Value:
                case ValueContentsType.List:
                    // Unlike ValuesMatch, this reads val.Value directly. A dictionary-backed val
                    // casts to null, and matchList.Count then throws NullReferenceException.
                    finalMatch = ListContentsContain(val.Value as List<string>);
                    break;
                case ValueContentsType.OrderedList:
                case ValueContentsType.Dictionary:
                    finalMatch = DictionaryContentsMatch(val);
                    break;
                default:
                    break;
            }

            return finalMatch;
        }

        /// <summary>
        /// This function is used to determine if a policy value matches this policy label.
        /// </summary>
        /// <param name="val">Label being compared to this one.</param>
        /// <returns>True if the input label matches this label.</returns>
        public bool ValuesMatch(LabelValue val)
        {
            bool finalMatch = true;

            switch (ValueContents)
            {
                case ValueContentsType.Value:
                case ValueContentsType.List:
                    finalMatch = ListContentsMatch(val.ValueAsList());
                    break;
                case ValueContentsType.OrderedList:
                case ValueContentsType.Dictionary:
                    finalMatch = DictionaryContentsMatch(val);
                    break;
            }

            return finalMatch;
        }

        /// <summary>
        /// This function is used to determine if a policy value match ignoring
        /// upper and lower case to this policy label.
        /// </summary>
        /// <param name="val">Label being compared to this one.</param>
        /// <returns>the input label matches this label.</returns>
        /// 
        public bool ValuesMatchIgnoreCase(LabelValue val)
        {
            bool finalMatch = false;

            switch (ValueContents)
            {
                case ValueContentsType.Value:
                    // Only Value contents compare, and only the first entry. Every other contents
                    // type returns false, and an empty ValueList on either side throws.
                    finalMatch = (val.ValueList[0].ToString().ToLowerInvariant() == ValueList[0].ToString().ToLowerInvariant());
                    break;
               default:
                    break;
            }

            return finalMatch;
        }

        /// <summary>
        /// This actual handling of the comparison for lists
        /// </summary>
        /// <param name="matchList">the list to match</param>
        /// <returns>does the list match</returns>
        private bool ListContentsContain(List<string> matchList)
        {
            bool matches = true;
            bool match;
            string matchedAddress = null;
            List<string> points = ValueList == null ? new List<string>() : new List<string>(ValueList);

            // Containment needs every entry of matchList to consume a distinct entry of this list,
            // so duplicates count. For example, ["a","a"] is not contained in ["a","b"].
            if (ValueList == null || matchList.Count > ValueList.Count)
            {
                matches = false;
            }
            else
            {
                foreach (string s in matchList)
                {
                    if (ValueType == ValueTypeType.Server                                        /// For server type
                        || ValueType == ValueTypeType.Bool                                      /// for Bool and Policy enumerations
                        || ValueType == ValueTypeType.Enumeration)
                    {
                        match = false;
                        foreach (string item in points)                                         /// compare case insesitiveley
                        {
                            // The loop keeps the last case-insensitive hit, and Remove then takes
                            // out the first exact occurrence of that text. For example, s "A"
                            // against ["a","a"] removes one "a" and the second can still match.
                            if (item.ToLower().Equals(s.ToLower()))
                            {
                                match = true;
                                matchedAddress = item;
                            }
                        }
                        if (match && points.Remove(matchedAddress))                             /// if matched, remove the item
                        {
                            continue;
                        }
                        else                                                                    /// or mark as not a mtach
                        {
                            matches = false;
                            break;
                        }
                    }
                    else
                    {
                        if (!points.Remove(s))
                        {
                            matches = false;
                            break;
                        }
                    }
                }
            }

            return matches;
        }

        /// <summary>
        /// Handles comparing contents for List or single value contents types.
        /// </summary>
        /// <param name="matchList">list to match</param>
        /// <returns>the list matches the class contents</returns>
        private bool ListContentsMatch(List<string> matchList)
        {
            bool matches = true;
            bool match;
            string matchedAddress = null;
            // Entries are removed from a copy as they match, so the comparison is
            // order-independent but counts duplicates. For example, ["x","y"] matches ["y","x"]
            // but not ["x","x"].
            List<string> points = new List<string>(matchList);

            // A null matchList or ValueList throws NullReferenceException here. ValueAsList
            // returns an empty list for Role and AssignRoles, so those labels compare equal
            // whenever their ValueList is empty.
            if (matchList.Count != ValueList.Count)
            {
                matches = false;
            }
            else
            {
                foreach (string s in ValueList)
                {
                    if (ValueType == ValueTypeType.Server                                        /// For server type
                        || ValueType == ValueTypeType.Bool                                      /// for Bool and Policy enumerations
                        || ValueType == ValueTypeType.Enumeration)
                    {
                        match = false;
                        foreach (string item in points)                                         /// compare case insesitiveley
                        {
                            if (item.ToLower().Equals(s.ToLower()))
                            {
                                match = true;
                                matchedAddress = item;
                            }
                        }
                        if (match && points.Remove(matchedAddress))                             /// if matched, remove the item
                        {
                            continue;
                        }
                        else                                                                    /// or mark as not a mtach
                        {
                            matches = false;
                            break;
                        }
                    }
                    else
                    {
                        if (!points.Remove(s))
                        {
                            matches = false;
                            break;
                        }
                    }
                }
            }

            return matches;
        }

        /// <summary>
        /// This function handles the logic to determine if a dicitonary's contents match the
        /// class' contents
        /// </summary>
        /// <param name="compVal">value to match</param>
        /// <returns>dictionary match</returns>
        private bool DictionaryContentsMatch(LabelValue compVal)
        {
            bool dictMatch = true;
            Dictionary<string, string> dict;

            if (compVal.ValueContents == ValueContentsType.Dictionary || compVal.ValueContents == ValueContentsType.OrderedList)
            {
                dict = compVal.ValueAsDictionary();
            }
            else
            {
                return false;
            }

            // Equal counts plus every key of this dictionary being present in the other means the
            // key sets are equal. For example, {a:1,b:2} and {a:1,c:2} fail on the missing "b".
            if (dict.Count != ValueAsDictionary().Count)
            {/// If they dont have the same size, they sure dont match
                dictMatch = false;
            }
            else
            {
                foreach (KeyValuePair<string, string> cur in ValueAsDictionary())                   /// Now that we know size is less or equal
                {
                    string item;
                    dictMatch = dict.TryGetValue(cur.Key, out item);                           /// Go through as few elements as possible
                    if (dictMatch)
                    {
                        dictMatch = SingleValueMatch(cur.Value, item);
                    }

                    if (!dictMatch)
                    {
                        break;
                    }
                }
            }

            return dictMatch;
        }

        /// <summary>
        /// This function will actually compare values of singe items
        /// </summary>
        /// <param name="val">new value to compare with</param>
        /// <param name="compareTo">old value to compare with</param>
        /// <returns>values are equal</returns>
        private bool SingleValueMatch(string val, string compareTo)
        {
            bool match;

            if (ValueType.Equals(ValueTypeType.Server) /// For server type
                || ValueType.Equals(ValueTypeType.Bool) /// for Bool and Policy enumerations
                || ValueType.Equals(ValueTypeType.Enumeration))
            {
                // Server, Bool and Enumeration compare without case, so "True" equals "true". All
                // other types need an exact ordinal match.
                match = val.ToLower().Equals(compareTo.ToLower());  // check string for equal match
            }
            else
            {
                match = val.Equals(compareTo);    // check if the values are exactly the same
            }

            return match;
        }

        /// <summary>
        /// Returns list contents if the value contents are set to list or value.  These types both use the list value to
        /// store the value.  Value actually uses the first element of the list to store the value.
        /// </summary>
        /// <returns>a List<string> </string></returns>
        public List<string> ValueAsList()
        {
            if (ValueContents == ValueContentsType.List || ValueContents == ValueContentsType.Value)
            {
                if (ValueType == ValueTypeType.Role)
                {
                    // Role and AssignRoles keep their data outside ValueList, so callers get an
                    // empty list rather than the roles.
                    return new List<string>();
                }
                else if (ValueType == ValueTypeType.AssignRoles)
                {
                    return new List<string>();
                }
                else
                {
                    // The live list is returned, not a copy, so caller edits change this label.
                    return ValueList;
                }
            }
            else
            {
                string errorMsg = "Value requested can not be created from value contents ValueAsList() called on  "
                    + ValueContents + " type";

                throw LocksmithValueException.CreateAndProcessValueException(errorMsg);
            }
        }

        /// <summary>
        /// This function returns the dictionary contents for valae contents requesting dictionary contents
        /// </summary>
        /// <returns>dictionary of strings</returns>
        public Dictionary<string, string> ValueAsDictionary()
        {
            if (ValueContents == ValueContentsType.Dictionary || ValueContents == ValueContentsType.OrderedList)
            {
                return ValueDictionary;
            }
            else
            {
                string errorMsg = "Value requested can not be created from value contents ValueAsDictionary() called on  "
                    + ValueContents + " type";

                throw LocksmithValueException.CreateAndProcessValueException(errorMsg);
            }
        }

        /// <summary>
        /// This function requrns a string if the label type is a string or any other labels can be represented
        /// as a string (Int, Bool, Date...etc...)
        /// </summary>
        /// <returns>If single type value, string of the value, otherwise empty string</returns>
        public string ValueAsString()
        {
            // if it is empty, just return an empty string.
            if (IsEmpty)
            {
                return string.Empty;
            }
            else if (HasSingleValue)
            {
                // Because HasSingleValue is also true for certificate labels, this returns only
                // the first Base64 entry of a certificate list.
                return ValueList[0];
            }
            else
            {
                throw new LocksmithValueException("Value requested can not be created from value contents");
            }
        }

        /// <summary>
        /// This function returns the certs created from the base 64 encoded cert strings if the 
        /// label is a single value or list of certs, otherwise return null if empty.
        /// </summary>
        /// <returns>list of certs or null</returns>
        public List<X509Certificate2> ValueAsCert()
        {
            List<X509Certificate2> ret = new List<X509Certificate2>();
            // HasSingleValue is always true for certificate labels, so every entry is decoded,
            // even for List contents. Entries that fail decoding are logged and dropped, so the
            // result can be shorter than ValueList.
            if (HasSingleValue && ValueType == ValueTypeType.X509Certificate && !IsEmpty)
            {
                foreach (string s in ValueList)
                {
                    if (string.IsNullOrEmpty(s))
                    {
                        ret.Add(null);
                    }
                    else
                    {
                        try
                        {
                            ret.Add(new X509Certificate2(Convert.FromBase64String(s)));
                        }
                        catch (System.Security.Cryptography.CryptographicException ex)
                        {
                            LocksmithLog.ServiceLogger.Error($"LabelValue.ValueAsCert - Error: {ex.Message}");
                        }
                    }
                }
            }
            else
            {
                if (IsEmpty)
                {
                    return null;
                }
                else
                {
                    throw new LocksmithValueException("Value requested can not be created from value contents");
                }
            }

            return ret;
        }

        /// <summary>
        /// This function returns numeric data from a hex value or number
        /// </summary>
        /// <returns>value as double</returns>
        public double ValueAsHex()
        {
            if (HasSingleValue)
            {
                long val;
                // The text is read as hex without any 0x prefix. For example, "1F" gives 31. The
                // long result is returned widened to double.
                bool success = long.TryParse(ValueList[0], System.Globalization.NumberStyles.HexNumber, null, out val);
                if (!success)
                {
                    throw new LocksmithValueException("Value type can not be converted to type requested");
                }
                else
                {
                    return val;
                }
            }
            else
            {
                throw new LocksmithValueException("Value requested can not be created from value contents");
            }
        }

        /// <summary>
        /// This function returns date time from a date value
        /// </summary>
        /// <returns>valus as DateTime</returns>
        public DateTime ValueAsDate()
        {
            if (HasSingleValue)
            {
                DateTime val;
                bool success = DateTime.TryParse(ValueList[0], out val);
                if (!success)
                {
                    throw new LocksmithValueException("Value type can not be converted to type requested");
                }
                else
                {
                    return val;
                }
            }
            else
            {
                throw new LocksmithValueException("Value requested can not be created from value contents");
            }
        }

        /// <summary>
        /// This function returns a double created from a number string
        /// </summary>
        /// <returns>value as double</returns>
        public double ValueAsDouble()
        {
            if (HasSingleValue)
            {
                double val;
                bool success = Double.TryParse(ValueList[0], out val);
                if (!success)
                {
                    throw new LocksmithValueException("Value type can not be converted to type requested");
                }
                else
                {
                    return val;
                }
            }
            else
            {
                throw new LocksmithValueException("Value requested can not be created from value contents");
            }
        }

        /// <summary>
        /// This function returns an int value created from the value in the label
        /// </summary>
        /// <returns>value as int</returns>
        public int ValueAsInt()
        {
            int val = -1;
            if (HasSingleValue)
            {
                bool success = Int32.TryParse(ValueList[0], out val);
                if (!success)
                {
                    throw new LocksmithValueException("Value type can not be converted to type requested");
                }
                else
                {
                    return val;
                }
            }
            else
            {
                throw new LocksmithValueException("Value requested can not be created from value contents");
            }
        }

        /// <summary>
        /// This function returns a guid object created from the value in a guid label
        /// </summary>
        /// <returns>value as Guid, otherwise an exception is thrown</returns>
        public Guid ValueAsGuid()
        {
            Guid val;

            if (HasSingleValue && ValueType == ValueTypeType.Guid)
            {
                try
                {
                    val = new Guid(ValueList[0]);
                }
                catch (Exception)
                {
                    throw new LocksmithValueException("Value type can not be converted to type requested");
                }
            }
            else
            {
                throw new LocksmithValueException("Value requested can not be created from value contents");
            }

            return val;
        }

        /// <summary>
        /// This value attempts to create a bool value from the value list.
        /// </summary>
        /// <returns>bool value</returns>
        public bool ValueAsBool()
        {
            bool val = false;

            if (HasSingleValue)
            {
                // Lowercasing first is redundant for bool.TryParse, which already ignores case.
                // Values like "1" or "yes" still throw.
                bool success = bool.TryParse(ValueList[0].ToLower(), out val);
                if (!success)
                {
                    throw new LocksmithValueException("Value type can not be converted to type requested");
                }
            }
            else
            {
                throw new LocksmithValueException("Value requested can not be created from value contents");
            }

            return val;
        }

        /// <summary>
        /// This property checks the list for any strings that are not null or empty
        /// </summary>
        /// <returns>no data was supplied</returns>
        private bool IsEmptyList()
        {
            // Null and empty strings both count as empty, so [null, ""] is empty. A null ValueList
            // throws NullReferenceException.
            return !ValueList.Any(str => !string.IsNullOrEmpty(str));
        }

        /// <summary>
        /// This property is used to determine if there is any actual data inside the object.  The
        /// ValueContents and Value must be set, but this will do a deep search through the label to verify that
        /// there is no actual value data inside of it.
        /// </summary>
        /// <returns>Dictionary data was supplied</returns>
        private bool IsEmptyDictionary()
        {
            bool retVal = true;

            // A String dictionary always counts as non-empty and a None dictionary always as
            // empty. Other types are empty only when every value has length zero, which includes
            // the "0" placeholder.
            if (ValueType != ValueTypeType.String && ValueType != ValueTypeType.None)
            {
                foreach (KeyValuePair<string, string> pair in ValueDictionary)
                {
                    if (pair.Value.Length > 0)
                    {
                        retVal = false;
                        break;
                    }
                }
            }
            else if (ValueType == ValueTypeType.String)
            {
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// This property returns true if the values that are stored in the class can be represented a being a single value (ie: the ValueContents are set to 'Value')
        /// </summary>
        private bool HasSingleValue
        {
            get
            {
                // && binds before ||, so this reads Value contents, or a List holding exactly one
                // entry, or any certificate label whatever its contents.
                if (ValueContents == ValueContentsType.Value || ValueContents == ValueContentsType.List && ValueList.Count == 1 || ValueType == ValueTypeType.X509Certificate)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// This function returns 'true' if a list of unique values matches the list of values
        /// store in the label.  Single values values are always unique.
        /// </summary>
        /// <returns></returns>
        public bool ContentsAreUnique
        {
            get
            {
                bool retVal;

                if (HasSingleValue)
                {
                    retVal = true;
                }
                else if (ValueContents == ValueContentsType.List)
                {
                    // Distinct compares with default ordinal string equality, so "A" and "a" count
                    // as different entries.
                    if (ValueList.Distinct().Count() == ValueList.Count())
                    {
                        retVal = true;
                    }
                    else
                    {
                        retVal = false;
                    }
                }
                else
                {
                    retVal = true;  // dictionaries and ordered lists
                }

                return retVal;
            }
        }

        /// <summary>
        /// nested function to determine if an item of any contents and value type is empty
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                bool retVal;

                switch (ValueContents)
                {
                    case ValueContentsType.Value:
                    case ValueContentsType.List:
                        retVal = IsEmptyList();
                        break;

                    case ValueContentsType.OrderedList:
                    case ValueContentsType.Dictionary:
                        retVal = IsEmptyDictionary();
                        break;

                    // Unknown contents types report empty, so ValueAsString returns an empty
                    // string for them instead of throwing.
                    default:
                        retVal = true;
                        break;
                }

                return retVal;
            }
        }

        /// <summary>
        /// Read property to return the contents of which ever field is the right one based on Value Contents - List or Dict
        /// </summary>
        private object Value
        {
            // Value and List contents both return ValueList and Dictionary and OrderedList
            // contents return ValueDictionary, so Role, AssignRoles and IPSec data held in their
            // own fields is never returned here. Any other contents type gives null.
            get
            {
                object retVal = null;

                switch (ValueContents)
                {
                    case ValueContentsType.Value:
                    case ValueContentsType.List:
                        retVal = ValueList;
                        break;
                    case ValueContentsType.OrderedList:
                    case ValueContentsType.Dictionary:
                        retVal = ValueDictionary;
                        break;
                }

                return retVal;
            }
        }
    }
}
