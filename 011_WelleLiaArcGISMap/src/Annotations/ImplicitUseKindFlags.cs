/*
 * Combinable flags for kinds of implicit use; Default combines Access, Assign and fixed-signature
 * instantiation into 7, leaving out bit 8.
 */
using System;

namespace WelleLia.ArcGISMap.Annotations
{
  [Flags]
  public enum ImplicitUseKindFlags
  {
    Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
    Access = 1,
    Assign = 2,
    InstantiatedWithFixedConstructorSignature = 4,
    InstantiatedNoFixedConstructorSignature = 8,
  }
}
