// Stands in for the SharePoint client library (Microsoft.SharePoint.Client): fields (list
// columns and site columns), the field collection with AddFieldAsXml, and the user and lookup
// values items hold.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using Microsoft.SharePoint.Client.StandIn;

namespace Microsoft.SharePoint.Client
{
    [Flags]
    public enum AddFieldOptions
    {
        DefaultValue = 0,
        AddToDefaultContentType = 0,
        AddToNoContentType = 1,
        AddToAllContentTypes = 2,
        AddFieldInternalNameHint = 8,
        AddFieldToDefaultView = 16,
        AddFieldCheckDisplayName = 32
    }

    public enum RelationshipDeleteBehaviorType
    {
        None = 0,
        Cascade = 1,
        Restrict = 2
    }

    public class Field : ClientObject
    {
        #region Members

        /// <summary>The list the field is a column of; null for a site column.</summary>
        internal List objOwnerList;
        internal Guid guidId;
        internal string strNameLookup;
        internal FieldData objData;
        internal List<Action<FieldData>> lstChanges = new List<Action<FieldData>>();

        #endregion

        #region Constructors

        internal Field(ClientContext ctx, List owner, Guid id, string name) : base(ctx)
        {
            objOwnerList = owner;
            guidId = id;
            strNameLookup = name;
        }

        internal static Field Create(ClientContext ctx, List owner, FieldData data)
        {
            Type typField;
            // Only Choice and Note map to their own class here, so every other field type comes
            // back as a plain Field. The client library instead returns a matching class, such as
            // FieldLookup, FieldUser or FieldNumber, for those types too.
            switch (data.TypeAsString)
            {
                case "Choice": typField = typeof(FieldChoice); break;
                case "Note": typField = typeof(FieldMultiLineText); break;
                default: typField = typeof(Field); break;
            }
            Field objField = (Field)Activator.CreateInstance(typField, BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { ctx, owner, data.Id, data.InternalName }, null);
            objField.objData = data;
            objField.MarkRead();
            return objField;
        }

        /// <summary>The same field seen as another field type (ClientContext.CastTo).</summary>
        internal Field CastAs(Type typField)
        {
            Field objField = (Field)Activator.CreateInstance(typField, BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { objCtx, objOwnerList, guidId, strNameLookup }, null);
            if (objData != null)
            {
                objField.objData = objData;
                objField.MarkRead();
            }
            return objField;
        }

        #endregion

        #region Reading

        internal List<FieldData> FieldsOf(SiteData objSite)
        {
            return objOwnerList == null ? objSite.Fields : objOwnerList.Resolve(objSite).Fields;
        }

        internal FieldData Resolve(SiteData objSite)
        {
            List<FieldData> lstFields = FieldsOf(objSite);
            FieldData objField = guidId != Guid.Empty ? lstFields.Find(f => f.Id == guidId) : SiteStore.FindField(lstFields, strNameLookup);
            if (objField == null)
            {
                throw new ServerException("Column '" + (strNameLookup ?? guidId.ToString()) + "' does not exist. It may have been deleted by another user.", "System.ArgumentException");
            }
            guidId = objField.Id;
            return objField;
        }

        internal override void ReadFrom(SiteData objSite)
        {
            objData = Resolve(objSite);
        }

        internal FieldData Data { get { EnsureRead(); return objData; } }

        internal void SetProperty(Action<FieldData> fnChange)
        {
            EnsureRead();
            fnChange(objData);
            lstChanges.Add(fnChange);
        }

        #endregion

        #region Properties

        public string Title
        {
            get { return Data.Title; }
            set { SetProperty(f => f.Title = value); }
        }

        public string InternalName { get { return Data.InternalName; } }

        public bool Required
        {
            get { return Data.Required; }
            set { SetProperty(f => f.Required = value); }
        }

        public bool Hidden
        {
            get { return Data.Hidden; }
            set { SetProperty(f => f.Hidden = value); }
        }

        public bool Indexed
        {
            get { return Data.Indexed; }
            set { SetProperty(f => f.Indexed = value); }
        }

        public bool EnforceUniqueValues
        {
            get { return Data.EnforceUniqueValues; }
            set { SetProperty(f => f.EnforceUniqueValues = value); }
        }

        #endregion

        #region Update and DeleteObject

        public void Update()
        {
            List<Action<FieldData>> lstApply = new List<Action<FieldData>>(lstChanges);
            lstChanges.Clear();
            objCtx.Enqueue(d =>
            {
                FieldData objField = Resolve(d);
                foreach (Action<FieldData> fn in lstApply) fn(objField);
                if (objField.EnforceUniqueValues && !objField.Indexed)
                {
                    throw new ServerException("You must index this column before enforcing unique values.", "Microsoft.SharePoint.SPException");
                }
            });
        }

