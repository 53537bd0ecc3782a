/*
 * Eight life cycle categories coded 0 to 7, each with Description display text; the default is
 * Unknown.
 */
using System.ComponentModel;



namespace DalbeRa
{
   public enum LifeCycleCategory
    {

       [Description("Unknown")]Unknown = 0,
       [Description("Abandoned")] Abandoned = 1,
       [Description("Discovery")] Discovery = 2,       
       /// <summary>
       /// Description gives No Life Cycle, while ToString gives NoLifecycle.
       /// </summary>
       [Description("No Life Cycle")] NoLifecycle = 3,
       [Description("Producing")]  Producing = 4,
       [Description("Seasonal")] Seasonal = 5,
       [Description("Under Development")]UnderDevelopment = 6,
       [Description("Undiscovered")]UnDiscovered = 7
    }
}
