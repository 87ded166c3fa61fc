/*
 * Holds one setting as a pair of strings, a key and its value.
 */
namespace KBaseCommonCodes
{
   public class cSettingProperties
    {
       public string Key { get; set; }
       public string Value { get; set; }
    }
}