        public void DeleteObject()
        {
            objCtx.Enqueue(d =>
            {
                FieldData objField = Resolve(d);
                FieldsOf(d).Remove(objField);
                if (objOwnerList != null)
                {
                    ListData objList = objOwnerList.Resolve(d);
                    foreach (ViewData objView in objList.Views) objView.ViewFields.Remove(objField.InternalName);
                    foreach (ContentTypeData objCT in objList.ContentTypes) objCT.FieldLinks.Remove(objField.InternalName);
                    foreach (ItemData objItem in objList.Items) objItem.Set(objField.InternalName, null);
                }
                else
                {
                    foreach (ContentTypeData objCT in d.ContentTypes) objCT.FieldLinks.Remove(objField.InternalName);
                }
            });
        }

        #endregion
    }

    public class FieldChoice : Field
    {
        internal FieldChoice(ClientContext ctx, List owner, Guid id, string name) : base(ctx, owner, id, name)
        {
        }

        public string[] Choices
        {
            get { return Data.Choices.ToArray(); }
            set
            {
                List<string> lstChoices = new List<string>(value ?? new string[0]);
                SetProperty(f => f.Choices = new List<string>(lstChoices));
            }
        }
    }

    public class FieldMultiLineText : Field
    {
        internal FieldMultiLineText(ClientContext ctx, List owner, Guid id, string name) : base(ctx, owner, id, name)
        {
        }

        public bool RichText
        {
            get { return Data.RichText; }
            set { SetProperty(f => f.RichText = value); }
        }
    }

    public class FieldCollection : ClientObjectCollection<Field>
    {
        private readonly List objOwnerList;

        internal FieldCollection(ClientContext ctx, List owner) : base(ctx)
        {
            objOwnerList = owner;
        }

        internal override void ReadFrom(SiteData objSite)
        {
            List<FieldData> lstFields = objOwnerList == null ? objSite.Fields : objOwnerList.Resolve(objSite).Fields;
            lstItems = new List<Field>();
            foreach (FieldData objField in lstFields)
            {
                lstItems.Add(Field.Create(objCtx, objOwnerList, objField));
            }
        }

        public Field GetByInternalNameOrTitle(string strName)
        {
            return new Field(objCtx, objOwnerList, Guid.Empty, strName);
        }

        /// <summary>Adds a field described by a CAML Field element. The internal name comes from
        /// the display name, or from Name when AddFieldInternalNameHint is given.</summary>
        public Field AddFieldAsXml(string schemaXml, bool addToDefaultView, AddFieldOptions options)
        {
            XmlDocument objDoc = new XmlDocument();
            objDoc.LoadXml(schemaXml);
            XmlElement objSchema = objDoc.DocumentElement;
            FieldData objNew = FromSchema(objSchema);
            string strName = objSchema.GetAttribute("Name");
            string strDisplayName = objSchema.GetAttribute("DisplayName");
            string strNameSource = (options & AddFieldOptions.AddFieldInternalNameHint) != 0 && strName.Length > 0 ? strName : (strDisplayName.Length > 0 ? strDisplayName : strName);
            Field objField = new Field(objCtx, objOwnerList, Guid.Empty, objNew.Title);
            objCtx.Enqueue(d =>
            {
                List<FieldData> lstFields = objOwnerList == null ? d.Fields : objOwnerList.Resolve(d).Fields;
                if ((options & AddFieldOptions.AddFieldCheckDisplayName) != 0 && lstFields.Exists(f => string.Equals(f.Title, objNew.Title, StringComparison.OrdinalIgnoreCase)))
                {
                    throw new ServerException("A duplicate field name \"" + objNew.Title + "\" was found.", "Microsoft.SharePoint.SPException");
                }
                FieldData objAdd = objNew.Clone();
                objAdd.InternalName = SiteStore.MakeInternalName(strNameSource, lstFields);
                if (string.IsNullOrEmpty(objAdd.StaticName)) objAdd.StaticName = objAdd.InternalName;
                if (lstFields.Exists(f => f.Id == objAdd.Id)) objAdd.Id = Guid.NewGuid();
                lstFields.Add(objAdd);
                if (objOwnerList != null)
                {
                    ListData objList = objOwnerList.Resolve(d);
                    AddToViewAndTypes(objList, objAdd.InternalName, addToDefaultView || (options & AddFieldOptions.AddFieldToDefaultView) != 0, options);
                }
                objField.guidId = objAdd.Id;
                objField.objData = objAdd;
                objField.MarkRead();
            });
            return objField;
        }

