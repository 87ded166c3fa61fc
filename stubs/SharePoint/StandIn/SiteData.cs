// Stands in for the SharePoint client library (Microsoft.SharePoint.Client): the state of one
// site as the stand-in keeps it on disk (site.xml in the site's folder). No server is involved.
using System;
using System.Collections.Generic;

namespace Microsoft.SharePoint.Client.StandIn
{
    /// <summary>One site: its users, properties, site columns, content types and lists.</summary>
    public class SiteData
    {
        public string Url;
        public string Title;
        public int Language = 1033;
        public int NextUserId = 1;
        public List<UserData> Users = new List<UserData>();
        public List<PropertyData> Properties = new List<PropertyData>();
        public List<FieldData> Fields = new List<FieldData>();
        public List<ContentTypeData> ContentTypes = new List<ContentTypeData>();
        public List<ListData> Lists = new List<ListData>();
    }

    public class UserData
    {
        public int Id;
        public string LoginName;
        public string Title;
        public string Email;
        public bool IsSiteAdmin;
    }

    public class PropertyData
    {
        public string Key;
        public string Value;
    }

    public class ListData
    {
        public Guid Id;
        public string Title;
        public string UrlName;
        public string Description;
        public int BaseTemplate;
        public bool Hidden;
        public bool OnQuickLaunch;
        public bool EnableAttachments = true;
        public bool ContentTypesEnabled;
        /// <summary>UTC ticks (kept as a number so the text on disk reads back exactly).</summary>
        public long CreatedTicks;
        public int NextItemId = 1;
        public long ChangeCounter;
        public List<FieldData> Fields = new List<FieldData>();
        public List<ViewData> Views = new List<ViewData>();
        public List<ContentTypeData> ContentTypes = new List<ContentTypeData>();
        public List<ItemData> Items = new List<ItemData>();
        public List<ChangeData> Changes = new List<ChangeData>();
    }

    public class FieldData
    {
        public Guid Id;
        public string InternalName;
        public string StaticName;
        public string Title;
        public string TypeAsString;
        public string Group;
        public string Description;
        public bool Required;
        public bool Hidden;
        public bool ReadOnlyField;
        public bool Indexed;
        public bool EnforceUniqueValues;
        public bool RichText;
        public bool RestrictedMode;
        public bool UnlimitedLength;
        public bool AllowMultipleValues;
        public bool FillInChoice;
        public int NumberOfLines;
        public List<string> Choices = new List<string>();
        public string DefaultValue;
        public string LookupList;
        public string LookupField;
        public int RelationshipDeleteBehavior;
        public int DisplayFormat;

        public FieldData Clone()
        {
            FieldData objCopy = (FieldData)MemberwiseClone();
            objCopy.Choices = new List<string>(Choices);
            return objCopy;
        }
    }

    public class ViewData
    {
        public Guid Id;
        public string Title;
        public bool DefaultView;
        public List<string> ViewFields = new List<string>();
        public string ViewQuery = "";
        public int RowLimit = 30;
    }

    public class ContentTypeData
    {
        public string Id;
        public string Name;
        public string Group;
        public string Description;
        public bool Hidden;
        public List<string> FieldLinks = new List<string>();

        public ContentTypeData Clone()
        {
            ContentTypeData objCopy = (ContentTypeData)MemberwiseClone();
            objCopy.FieldLinks = new List<string>(FieldLinks);
            return objCopy;
        }
    }

    /// <summary>One list item; a field without a ValueData entry is empty (null).</summary>
    public class ItemData
    {
        public int Id;
        public List<ValueData> Values = new List<ValueData>();
        public List<string> Attachments = new List<string>();

        public string Get(string strName)
        {
            foreach (ValueData objValue in Values)
            {
                if (objValue.Name == strName) return objValue.Value;
            }
            return null;
        }

        public void Set(string strName, string strValue)
        {
            Values.RemoveAll(v => v.Name == strName);
            if (strValue != null) Values.Add(new ValueData { Name = strName, Value = strValue });
        }
    }

    public class ValueData
    {
        public string Name;
        public string Value;
    }

    /// <summary>One entry of a list's change log; Number is the list's change counter.</summary>
    public class ChangeData
    {
        public long Number;
        public int ItemId;
        public int Type;
        /// <summary>UTC ticks of the change.</summary>
        public long TimeTicks;
    }
}
