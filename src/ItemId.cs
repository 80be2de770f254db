using System;
using static Common.Util;

namespace Common
{
    /// <summary>
    /// An item identifier can be created using either the item name or with it's unique
    /// identifier (Guid). 
    /// </summary>
    public class ItemId
    {
        private ResourceType resource;
        private string name = string.Empty;
        private Guid id = Guid.Empty;
        private int index = -1;
        private string usage = string.Empty;
        /// <summary>
        /// Bit mask of the keys that hold a value, kept in step by each key setter and used for
        /// identity comparison.
        /// </summary>
        private ItemIdType itemContentMask;
                
        public ItemId()
        {}

        public ItemId(string itemName, string itemUsage)
        {
            Name = itemName;
            Usage = itemUsage;
        }


        public ItemId(string itemName, string itemUsage, ResourceType rt)
        {
            Name = itemName;
            Usage = itemUsage;
            Resource = rt;
        }

        public ItemId(string itemName)
        {
            Name = itemName;
        }


        public ItemId(string itemName, ResourceType rt)
        {
            Name = itemName;
            Resource = rt;
        }

        public ItemId(Guid itemId)
        {
            UniqueId = itemId;
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="copyItem"></param>
        public ItemId(ItemId copyItem)
        {
            // Keys are copied through the property setters so the new instance rebuilds its own
            // content mask; a key with no flag in the source stays at its default.
            if (copyItem.IsSet(ItemIdType.Name))
            {
                Name = copyItem.Name;
            }
            if (copyItem.IsSet(ItemIdType.Guid))
            {
                UniqueId = copyItem.UniqueId;
            }
            if (copyItem.IsSet(ItemIdType.Usage))
            {
                Usage = copyItem.Usage;
            }
            if (copyItem.IsSet(ItemIdType.Index))
            {
                Index = copyItem.Index;
            }
            // Note that this field can be set independently of item keys and does not directly affect the identity of an item.
            this.Resource = copyItem.Resource;
        }



        #region Properties
        /// <summary>
        /// UniqueId formerly Understandable as being the item's Guid no longer makes sense as the generic
        /// item identifier.  Since there is no general understanding of what Guids may be, the uniqueId is
        /// the property name to hold this information. 
        /// </summary>
        public Guid UniqueId 
        { 
            get {return id;}
            // Setting Guid.Empty clears the Guid flag rather than recording an empty key.
            set
            { 
                id=value;
                if (id!=Guid.Empty) 
                {
                    FlagsHelper.Set<ItemIdType>(ref this.itemContentMask, ItemIdType.Guid);
                }
                else 
                {
                    FlagsHelper.Unset<ItemIdType>(ref this.itemContentMask, ItemIdType.Guid);
                }
            }
        }
        /// <summary>
        /// A method for comparing an ItemId to another item id for identity purposes.
        /// </summary>
        /// <param name="compareId"></param>
        /// <returns></returns>
        public bool IdentityMatches(ItemId compareId)
        {
            // Keys absent from both masks are never compared, so two ids with an empty mask always
            // match.
            bool isMatch=true;
            // If the masks don't match, it's not this primitive
            if (this.itemContentMask != compareId.itemContentMask)
            {
                isMatch=false; // masks do not match, return false
            }
            // Look at name first, as that is the most likely key to differ
            else if (this.IsSet(ItemIdType.Name) && !this.Name.Equals(compareId.Name))
            {
                isMatch=false; // name does not match, return false
            }
            // Look at Id next 
            else if (this.IsSet(ItemIdType.Guid) && this.UniqueId!=compareId.UniqueId)
            {
                isMatch=false; // uniqueId does not match, return false
            }
            // Look at Usage next
            else if (this.IsSet(ItemIdType.Usage) && !this.Usage.Equals(compareId.Usage))
            {
                isMatch=false; // usage does not match, return false
            }
            // Index last as it is the least likely to differ in practice
            else if (this.IsSet(ItemIdType.Index) && this.Index!=compareId.Index)
            {
                isMatch=false; // index does not match, return false
            }
          return isMatch;
        }

        /// <summary>
        /// Name can mean many things in many contexts. This is practically the user readable name of an object, but 
        /// it can also be the system's primary key for the item.
        /// </summary>
        public string Name 
        {  
            get {return name;}
            // Null and the empty string both clear the Name flag, so an empty name never takes
            // part in identity.
            set
            { 
                name=value;
                if (name!=null && name.Length>0) 
                {
                    FlagsHelper.Set<ItemIdType>(ref this.itemContentMask, ItemIdType.Name);
                }
                else 
                {
                    FlagsHelper.Unset<ItemIdType>(ref this.itemContentMask, ItemIdType.Name);
                }
            }
        }

        /// <summary>
        /// Tests to determine if the given item is a member of this object's ItemIdType mask
        /// </summary>
        /// <param name="idType">The type of item ids to test the current ItemId object for</param>
        /// <returns>true if the specified Id type is set, false otherwise.</returns>
        public bool IsSet(ItemIdType idType)
        {
            // True only when the given flag is present in the content mask.
            return FlagsHelper.IsSet<ItemIdType>(this.itemContentMask, idType);
        }

        /// <summary>
        /// Some items need a usage value for an ItemId to be unique.  Key Pairs are such an example.
        /// </summary>
        public string Usage 
        {  
            get {return usage;}
            set
            { 
                // Null and the empty string both clear the Usage flag, as with Name.
                usage=value;
                if (usage!=null && usage.Length>0) 
                {
                   FlagsHelper.Set<ItemIdType>(ref this.itemContentMask, ItemIdType.Usage);
                }
                else 
                {
                    FlagsHelper.Unset<ItemIdType>(ref this.itemContentMask, ItemIdType.Usage);
                }
            }
        }

        /// <summary>
        /// Returns whether this instance contains usage information
        /// </summary>
        public bool HasUsage
        {
            get
            {
                return FlagsHelper.IsSet<ItemIdType>(this.itemContentMask, ItemIdType.Usage);
            }
        }

        /// <summary>
        /// The index property exists for primitives for which linear access is their only means of access.
        /// </summary>
        public int Index 
        {  
            get {return index;}
            // Any negative value clears the Index flag, and zero counts as a set index; the field
            // defaults to -1 so a new id has no index.
            set
            {
                index=value;
                if (index>-1) 
                {
                    FlagsHelper.Set<ItemIdType>(ref this.itemContentMask, ItemIdType.Index);
                }
                else 
                {
                    FlagsHelper.Unset<ItemIdType>(ref this.itemContentMask, ItemIdType.Index);
                }
            }
        }

        /// <summary>
        /// Gets the mask of content for this item.
        /// </summary>
        public ItemIdType ItemContentMask
        {
            get { return this.itemContentMask; }
	    }

        /// <summary>
        /// Gets or sets an indicator for the resource representing an Item Id.
        /// <remarks>This property is set when the resource type of the item being identified is unknown.</remarks>
        /// </summary>
        public ResourceType Resource
        {
            get { return this.resource; }
            set { this.resource = value; }
        }
        #endregion

	}
}
