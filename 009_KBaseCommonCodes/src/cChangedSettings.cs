/*
 * Persists two string-keyed maps, one of changed categories and one of changed types, to
 * KBaseChangedSettings.txt as JSON and reads them back. SaveChangedJSONSettings serializes the
 * whole object, so the two public dictionaries are what the file holds.
 * SetChangedValueFromJSONToDictionaries deserializes a fresh instance and moves its dictionaries
 * into this one. Both methods call cCommonFunctions.LogAndCheck first and pass exceptions to
 * cErrorHandling without rethrowing.
 */
using System;
using System.Collections.Generic;
using bs365;
using System.Web.Script.Serialization;
using System.IO;
using System.Diagnostics;

namespace KBaseCommonCodes
{
 public   class cChangedSettings
    {
       
        /// <summary>
        /// Both dictionaries use string keys; JavaScriptSerializer only serializes dictionaries
        /// whose keys are strings.
        /// </summary>
        public Dictionary<string, cCategory> objDicChangedCategories;
        public  Dictionary<string, cType> objDicChangedType;


        public cChangedSettings()
        {
            objDicChangedCategories = new Dictionary<string, cCategory>();
            objDicChangedType = new Dictionary<string, cType>();
        }

       


        public void SaveChangedJSONSettings()
        {

            if (cCommonFunctions.LogAndCheck("SaveChangedJSONSettings", "KBaseCommonCodes.cChangedSettings", "", "") == false)
                return;


            try
            {
                string Filepath = cCommonFunctions.GetFilePath("KBase", "KBaseChangedSettings.txt");

                // Serialization runs before the old file is deleted, so a serializer failure
                // leaves the previous file in place.
                var serializer = new JavaScriptSerializer();
                // Raising MaxJsonLength from its default lets large dictionaries serialize without
                // hitting the length-limit exception.
                serializer.MaxJsonLength = Int32.MaxValue;
                var serializedResult = serializer.Serialize(this);

                if (File.Exists(Filepath))
                {
                    File.Delete(Filepath);
                }

                var file = File.CreateText(Filepath);
                file.Write(serializedResult);
                file.Flush();
                file.Close();

            }
            catch (Exception Ex)
            {
                cErrorHandling ObjError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), Ex);
            }

        }

        public void SetChangedValueFromJSONToDictionaries()
        {
            if (cCommonFunctions.LogAndCheck("SetChangedValueFromJSONToDictionaries", "KBaseCommonCodes.cChangedSettings", "", "") == false)
                return;

            try
            {
                string Filepath = cCommonFunctions.GetFilePath("KBase", "KBaseChangedSettings.txt");
                string json = "";
                // A missing file leaves json empty, so the current dictionaries are kept and only
                // null ones are replaced below.
                if (File.Exists(Filepath))
                {
                    json = File.ReadAllText(Filepath);
                }

                // An empty file, or one holding only a line break, is treated as having no saved
                // changes.
                if (string.IsNullOrEmpty(json) == false && json != "\r\n")
                {
                 
                    var serializer = new JavaScriptSerializer();
                    serializer.MaxJsonLength = Int32.MaxValue;
                    cChangedSettings objChangedSetings = serializer.Deserialize<cChangedSettings>(json);

                    // The deserialized instance's dictionaries replace these fields outright;
                    // nothing already in them is merged.
                    objDicChangedCategories = objChangedSetings.objDicChangedCategories;
                    objDicChangedType = objChangedSetings.objDicChangedType;

                }


                // JSON that omits either dictionary, or sets it to null, deserializes as null, so
                // these checks leave both fields usable after a successful load.
                if (objDicChangedCategories == null)
                {
                    objDicChangedCategories = new Dictionary<string, cCategory>();
                }

                if (objDicChangedType == null)
                {
                    objDicChangedType = new Dictionary<string, cType>();
                }




            }
            catch (Exception Ex)
            {
                cErrorHandling ObjError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), Ex);
            }
        }


    }




}