        /// <summary>Adds a site column to the list.</summary>
        public Field Add(Field field)
        {
            Field objField = new Field(objCtx, objOwnerList, Guid.Empty, field.strNameLookup);
            objCtx.Enqueue(d =>
            {
                FieldData objSiteField = field.Resolve(d);
                ListData objList = objOwnerList.Resolve(d);
                if (objList.Fields.Exists(f => f.Id == objSiteField.Id || f.InternalName == objSiteField.InternalName))
                {
                    throw new ServerException("A duplicate field name \"" + objSiteField.InternalName + "\" was found.", "Microsoft.SharePoint.SPException");
                }
                FieldData objAdd = objSiteField.Clone();
                objList.Fields.Add(objAdd);
                AddToViewAndTypes(objList, objAdd.InternalName, false, AddFieldOptions.DefaultValue);
                objField.guidId = objAdd.Id;
                objField.objData = objAdd;
                objField.MarkRead();
            });
            return objField;
        }

        internal static void AddToViewAndTypes(ListData objList, string strInternalName, bool blnView, AddFieldOptions options)
        {
            if (blnView)
            {
                ViewData objView = objList.Views.Find(v => v.DefaultView);
                if (objView != null && !objView.ViewFields.Contains(strInternalName)) objView.ViewFields.Add(strInternalName);
            }
            if ((options & AddFieldOptions.AddToNoContentType) != 0) return;
            foreach (ContentTypeData objCT in objList.ContentTypes)
            {
                if (!objCT.FieldLinks.Contains(strInternalName)) objCT.FieldLinks.Add(strInternalName);
                if ((options & AddFieldOptions.AddToAllContentTypes) == 0) break;
            }
        }

        private static FieldData FromSchema(XmlElement objSchema)
        {
            FieldData objField = new FieldData();
            Func<string, bool> fnFlag = a => string.Equals(objSchema.GetAttribute(a), "TRUE", StringComparison.OrdinalIgnoreCase);
            string strType = objSchema.GetAttribute("Type");
            if (strType.Length == 0) strType = "Text";
            bool blnMulti = fnFlag("Mult");
            if (blnMulti && (strType == "Lookup" || strType == "User")) strType = strType + "Multi";
            objField.TypeAsString = strType;
            objField.AllowMultipleValues = blnMulti;
            string strDisplayName = objSchema.GetAttribute("DisplayName");
            objField.Title = strDisplayName.Length > 0 ? strDisplayName : objSchema.GetAttribute("Name");
            objField.StaticName = objSchema.GetAttribute("StaticName");
            Guid guidId;
            objField.Id = Guid.TryParse(objSchema.GetAttribute("ID"), out guidId) ? guidId : Guid.NewGuid();
            objField.Group = objSchema.GetAttribute("Group");
            objField.Description = objSchema.GetAttribute("Description");
            objField.Required = fnFlag("Required");
            objField.Hidden = fnFlag("Hidden");
            objField.Indexed = fnFlag("Indexed");
            objField.EnforceUniqueValues = fnFlag("EnforceUniqueValues");
            objField.RichText = fnFlag("RichText");
            objField.RestrictedMode = fnFlag("RestrictedMode");
            objField.UnlimitedLength = fnFlag("UnlimitedLengthInDocumentLibrary");
            objField.FillInChoice = fnFlag("FillInChoice");
            int intLines;
            if (int.TryParse(objSchema.GetAttribute("NumLines"), NumberStyles.Integer, CultureInfo.InvariantCulture, out intLines)) objField.NumberOfLines = intLines;
            objField.DisplayFormat = objSchema.GetAttribute("Format") == "DateTime" ? 1 : 0;
            objField.LookupList = objSchema.GetAttribute("List");
            objField.LookupField = objSchema.GetAttribute("ShowField");
            RelationshipDeleteBehaviorType enmBehaviour;
            if (Enum.TryParse(objSchema.GetAttribute("RelationshipDeleteBehavior"), true, out enmBehaviour)) objField.RelationshipDeleteBehavior = (int)enmBehaviour;
            foreach (XmlElement objChild in objSchema.ChildNodes.OfType<XmlElement>())
            {
                if (objChild.Name == "CHOICES")
                {
                    foreach (XmlElement objChoice in objChild.ChildNodes.OfType<XmlElement>()) objField.Choices.Add(objChoice.InnerText);
                }
                else if (objChild.Name == "Default")
                {
                    objField.DefaultValue = objChild.InnerText;
                }
            }
            return objField;
        }
    }

    public class FieldLookupValue
    {
        private string strLookupValue;

        public int LookupId { get; set; }

        public string LookupValue { get { return strLookupValue; } }

        internal void SetValue(string strValue)
        {
            strLookupValue = strValue;
        }
    }

    public class FieldUserValue : FieldLookupValue
    {
        private string strEmail;

        public string Email { get { return strEmail; } }

        internal void SetEmail(string strValue)
        {
            strEmail = strValue;
        }
    }
}
