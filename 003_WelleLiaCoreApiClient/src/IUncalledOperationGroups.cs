/*
 * Declares member-less interfaces, one per operation group, so that IWelleLiaCoreAPI can name a
 * type for each group. None of them declares an operation, so a reference typed as one of them
 * exposes only object members and any extension methods written for it. A class implementing one
 * of them needs no members to satisfy it.
 */
namespace WelleLia.CoreApiClient
{
    // Operation groups that IWelleLiaCoreAPI names but nothing in the program calls: they carry no
    // operations here, and WelleLiaCoreAPI leaves their properties null.

    public interface IAdminFilter
    {
    }

    public interface IAnalytics
    {
    }

    public interface IAPIKey
    {
    }

    public interface IAuthor
    {
    }

    public interface ICompanyProfile
    {
    }

    public interface ICompanyType
    {
    }

    public interface IContentStructure
    {
    }

    public interface IContinent
    {
    }

    public interface ICountry
    {
    }

    public interface ICube
    {
    }

    public interface ICubeBrowserServer
    {
    }

    public interface IDashboardFeed
    {
    }

    public interface IDivision
    {
    }

    public interface IDocumentSerie
    {
    }

    public interface IEmail
    {
    }

    public interface IEsriUser
    {
    }

    public interface IFile
    {
    }

    public interface IFreeTrialUser
    {
    }

    public interface IHelpCenter
    {
    }

    public interface IIndexing
    {
    }

    public interface ILibraryDocumentNotificationData
    {
    }

    public interface ILog
    {
    }

    public interface ILookup
    {
    }

    public interface INotification
    {
    }

    public interface IPermission
    {
    }

    public interface IProductSecurityGroupOperations
    {
    }

    public interface IPushNotification
    {
    }

    /// <summary>
    /// Unlike IUCubeEM, which declares QueueMethodWithHttpMessagesAsync, this interface declares no
    /// operation at all, so nothing can be queued through it.
    /// </summary>
    public interface IRenewableCubeEM
    {
    }

    public interface IRole
    {
    }

    public interface ISolutionCategory
    {
    }

    public interface ISolutionGroup
    {
    }

    public interface IStatistics
    {
    }

    public interface ISubscription
    {
    }

    public interface ITC
    {
    }

    public interface ITools
    {
    }
}
