/*
 * Holds one task's fields and fills them either from raw strings or from a dynamic object read by
 * string keys such as "text" and "PhaseID". Each set method hands its string to a cCommonFunctions
 * helper for integer, double, bool, string or date conversion and stores the result.
 * SetTaskFromJSObject reads the keyed entries and calls these setters in order. It reads
 * TaskStatus right after setting it to rebuild PhaseId, and it reads DueDate and
 * CompletedInpercent to derive Completed and DateCompleted. Exceptions inside it are handed to
 * cErrorHandling instead of being thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using bs365;


namespace SyvaNia
{
    public class cTaskProperties
    {
         #region  Properties


        /// <summary>
        /// SetTaskFromJSObject never assigns TaskId, so it keeps whatever value it had before the
        /// call.
        /// </summary>
        public int TaskId{ get; set; }
          public string Task_Name { get; set; }
          public cResponsibleProps objResponsible { get; set; }
          public DateTime StartDate { get; set; }
          public DateTime DueDate { get; set; }
          public DateTime ModifiedDate { get; set; }
          public int  TaskStatus { get; set; }
          public int Priority { get; set; }
          public int CompletedInpercent { get; set; }
          public DateTime DateCompleted { get; set; }
          public int TotalworkInHrs { get; set; }
          public int ActualworkInHrs { get; set; }
          public int Completed { get; set; }
          public string Task_Body { get; set; }
          public string HTMLBody { get; set; }
          public bool  IsDeleted { get; set; }
          public string  Createdby { get; set; }
          public int PhaseId { get; set; }
          public string  Project { get; set; }
          public Double Sequence { get; set; }
          public string ExtraValue { get; set; }
          public int LaneID { get; set; }
          public DateTime  DateCreated { get; set; }
          /// <summary>
          /// Neither the constructor nor any setter assigns Attachments, so it is null until a
          /// caller sets it.
          /// </summary>
          public Dictionary<string, cAttachment> Attachments { get; set; }

          public string LastModifiedBy { get; set; }
        #endregion

        #region Setmethods

        /// <summary>
        /// Sequence and ExtraValue get starting values here, so they hold 0 and "" even when they
        /// are never set; the other string properties stay null until assigned.
        /// </summary>
        public cTaskProperties()
        {
            Sequence = 0;
            ExtraValue = "";
        }

          public void setTaskID(string InTaskID)
          {
              TaskId = cCommonFunctions.ConvertStringToInteger(InTaskID);
          }

          public void setTaskStatus(string InTaskStatus)
          {
              TaskStatus = cCommonFunctions.ConvertStringToInteger(InTaskStatus);
          }

          public void setPriority(string InPriority)
          {
              Priority = cCommonFunctions.ConvertStringToInteger(InPriority);
          }

          public void setCompletedInPercent(string InCompletedInPercent)
          {
              CompletedInpercent = cCommonFunctions.ConvertStringToInteger(InCompletedInPercent);
          }

          public void setTotalWorkInHours(string InTotalWorkInHours)
          {
              TotalworkInHrs = cCommonFunctions.ConvertStringToInteger(InTotalWorkInHours);
          }

          public void setActualWorkInHours(string InActualWorkInHours)
          {
              ActualworkInHrs = cCommonFunctions.ConvertStringToInteger(InActualWorkInHours);
          }

          public void setCompleted(string InCompleted)
          {
              Completed = cCommonFunctions.ConvertStringToInteger(InCompleted);
          }

          public void setPhaseID(string InPhaseId)
          {
              PhaseId = cCommonFunctions.ConvertStringToInteger(InPhaseId);
          }

          public void setLaneID(string InLaneID)
          {
              LaneID = cCommonFunctions.ConvertStringToInteger(InLaneID);
          }

          public void setTaskName(string InTaskName)
          {
              Task_Name = cCommonFunctions.IsString(InTaskName);
          }

          public void setTaskBody(string InTaskBody)
          {
              Task_Body = cCommonFunctions.IsString(InTaskBody);
          }

          public void setHTMLBody(string InHTMLBody)
          {
              HTMLBody = cCommonFunctions.IsString(InHTMLBody);
          }

          public void setCreatedBy(string InCreatedBy)
          {
              Createdby = cCommonFunctions.IsString(InCreatedBy);
          }

          public void setProject(string InProject)
          {
              Project = cCommonFunctions.IsString(InProject);
          }

          public void setExtraValue(string InExtraValue)
          {
              ExtraValue = cCommonFunctions.IsString(InExtraValue);
          }

          public void setSequence(string InSequence)
          {           
               Sequence = cCommonFunctions.ConvertStringToDouble(InSequence);
          }

           public void setStartDate(string InStartDate)
           {
               // The second argument given to ParseDateFromString is taken at call time;
               // setDueDate passes one day after now, while the other date setters pass now.
               StartDate = cCommonFunctions.ParseDateFromString(InStartDate, DateTime.Now);
           }

          public void setCreatedDate(string InCreateDate)
           {
               DateCreated = cCommonFunctions.ParseDateFromString(InCreateDate, DateTime.Now);
            }

           public void  setDueDate(string InDueDate)
           {
               DueDate = cCommonFunctions.ParseDateFromString(InDueDate, DateTime.Now.AddDays(1));
           }

           public void setModifiedDate(string setModifiedDate)
           {
               ModifiedDate = cCommonFunctions.ParseDateFromString(setModifiedDate, DateTime.Now);
           }

           public void setDateCompleted(string setCompletedDate)
           {
               DateCompleted = cCommonFunctions.ParseDateFromString(setCompletedDate, DateTime.Now);
           }

           public void setIsDeleted(string InIsDeleted)
           {
               IsDeleted = cCommonFunctions.IsBool(InIsDeleted);
           }

           /// <summary>
           /// CheckList and TimeList are declared at the end of the class; they store the raw
           /// strings after the IsString helper.
           /// </summary>
           public void setCheckList(string _CheckList)
           {
               CheckList = cCommonFunctions.IsString(_CheckList);
           }
           public void setTimeList(string _TimeList)
           {
               TimeList = cCommonFunctions.IsString(_TimeList);
           }      
          #endregion

        #region getmethodss 
           public void SetTaskFromJSObject(dynamic rTask, bool PercentDoneChanged=false)
           {
               // When LogAndCheck returns false, the method exits before reading anything, and no
               // property changes.
               if (!cCommonFunctions.LogAndCheck("SetTaskFromJSObject", "SyvaNia.cTaskProperties", "", "")) return;

               try
               {
               // A null task object also leaves every property as it was.
               if (rTask==null)
               {
                   
                   return;
               }
               
               setTaskName(Convert.ToString(rTask["text"]));
               setProject(Convert.ToString(rTask["_Category1"]));

               // When connection info exists and is not Oracle, the object's PhaseID is shifted
               // down by one into TaskStatus, and PhaseId is rebuilt from it. For example, PhaseID
               // 3 gives TaskStatus 2 and then PhaseId 3. When the connection is Oracle or there
               // is no connection info, only PhaseId is set and TaskStatus keeps its earlier
               // value.
               if (RENTERAStatic.objOLSettings.objConnectionInfo!=null && RENTERAStatic.objOLSettings.objConnectionInfo.ConnectionType!= cConnectionInfo.DBConnectionType.Oracle)
               {
                    setTaskStatus((Convert.ToInt32(rTask["PhaseID"]) - 1).ToString());
                    setPhaseID((TaskStatus+1).ToString());

               }
               else
               {
                    setPhaseID(Convert.ToInt32(rTask["PhaseID"]).ToString());
               }

               setLaneID(Convert.ToString(rTask["LaneID"]));
               // The responsible person is looked up by the name in "_ResponsibleName", and the
               // result is stored as objResponsible.
               objResponsible = RENTERAStatic.GetResponsibleObjByName(Convert.ToString(rTask["_ResponsibleName"]));
               setStartDate(Convert.ToString(rTask["start_date"]));
               setDueDate(Convert.ToString(rTask["end_date"]));
                   // "_ExtraValue" is read only when an extra field name is configured; otherwise
                   // ExtraValue keeps its earlier value.
                   if (!string.IsNullOrEmpty(RENTERAStatic.objRENTERASettings.ExtraFieldName))
                       setExtraValue(Convert.ToString(rTask["_ExtraValue"]));

               setCompletedInPercent(Convert.ToString(rTask["_PercentDone"]));
              
               // This must run after setDueDate, because a task at exactly 100 percent copies
               // DueDate into DateCompleted. For example, 100 gives Completed 1, and 99 gives
               // Completed 0 with DateCompleted left unchanged.
               if (CompletedInpercent == 100)
               {
                   this.Completed = 1;
                   this.DateCompleted = DueDate;
               }
               else
               {
                   this.Completed = 0;
               }
                    setHTMLBody(Convert.ToString(rTask["_Body"]));
              
              
               // "_Importance" is narrowed to Int16 and mapped through GetJSPriority, then stored
               // as a string and parsed back by setPriority.
               int priority = RENTERAStatic.GetJSPriority(Convert.ToInt16(rTask["_Importance"]));
               setPriority(priority.ToString());
               setSequence(Convert.ToString(rTask["_Sequence"]));

               setCheckList(Convert.ToString(rTask["_CheckList"]));
               setTimeList(Convert.ToString(rTask["_TimeList"]));
               }
               catch (System.Exception e)
               {
                // StackTrace(1, true) skips this method's own frame and includes file and line
                // information. Properties assigned before the exception keep their new values, so
                // a failure partway through leaves the task partly updated.
                cErrorHandling reh = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), e, false);

               }
           }


        #endregion


        /// <summary>
        /// CheckList and TimeList are filled from "_CheckList" and "_TimeList" after the priority
        /// and sequence.
        /// </summary>
        public string CheckList { get; set; }

        public string TimeList { get; set; }
    }
}
