/*
 * Provides numeric comparers for five enums, classifiers for water depth and lifecycle state, and
 * helpers that expand revenue and accounting enum values into the lists they are built from.
 * getList takes a boxed enum value and picks a branch by its exact runtime type and value. Each
 * branch fills three lists at once: component items, the parties involved (Company or Government)
 * and detail types. rInfo chooses which of the three is returned. Group-level values reuse
 * finer-level lists through recursive calls. Other helpers pack a hydrocarbon type and API value
 * into one int key and read the type back, match enum names regardless of case, and read
 * Description attributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace DalbeRa
{
    /// <summary>
    /// Orders PType values by their underlying integer.
    /// </summary>
    public class PTypeComparer : IComparer<PType>
    {
        /// <summary>
        /// One stateless instance is created with the class and handed out by DefaultPTypeComparer,
        /// so every caller shares it.
        /// </summary>
        static PTypeComparer sharedComparer = new PTypeComparer();

        public static PTypeComparer DefaultPTypeComparer
        {
            get { return sharedComparer; }
        }

        /// <summary>
        /// This is an explicit interface implementation, so Compare can only be reached through an
        /// IComparer&lt;PType&gt; reference, such as one passed to List.Sort. The sign of the
        /// difference gives the order: values 2 and 5 yield -3, so x sorts first.
        /// </summary>
        int IComparer<PType>.Compare(PType x, PType y)
        {
            return (int)x - (int)y;
        }
    }

    /// <summary>
    /// Orders RevenueGroup by underlying integer through one shared instance, like PTypeComparer.
    /// </summary>
    public class RevenueGroupComparer : IComparer<RevenueGroup>
    {
        static RevenueGroupComparer sharedComparer = new RevenueGroupComparer();

        public static RevenueGroupComparer DefaultGroupComparer
        {
            get { return sharedComparer; }
        }

        int IComparer<RevenueGroup>.Compare(RevenueGroup x, RevenueGroup y)
        {
            return (int)x - (int)y;
        }
    }

    /// <summary>
    /// Orders RevenueCategory by underlying integer through one shared instance.
    /// </summary>
    public class RevenueCategoryComparer : IComparer<RevenueCategory>
    {
        static RevenueCategoryComparer sharedComparer = new RevenueCategoryComparer();

        public static RevenueCategoryComparer DefaultCategoryComparer
        {
            get { return sharedComparer; }
        }

        int IComparer<RevenueCategory>.Compare(RevenueCategory x, RevenueCategory y)
        {
            return (int)x - (int)y;
        }
    }

    /// <summary>
    /// Orders RevenueDetail by underlying integer through one shared instance.
    /// </summary>
    public class RevenueDetailComparer : IComparer<RevenueDetail>
    {
        static RevenueDetailComparer sharedComparer = new RevenueDetailComparer();

        public static RevenueDetailComparer DefaultDetailComparer
        {
            get { return sharedComparer; }
        }

        int IComparer<RevenueDetail>.Compare(RevenueDetail x, RevenueDetail y)
        {
            return (int)x - (int)y;
        }
    }

    /// <summary>
    /// Orders DetailType by underlying integer through one shared instance.
    /// </summary>
    public class DetailTypeComparer : IComparer<DetailType>
    {
        static DetailTypeComparer sharedComparer = new DetailTypeComparer();

        public static DetailTypeComparer DefaultDetailTypeComparer
        {
            get { return sharedComparer; }
        }

        int IComparer<DetailType>.Compare(DetailType x, DetailType y)
        {
            return (int)x - (int)y;
        }
    }

    public static class EnumMethods
    {
        /// <summary>
        /// The checks run from top to bottom and the first hit wins. For example, -200 is not below
        /// -1500 but is below -125, so it gives Deep. The bounds are strict: -1500 gives Deep, -125
        /// gives Shelf, 1000 gives HighLand and 200 gives LowLand. Values from -1 to 1 inclusive
        /// end in TransitionArea. So does NaN, because every comparison with NaN is false.
        /// </summary>
        public static WaterDepthGroup CalculateWaterDepthGroup(float? depth = null)
        {
            // null is tested first because the lifted comparisons below would all be false for it
            // and fall through to TransitionArea.
            if (depth is null) { return WaterDepthGroup.unknown; }
            else if (depth < -1500) { return WaterDepthGroup.UltraDeep; }
            else if (depth < -125) { return WaterDepthGroup.Deep; }
            else if (depth < -1) { return WaterDepthGroup.Shelf; }
            else if (depth > 1000) { return WaterDepthGroup.Mountain; }
            else if (depth > 200) { return WaterDepthGroup.HighLand; }
            else if (depth > 1) { return WaterDepthGroup.LowLand; }
            else { return WaterDepthGroup.TransitionArea; }

        }


        public static LifeCycleCategory CalculateLifeCycleCategory(LifecycleDetail l)
        {
            // Several detail values share one category. Abandoned and TemporarilyStopped both give
            // Abandoned. The listed discovery-decade, stranded, appraisal and evaluation values
            // give Discovery. The Producing values, including refinery gains, give Producing.
            switch (l)
            {
                case LifecycleDetail.Abandoned:
                    return LifeCycleCategory.Abandoned;
                case LifecycleDetail.TemporarilyStopped:
                    return LifeCycleCategory.Abandoned;
                case LifecycleDetail.Appraising:
                    return LifeCycleCategory.Discovery;
                case LifecycleDetail.Discovery1950s:
                    return LifeCycleCategory.Discovery;
                case LifecycleDetail.Discovery1960s:
                    return LifeCycleCategory.Discovery;
                case LifecycleDetail.Discovery1970s:
                    return LifeCycleCategory.Discovery;
                case LifecycleDetail.Discovery1980s:
                    return LifeCycleCategory.Discovery;
                case LifecycleDetail.Discovery1990s:
                    return LifeCycleCategory.Discovery;
                case LifecycleDetail.Discoveries2000s:
                    return LifeCycleCategory.Discovery;
                case LifecycleDetail.FieldEvaluation:
                    return LifeCycleCategory.Discovery;
                case LifecycleDetail.Newdiscovery:
                    return LifeCycleCategory.Discovery;
                case LifecycleDetail.OldDiscoveries:
                    return LifeCycleCategory.Discovery;
                case LifecycleDetail.stranded_landlocked:
                    return LifeCycleCategory.Discovery;
                case LifecycleDetail.stranded_subCommercial:
                    return LifeCycleCategory.Discovery;
                case LifecycleDetail.stranded_technicallyDifficult:
                    return LifeCycleCategory.Discovery;
                case LifecycleDetail.stranded_waitingInLine:
                    return LifeCycleCategory.Discovery;
                case LifecycleDetail.Discovery2010s:
                    return LifeCycleCategory.Discovery;
                case LifecycleDetail.Producing75:
                    return LifeCycleCategory.Producing;
                case LifecycleDetail.Producing25:
                    return LifeCycleCategory.Producing;
                case LifecycleDetail.Producing50:
                    return LifeCycleCategory.Producing;
                case LifecycleDetail.ProducingEarly:
                    return LifeCycleCategory.Producing;
                case LifecycleDetail.Producing_RefineryGains:
                    return LifeCycleCategory.Producing;
                case LifecycleDetail.SeasonalOtherLiquids:
                    return LifeCycleCategory.Seasonal;
                case LifecycleDetail.UnderDevelopment:
                    return LifeCycleCategory.UnderDevelopment;
                case LifecycleDetail.UndiscoveredAwarded:
                    return LifeCycleCategory.UnDiscovered;
                case LifecycleDetail.UndiscoveredOpenAcreage:
                    return LifeCycleCategory.UnDiscovered;
                case LifecycleDetail.ExtensionsNAmerica:
                    return LifeCycleCategory.UnDiscovered;
                case LifecycleDetail.ExpectedExtensionsNAmerica:
                    return LifeCycleCategory.UnDiscovered;
                case LifecycleDetail.unknown:
                    return LifeCycleCategory.Unknown;
                // Any value not listed gives Unknown, as LifecycleDetail.unknown does. This
                // includes an integer cast to LifecycleDetail that matches no member.
                default:
                    return LifeCycleCategory.Unknown;
            }
        }


    }

    public class enumerators
    {
        /// <summary>
        /// The results are boxed enum values of mixed types, and one list may hold RevenueDetail
        /// and AccountingDetail members side by side, so callers need to check each element's type.
        /// A value whose runtime type is none of the six handled enums comes back alone in a
        /// one-item list. A null type throws at the first GetType call.
        /// </summary>
        public static List<object> getList(
          object type,
          short rInfo = 0)
        {
            // items stays null when a value of a handled type is named by no branch, such as a
            // RevenueCategory not listed below. In that case rInfo 0 returns null, and parties and
            // detailTypes come back empty.
            List<object> items = (List<object>)null;
            // The same branch fills all three lists, but only the one chosen by rInfo is returned
            // and the other two are dropped.
            List<object> parties = new List<object>();
            List<object> detailTypes = new List<object>();
            // The test compares exact runtime types, so a boxed int equal to a member's value
            // takes the final branch instead.
            if (type.GetType() == typeof(RevenueDetail))
            {
                if ((RevenueDetail)type == RevenueDetail.CorporateTax)
                {
                    items = new List<object>((IEnumerable<object>)new object[1]
                       {
                  (object) AccountingDetail.CorportateTax
                       });
                    parties.Add((object)PType.Company);
                }
                else if ((RevenueDetail)type == RevenueDetail.PetroleumTax)
                {
                    items = new List<object>((IEnumerable<object>)new object[1]
                       {
                  (object) AccountingDetail.PetroleumTax
                       });
                    parties.Add((object)PType.Company);
                }
                else if ((RevenueDetail)type == RevenueDetail.WindfallProfitTax)
                {
                    items = new List<object>((IEnumerable<object>)new object[1]
                       {
                  (object) AccountingDetail.WindfallTax
                       });
                    parties.Add((object)PType.Company);
                }
                else if ((RevenueDetail)type == RevenueDetail.WithholdingTax)
                {
                    items = new List<object>((IEnumerable<object>)new object[1]
                       {
                  (object) AccountingDetail.WithholdingTax
                       });
                    parties.Add((object)PType.Company);
                }
                else if ((RevenueDetail)type == RevenueDetail.ExportTax)
                {
                    items = new List<object>((IEnumerable<object>)new object[1]
                       {
                  (object) AccountingDetail.ExportDuties
                       });
                    parties.Add((object)PType.Company);
                }
                else if ((RevenueDetail)type == RevenueDetail.AdditionalTax)
                {
                    items = new List<object>((IEnumerable<object>)new object[1]
                       {
                  (object) AccountingDetail.AdditionalTax
                       });
                    parties.Add((object)PType.Company);
                }
                else if ((RevenueDetail)type == RevenueDetail.Royalty_inkind)
                {
                    items = new List<object>((IEnumerable<object>)new object[1]
                       {
                  (object) AccountingDetail.RoyaltyInKind
                       });
                    parties.Add((object)PType.Government);
                }
                else if ((RevenueDetail)type == RevenueDetail.Royalty)
                {
                    items = new List<object>((IEnumerable<object>)new object[1]
                       {
                  (object) AccountingDetail.RoyaltyInCash
                       });
                    parties.Add((object)PType.Company);
                }
                else if ((RevenueDetail)type == RevenueDetail.SignatureBonus)
                {
                    items = new List<object>((IEnumerable<object>)new object[1]
                       {
                  (object) RevenueDetail.SignatureBonus
                       });
                    parties.Add((object)PType.Company);
                }
                else if ((RevenueDetail)type == RevenueDetail.ExpexCapitalized)
                {
                    // In this RevenueDetail branch, only the capitalized and expensed splits also
                    // record a detail type, Sales.
                    items = new List<object>((IEnumerable<object>)new object[3]
                       {
                  (object) RevenueDetail.SeismicCapex,
                   (object) RevenueDetail.OrgGGCapitalized,
                   (object) RevenueDetail.WildcatWells
                       });
                    parties.Add((object)PType.Company);
                    detailTypes.Add((object)DetailType.Sales);
                }
                else if ((RevenueDetail)type == RevenueDetail.ExpexExpensed)
                {
                    items = new List<object>((IEnumerable<object>)new object[5]
                       {
                  (object) RevenueDetail.LeaseholdCosts,
                   (object) RevenueDetail.WellsDry,
                   (object) RevenueDetail.SeismicOpex,
                   (object) RevenueDetail.OrgGGExpensed,
                   (object) RevenueDetail.WildcatWells
                       });
                    parties.Add((object)PType.Company);
                    detailTypes.Add((object)DetailType.Sales);
                }
                else if ((RevenueDetail)type == RevenueDetail.GovernmentProfitOil)
                {
                    items = new List<object>((IEnumerable<object>)new object[1]
                       {
                  (object) AccountingDetail.GovProfitOil
                       });
                    parties.Add((object)PType.Government);
                }
                else if ((RevenueDetail)type == RevenueDetail.FreeCashFlow)
                {
                    items = new List<object>((IEnumerable<object>)new object[1]
                       {
                  (object) AccountingDetail.EarningsBeforeInterest
                       });
                    parties.Add((object)PType.Company);
                }
                else if ((RevenueDetail)type == RevenueDetail.actualDepreciationValue)
                {
                    items = new List<object>((IEnumerable<object>)new object[1]
                       {
                  (object) AccountingDetail.EarningsFromDepreciation
                       });
                    parties.Add((object)PType.Company);
                }
                else
                {
                    // Any other RevenueDetail stands for itself, with Company as its party.
                    items = new List<object>((IEnumerable<object>)new object[1]
                       {
                  (object) (RevenueDetail) type
                       });
                    parties.Add((object)PType.Company);
                }
            }
            else if (type.GetType() == typeof(RevenueCategory))
            {
                // Each listed category expands to its detail members. A category not listed leaves
                // items null.
                if ((RevenueCategory)type == RevenueCategory.FacilityCapex)
                {
                    items = new List<object>((IEnumerable<object>)new object[6]
                       {
                  (object) RevenueDetail.DevelopmentCapex,
                   (object) RevenueDetail.MMOCapex,
                   (object) RevenueDetail.ExpansionCapex,
                   (object) RevenueDetail.SubseaBrownfieldCapex,
                   (object) RevenueDetail.FEEDCapex,
                   (object) RevenueDetail.ConceptStudiesCapex
                       });
                    parties.Add((object)PType.Company);
                }
                else if ((RevenueCategory)type == RevenueCategory.WellCapex)
                {
                    items = new List<object>((IEnumerable<object>)new object[2]
                       {
                  (object) RevenueDetail.OtherWellCapex,
                   (object) RevenueDetail.RigWellCapex
                       });
                    parties.Add((object)PType.Company);
                }
                else if ((RevenueCategory)type == RevenueCategory.ProductionOpex)
                {
                    items = new List<object>((IEnumerable<object>)new object[4]
                       {
                  (object) RevenueDetail.FixedOpex,
                   (object) RevenueDetail.VariableOpex,
                   (object) RevenueDetail.LeaseCost,
                   (object) RevenueDetail.PowerCost
                       });
                    parties.Add((object)PType.Company);
                }
                else if ((RevenueCategory)type == RevenueCategory.AbandonmentCost)
                {
                    items = new List<object>((IEnumerable<object>)new object[1]
                       {
                  (object) RevenueDetail.AbandonmentCost
                       });
                    parties.Add((object)PType.Company);
                }
                else if ((RevenueCategory)type == RevenueCategory.OpexTaxes)
                {
                    items = new List<object>((IEnumerable<object>)new object[1]
                       {
                  (object) RevenueDetail.TaxesOpex
                       });
                    parties.Add((object)PType.Company);
                }
                else if ((RevenueCategory)type == RevenueCategory.OpexSGA)
                {
                    items = new List<object>((IEnumerable<object>)new object[1]
                       {
                  (object) RevenueDetail.SGAOpex
                       });
                    parties.Add((object)PType.Company);
                }
                else if ((RevenueCategory)type == RevenueCategory.OpexTransportation)
                {
                    items = new List<object>((IEnumerable<object>)new object[1]
                       {
                  (object) RevenueDetail.TransportationOpex
                       });
                    parties.Add((object)PType.Company);
                }
                else if ((RevenueCategory)type == RevenueCategory.IncomeTax)
                {
                    // This lists four taxes. AccountingCategory.IncomeTax lists five, adding
                    // ExportDuties, in a different order.
                    items = new List<object>((IEnumerable<object>)new object[4]
                       {
                  (object) AccountingDetail.WithholdingTax,
                   (object) AccountingDetail.WindfallTax,
                   (object) AccountingDetail.CorportateTax,
                   (object) AccountingDetail.PetroleumTax
                       });
                    parties.Add((object)PType.Company);
                }
                else if ((RevenueCategory)type == RevenueCategory.RoyaltyEffects)
                {
                    // This list mixes RevenueDetail.Rent with two AccountingDetail royalties and
                    // adds no party, so rInfo 1 returns an empty list.
                    items = new List<object>((IEnumerable<object>)new object[3]
                       {
                  (object) RevenueDetail.Rent,
                   (object) AccountingDetail.RoyaltyInCash,
                   (object) AccountingDetail.RoyaltyInKind
                       });
                }
                else if ((RevenueCategory)type == RevenueCategory.ExplorationCapex)
                {
                    items = new List<object>((IEnumerable<object>)new object[11]
                       {
                  (object) RevenueDetail.WildcatWells,
                   (object) RevenueDetail.AppraisalWells,
                   (object) RevenueDetail.Seismics,
                   (object) RevenueDetail.LeaseholdCosts,
                   (object) RevenueDetail.OtherExplorationCosts,
                   (object) RevenueDetail.OrgGG,
                   (object) RevenueDetail.WellsDry,
                   (object) RevenueDetail.SeismicOpex,
                   (object) RevenueDetail.SeismicCapex,
                   (object) RevenueDetail.OrgGGExpensed,
                   (object) RevenueDetail.OrgGGCapitalized
                       });
                    parties.Add((object)PType.Company);
                    detailTypes.Add((object)DetailType.Sales);
                }
                else if ((RevenueCategory)type == RevenueCategory.FreeCashFlow)
                {
                    items = new List<object>((IEnumerable<object>)new object[2]
                       {
                  (object) RevenueDetail.FreeCashFlow,
                   (object) RevenueDetail.actualDepreciationValue
                       });
                    parties.Add((object)PType.Company);
                }
            }
            else if (type.GetType() == typeof(RevenueGroup))
            {
                // Group values build on lower levels. The recursive call on
                // RevenueDetail.OtherWellCapex reaches the final RevenueDetail branch and returns
                // a new one-item list, which grows to eight items here. Each call makes a new
                // list, so these Add calls change no list held elsewhere.
                if ((RevenueGroup)type == RevenueGroup.Capex)
                {
                    items = enumerators.getList((object)RevenueDetail.OtherWellCapex, (short)0);
                    items.Add((object)RevenueDetail.RigWellCapex);
                    items.Add((object)RevenueDetail.DevelopmentCapex);
                    items.Add((object)RevenueDetail.MMOCapex);
                    items.Add((object)RevenueDetail.ExpansionCapex);
                    items.Add((object)RevenueDetail.SubseaBrownfieldCapex);
                    items.Add((object)RevenueDetail.ConceptStudiesCapex);
                    items.Add((object)RevenueDetail.FEEDCapex);
                    parties.Add((object)PType.Company);
                }
                else if ((RevenueGroup)type == RevenueGroup.Opex)
                {
                    // ProductionOpex gives four opex items, and four more make eight.
                    items = enumerators.getList((object)RevenueCategory.ProductionOpex, (short)0);
                    items.Add((object)RevenueDetail.AbandonmentCost);
                    items.Add((object)RevenueDetail.SGAOpex);
                    items.Add((object)RevenueDetail.TaxesOpex);
                    items.Add((object)RevenueDetail.TransportationOpex);
                    parties.Add((object)PType.Company);
                }
                else if ((RevenueGroup)type == RevenueGroup.GovTake)
                {
                    // GovTake joins RoyaltyEffects (three items) with the five
                    // AccountingCategory.IncomeTax entries, eight in all. It records no party, so
                    // rInfo 1 returns an empty list.
                    items = enumerators.getList((object)RevenueCategory.RoyaltyEffects, (short)0);
                    items.AddRange((IEnumerable<object>)enumerators.getList((object)AccountingCategory.IncomeTax, (short)0));
                }
                else if ((RevenueGroup)type == RevenueGroup.FCF)
                {
                    items = new List<object>((IEnumerable<object>)new object[2]
                       {
                  (object) RevenueDetail.FreeCashFlow,
                   (object) RevenueDetail.actualDepreciationValue
                       });
                    parties.Add((object)PType.Company);
                }
            }
            else if (type.GetType() == typeof(AccountingDetail))
            {
                // SignatureBonus is replaced by its RevenueDetail counterpart, and every other
                // AccountingDetail stands for itself.
                if ((AccountingDetail)type == AccountingDetail.SignatureBonus)
                {
                    items = new List<object>((IEnumerable<object>)new object[1]
                       {
                  (object) RevenueDetail.SignatureBonus
                       });
                }
                else
                {
                    items = new List<object>((IEnumerable<object>)new object[1]
                       {
                  (object) (AccountingDetail) type
                       });
                }
                // The party is Government only for RoyaltyInKind and GovProfitOil, and Company for
                // every other AccountingDetail.
                if ((AccountingDetail)type == AccountingDetail.RoyaltyInKind || (AccountingDetail)type == AccountingDetail.GovProfitOil)
                    parties.Add((object)PType.Government);
                else
                    parties.Add((object)PType.Company);
            }
            else if (type.GetType() == typeof(AccountingCategory))
            {
                if ((AccountingCategory)type == AccountingCategory.GrossDeductableCost)
                {
                    // This nests two levels. RevenueGroup.Opex gives eight items, and six
                    // accounting entries follow, fourteen in total.
                    items = enumerators.getList((object)RevenueGroup.Opex, (short)0);
                    items.Add((object)AccountingDetail.opexCF);
                    items.Add((object)AccountingDetail.opexUnused);
                    items.Add((object)AccountingDetail.Depreciation);
                    items.Add((object)AccountingDetail.depreciationCF);
                    items.Add((object)AccountingDetail.depreciationUnused);
                    items.Add((object)AccountingDetail.ExpensedExpex);
                    parties.Add((object)PType.Company);
                }
                else if ((AccountingCategory)type == AccountingCategory.IncomeTax)
                {
                    items = new List<object>((IEnumerable<object>)new object[5]
                       {
                  (object) AccountingDetail.CorportateTax,
                   (object) AccountingDetail.PetroleumTax,
                   (object) AccountingDetail.WindfallTax,
                   (object) AccountingDetail.WithholdingTax,
                   (object) AccountingDetail.ExportDuties
                       });
                    parties.Add((object)PType.Company);
                }
                else if ((AccountingCategory)type == AccountingCategory.Royalty)
                {
                    // Like RoyaltyEffects, Royalty adds no party.
                    items = new List<object>((IEnumerable<object>)new object[2]
                       {
                  (object) AccountingDetail.RoyaltyInCash,
                   (object) AccountingDetail.RoyaltyInKind
                       });
                }
                else if ((AccountingCategory)type == AccountingCategory.SignaturaBonus)
                {
                    items = new List<object>((IEnumerable<object>)new object[1]
                       {
                  (object) RevenueDetail.SignatureBonus
                       });
                    parties.Add((object)PType.Company);
                }
            }
            else if (type.GetType() == typeof(AccountingGroup))
            {
                if ((AccountingGroup)type == AccountingGroup.Ebit)
                {
                    // Ebit starts from the five income taxes and appends two RevenueDetail
                    // entries, seven items in all.
                    items = enumerators.getList((object)AccountingCategory.IncomeTax, (short)0);
                    items.Add((object)RevenueDetail.FreeCashFlow);
                    items.Add((object)RevenueDetail.actualDepreciationValue);
                    parties.Add((object)PType.Company);
                }
                else if ((AccountingGroup)type == AccountingGroup.RoyaltyEffects)
                {
                    // Two royalties plus GovProfitOil give three items, again with no party.
                    items = enumerators.getList((object)AccountingCategory.Royalty, (short)0);
                    items.Add((object)AccountingDetail.GovProfitOil);
                }
            }
            else
                items = new List<object>((IEnumerable<object>)new object[1]
                {
          type
                });
            // rInfo 1 returns parties and 2 returns detail types. Any other value, including the
            // default 0, returns the items.
            switch (rInfo)
            {
                case 1:
                    return parties;
                case 2:
                    return detailTypes;
                default:
                    return items;
            }
        }

        /// <summary>
        /// Packs the hydrocarbon type and API into one key. Oil keeps the API, Condensate adds 100
        /// and NGL is 220. Gas is 202 for flared or fuel use, 203 when injected and 201 otherwise.
        /// Any other type gives 0. With api 35, Oil gives 35 and Condensate gives 135. getKeyHCT
        /// reads the type back correctly only for api values from 1 to 100: oil with api 120 would
        /// read back as Condensate.
        /// </summary>
        public static int getKeyAPI_oil_and_gas(short api, HCT h, HCDT gasUse)
        {
            if (h == HCT.Oil)
                return (int)api;
            if (h == HCT.Condensate)
                return (int)api + 100;
            if (h == HCT.NGL)
                return 220;
            if (h == HCT.Gas)
            {
                if (gasUse == HCDT.Flared || gasUse == HCDT.Fuel)
                    return 202;
                if (gasUse == HCDT.Injected)
                    return 203;
                return 201;
            }
            else
                return 0;
        }

        /// <summary>
        /// Produces the same codes, but takes the gas use from DetailType. Here the zero default
        /// value of DetailType also counts as flared and gives 202.
        /// </summary>
        public static int getKeyAPI_oil_and_gas(short api, HCT h, DetailType d)
        {
            if (h == HCT.Oil)
                return (int)api;
            if (h == HCT.Condensate)
                return (int)api + 100;
            if (h == HCT.NGL)
                return 220;
            if (h == HCT.Gas)
            {
                if (d == default(DetailType) || d == DetailType.Flared)
                    return 202;
                if (d == DetailType.Injected)
                    return 203;
                return 201;
            }
            else
                return 0;
        }

        /// <summary>
        /// Reverses the key functions by range: up to 100 is Oil, 101 to 200 is Condensate, 201 to
        /// 219 is Gas, exactly 220 is NGL, and anything above is unknown. Zero and negative keys
        /// give Oil, so the 0 returned for an unhandled type reads back as Oil.
        /// </summary>
        public static HCT getKeyHCT(short key_oil_and_gas)
        {
            if ((int)key_oil_and_gas <= 100)
                return HCT.Oil;
            if ((int)key_oil_and_gas <= 200)
                return HCT.Condensate;
            if ((int)key_oil_and_gas < 220)
                return HCT.Gas;
            return (int)key_oil_and_gas == 220 ? HCT.NGL : HCT.unknown;
        }

        public static bool isDefined<T>(string name) where T : struct, IConvertible
        {
            // The name is first replaced by the enum's own spelling, so "OIL" or "oil" is found as
            // Oil by the case-sensitive IsDefined. A name with no match in any case gives false.
            name = enumerators.nameHarmonizer<T>(name);
            return Enum.IsDefined(typeof(T), (object)name);
        }

        public static string nameHarmonizer<T>(string name) where T : struct, IConvertible
        {
            // Names are compared after ToUpper under the current culture, and the first declared
            // name that matches is returned. When none matches, an empty string is returned.
            foreach (string str in Enum.GetNames(typeof(T)))
            {
                if (str.ToUpper() == name.ToUpper())
                {
                    return str;
                }
            }
            return "";
        }

        public static string GetDescription<T>(T enumerationValue) where T : struct
        {
            Type type = enumerationValue.GetType();
            // The struct constraint still lets non-enum value types through, so the enum check
            // happens at run time and throws ArgumentException.
            if (!type.IsEnum)
                throw new ArgumentException("EnumerationValue must be of Enum type", nameof(enumerationValue));
            // The member is looked up by the value's ToString text. A value with no named member
            // formats as digits, finds no member, and falls back to that text.
            MemberInfo[] member = type.GetMember(enumerationValue.ToString());
            if (member != null && member.Length != 0)
            {
                // Only attributes declared directly on the member count, and the first
                // DescriptionAttribute's text is used. Without one, the member name is returned.
                object[] customAttributes = member[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (customAttributes != null && customAttributes.Length != 0)
                    return ((DescriptionAttribute)customAttributes[0]).Description;
            }
            return enumerationValue.ToString();
        }
    }
}
