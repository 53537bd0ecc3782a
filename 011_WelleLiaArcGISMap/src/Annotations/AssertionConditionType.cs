/*
 * Names four assertion condition kinds, fixed at values zero to three.
 */
namespace WelleLia.ArcGISMap.Annotations
{
  public enum AssertionConditionType
  {
    IS_TRUE = 0,
    IS_FALSE = 1,
    IS_NULL = 2,
    IS_NOT_NULL = 3,
  }
}
