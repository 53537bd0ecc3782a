/*
 * Enums for forecast settings: time steps, onshore or offshore depth, asset types, commerciality,
 * enhancement options, crude price strips, depreciation methods, breakeven scopes and confidence
 * levels. TimeInterval members carry 1, 30 and 365 while TimeUnit members count 0 to 2, so casting
 * one to the other does not keep the meaning. AssetType numbers are not in declaration order:
 * Unknown through Open take 0 to 6, LNGPlant is 9 and Prospect is 15.
 */
namespace DalbeRa
{
    public enum TimeInterval
    {
        day = 1,
        month = 30,
        year = 365
    }

    public enum TimeUnit
    {
        day,
        month,
        year
    }

    public enum Depth
    {
        Onshore = 0,
        Offshore
    }

    public enum AssetType
    {
        Unknown = 0,
        Industry = 1,
        License,
        Field,
        LicenseUnawarded,
        Cost,
        Open,
        Prospect = 15,
        LNGPlant = 9
    }

    public enum Commerciality
    {
        commercial = 1,
        uncommercial,
        uncommercialNegate,
        uncertain
    }

    public enum EOR_Solution
    {
        Boosting = 1,
        GLSeparation,
        OWGLSeparation,
        OWSeparation,
        SWInjection,
        GasCompression
    }

    public enum EnhanceType
    {
        GasCompYield = 1,
        EOR
    }

    //To set which prices to condition our benchmarck simulation, NPV, breakeven cost and other analysys through time
    public enum CrudeStrip
    { Simulation = 0, Brent, WTI, WCS, LLS, Midland, Clearbrook }

    public enum DepreciationType
    {
        SLD = 1,
        UOP = 2,
        DB = 3,
        DDB = 4,
        MACRS = 5,
        ADR = 6
    }

    public enum BreakevenType
    {
        fullcycle = 1,
        halfcycle,
        production,
        underDevelopment,
        discovery,
        currentcycle
    }

    public enum Confidence
    {
        NotAvailable, Modeled, Speculative, Low, Medium, High
    }
}
