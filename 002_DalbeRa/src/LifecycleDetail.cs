namespace DalbeRa
{
   /// <summary>
   /// Values are grouped by meaning, not by number; 12 and 28 are unused.
   /// </summary>
   public enum LifecycleDetail
    {
        unknown = 1,
        Abandoned = 2,
        Discovery1950s = 4,
        Discovery1960s = 5,
        Discovery1970s = 6,
        Discovery1980s = 7,
        Discovery1990s = 8,
        Discoveries2000s =9,
        /// <summary>
        /// The 2010s entry takes 31, after all the others.
        /// </summary>
        Discovery2010s = 31,
        Newdiscovery = 11,
        OldDiscoveries = 13,
        stranded_landlocked = 18,
        stranded_subCommercial = 19,
        stranded_technicallyDifficult = 20,
        stranded_waitingInLine = 21,
        TemporarilyStopped = 22, 
        Appraising = 3,
        FieldEvaluation = 10,
        UnderDevelopment = 23,

        /// <summary>
        /// Numbered 14, 15, 16, so the order of the numbers is not the order of the percentages.
        /// </summary>
        Producing75 = 14, 
        Producing25 =15,
        Producing50 = 16,
        ProducingEarly = 17,

        //winter only
        SeasonalOtherLiquids = 26,        //Seasonal Other Liquids
       
        //expected Producing
        ExtensionsNAmerica = 27,      // supplemental North America
        /// <summary>
        /// 27 is the supplemental entry and 29 is the expected one; 28 is not used.
        /// </summary>
        ExpectedExtensionsNAmerica = 29,  //EH north amercia
        Producing_RefineryGains = 30,        //Non-Field

        //anything else not lived before first development (and not abondend) - Non-field
        UndiscoveredAwarded = 24,
        UndiscoveredOpenAcreage = 25
       
    }
}
