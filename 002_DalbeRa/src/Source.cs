/*
 * Information sources coded 0 to 8; the default is NotAvailable.
 */
namespace DalbeRa
{
    public enum Source
    {

        //also possibly unknown, that is next
        NotAvailable = 0,
        /// <summary>
        /// NotAvailable (0) and Modeled (1) carry the same codes in Origin.
        /// </summary>
        Modeled = 1,
        Analyst_estimate = 2,
        OtherDocument = 3,
        Articles_OilnGas_Domain = 4,
        CompanyPressReleases = 5,
        InvestorPresentation = 6,
        AnnualReport = 7,
        GovernmentWebpage = 8
    }
}
