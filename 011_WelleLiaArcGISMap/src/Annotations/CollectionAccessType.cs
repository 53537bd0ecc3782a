/*
 * Combinable flags for collection access; UpdatedContent is 6, which sets the
 * ModifyExistingContent bit plus bit 4.
 */
using System;

namespace WelleLia.ArcGISMap.Annotations
{
  [Flags]
  public enum CollectionAccessType
  {
    None = 0,
    Read = 1,
    ModifyExistingContent = 2,
    UpdatedContent = 6,
  }
}
