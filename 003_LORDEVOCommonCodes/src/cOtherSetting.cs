/*
 * Defines one named setting: a row ID, a property name and a string value.
 */
namespace LORDEVOCommonCodes
{
  public class cOtherSetting
  {
    public int ID { get; set; }
    public string PropName { get; set; }
    public string PropValue { get; set; }
  }
}
