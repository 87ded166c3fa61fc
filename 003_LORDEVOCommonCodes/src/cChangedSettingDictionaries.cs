/*
 * Groups five caller and settings dictionaries in one object; the empty constructor leaves them
 * all null, so each must be assigned before use.
 */
using System.Collections.Generic;

namespace LORDEVOCommonCodes
{
   public class cChangedSettingDictionaries
    {
        public Dictionary<string, cProblemType> objDicChangedProblemTypes;
        public Dictionary<string, cCaller> objDicChangedCallers;
        public Dictionary<string, cResponsible> objDicChangedResponsibles;
        public Dictionary<string, cStatus> objDicChangedStatus;
        public Dictionary<string,cCallerCategory> objDicCallerCategories;

        public cChangedSettingDictionaries()
        {
        }
    }
}
